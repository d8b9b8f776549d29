/*
 * Writes one report layout, followed by the inherited revision and payload fields, to a
 * BinaryWriter, and rebuilds it from a BinaryReader. WriteLayout walks the ReportDefinition field
 * by field. Nullable references and strings get a marker byte, arrays get an Int32 length with -1
 * for null, and enums go out as Int32 values. Revision and payload come last whether or not a
 * layout is present. ReadLayoutRecord creates an empty instance and DeserializeInstance replays
 * the same sequence, so the stream holds no field names or tags and position alone decides which
 * bytes belong to which field. The caller owns the writer, the reader and their positions.
 */
using System;
using System.IO;
using TortaRo.Common;

/// <summary>
/// Binary record for one report layout followed by its Id and payload. WriteLayout and
/// DeserializeInstance must list the fields in the same order and with the same widths, or every
/// later field is read misaligned.
/// </summary>
internal sealed class ReportLayoutRecord : BinaryPayload2
{
    /// <summary>
    /// May be null; WriteLayout then writes a single zero byte for it, and DeserializeInstance
    /// assigns either a newly built ReportDefinition or null.
    /// </summary>
    internal ReportDefinition Layout;

    /// <summary>
    /// Leaves Layout null and the base fields as the base constructor sets them; ReadLayoutRecord
    /// uses this constructor and then assigns every field from the stream.
    /// </summary>
    public ReportLayoutRecord()
        : base()
    {

    }

    /// <summary>
    /// The id and hash go to the base constructor. The layout is stored by reference, so changes
    /// made to that object before WriteLayout runs show up in what is written.
    /// </summary>
    public ReportLayoutRecord(Int32 id, Byte[] hash, ReportDefinition layout)
        : base(id, hash)
    {
        Layout = layout;
    }

    /// <summary>
    /// Returns the stored reference, not a copy, and null when no layout was given or the stream
    /// marked it absent.
    /// </summary>
    public ReportDefinition GetLayout() { return Layout; }

    /// <summary>
    /// Layout is written first, then Id, then payload; ValueBlob writes only the last two, so the
    /// two records cannot be read with each other's reader.
    /// </summary>
    public void WriteLayout(BinaryWriter writer)
    {
        // Each nullable reference gets a one-byte marker, 0 for null and 1 for present, and the
        // value follows only when the marker is 1.
        if (Layout == null)
            writer.Write((byte)0);
        else
        {
            // The reader accepts any nonzero byte as present, but this writer only emits 1. Kind
            // follows with no marker, and the reader takes it as an Int32.
            writer.Write((byte)1);
            // Kind has no marker and is always written when Layout is present.
            writer.Write(Layout.Kind);

            // Example, assuming UTF-8 encoding: a Title of "Q1" is marker 1, a one-byte length
            // prefix of 2, then two bytes, four bytes in all; a null Title is a single 0.
            if (Layout.Title == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                // BinaryWriter writes strings with a length prefix, so null cannot be written
                // directly; the marker byte carries that case.
                writer.Write(Layout.Title);
            }

            // For the nullable ParentId the marker is 1 when it has a value, the opposite test
            // from the reference fields, but the byte meaning is the same.
            if (Layout.ParentId.HasValue)
            {
                // The reader reads the value back with ReadInt32, so a ParentId of 12 is written
                // as 01 followed by 0C 00 00 00, since BinaryWriter stores integers little-endian.
                writer.Write((byte)1);
                writer.Write(Layout.ParentId.Value);
            }
            else
                writer.Write((byte)0);

            // Caption and then Code use the same marker rule. Both are strings, so writing them in
            // a different order from the reader would swap their values on read instead of
            // failing.
            if (Layout.Caption == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.Caption);
            }

            if (Layout.Code == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.Code);
            }

            // Every rule block has the same shape: marker, then isAllSelected, rootId, option. A rule
            // therefore takes one byte when null and one plus one plus four plus one bytes when
            // present, assuming rootId is an Int32 as the reader reads it.
            if (Layout.DefaultRule == null)
                writer.Write((byte)0);
            else
            {
                // The seven rule blocks go in the fixed order Default, Active, Fallback, Override,
                // Extra, Owner, Reference. With all seven present they take 7 times 7, or 49,
                // bytes; with all of them null they take 7 bytes.
                writer.Write((byte)1);
                writer.Write(Layout.DefaultRule.isAllSelected);
                writer.Write(Layout.DefaultRule.rootId);
                writer.Write(Layout.DefaultRule.option);
            }

            if (Layout.ActiveRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.ActiveRule.isAllSelected);
                writer.Write(Layout.ActiveRule.rootId);
                writer.Write(Layout.ActiveRule.option);
            }

            if (Layout.FallbackRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.FallbackRule.isAllSelected);
                writer.Write(Layout.FallbackRule.rootId);
                writer.Write(Layout.FallbackRule.option);
            }

            if (Layout.OverrideRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.OverrideRule.isAllSelected);
                writer.Write(Layout.OverrideRule.rootId);
                writer.Write(Layout.OverrideRule.option);
            }

            if (Layout.ExtraRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.ExtraRule.isAllSelected);
                writer.Write(Layout.ExtraRule.rootId);
                writer.Write(Layout.ExtraRule.option);
            }

            if (Layout.OwnerRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.OwnerRule.isAllSelected);
                writer.Write(Layout.OwnerRule.rootId);
                writer.Write(Layout.OwnerRule.option);
            }

            if (Layout.ReferenceRule == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Layout.ReferenceRule.isAllSelected);
                writer.Write(Layout.ReferenceRule.rootId);
                writer.Write(Layout.ReferenceRule.option);
            }

            // Arrays use a length prefix instead of a marker byte: -1 means null, 0 means an empty
            // array.
            if (Layout.Blocks == null)
                writer.Write((Int32)(-1));
            else
            {
                // Example: Blocks holding one element with Id 3 and a null Name, then a null
                // element, gives count 2, then marker 1, Id 3, Name marker 0 and PeriodTypeValue,
                // then a single 0 for the null element.
                writer.Write(Layout.Blocks.Length);

                for (Int32 i = 0; i < Layout.Blocks.Length; i += 1)
                {
                    // Array elements may be null themselves, so every element gets its own marker
                    // byte after the array length.
                    if (Layout.Blocks[i] == null)
                        writer.Write((byte)0);
                    else
                    {
                        // Id and PeriodTypeValue have no markers, so a present block always
                        // carries both, and the reader takes each as an Int32.
                        writer.Write((byte)1);
                        writer.Write(Layout.Blocks[i].Id);

                        if (Layout.Blocks[i].Name == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(Layout.Blocks[i].Name);
                        }

                        // Type is written after the optional Value, so the reader must resolve the
                        // Value marker before it reads Type.
                        writer.Write(Layout.Blocks[i].PeriodTypeValue);
                    }
                }
            }

            if (Layout.Entries == null)
                writer.Write((Int32)(-1));
            else
            {
                // Entries use the Blocks scheme: an Int32 count or -1, then a marker byte in front
                // of each element.
                writer.Write(Layout.Entries.Length);

                for (Int32 i = 0; i < Layout.Entries.Length; i += 1)
                {
                    if (Layout.Entries[i] == null)
                        writer.Write((byte)0);
                    else
                    {
                        // A present entry without a Title takes 1 + 4 + 1 + 4 + 4 + 1 + 1 + 4 = 20
                        // bytes, using the reader's Int32 and Boolean widths for ColumnId, Order,
                        // ColumnTypeValue, IsHidden, IsSummed and Segmentation.
                        writer.Write((byte)1);

                        writer.Write(Layout.Entries[i].ColumnId);

                        if (Layout.Entries[i].Title == null)
                            writer.Write((byte)0);
                        else
                        {
                            writer.Write((byte)1);
                            writer.Write(Layout.Entries[i].Title);
                        }

                        writer.Write(Layout.Entries[i].Order);
                        writer.Write(Layout.Entries[i].ColumnTypeValue);
                        writer.Write(Layout.Entries[i].IsHidden);
                        writer.Write(Layout.Entries[i].IsSummed);
                        // The enum goes out as an Int32 and is cast back on read; renumbering
                        // ReportColumnSegmentationType changes how stored records are understood.
                        writer.Write((Int32)Layout.Entries[i].Segmentation);
                    }
                }
            }

            // The fourteen integer arrays from Indexes to Weights share one format: a length, or
            // -1 for null, then each element. Their order here fixes their order in the stream.
            if (Layout.Indexes == null)
                writer.Write((Int32)(-1));
            else
            {
                // Example: Indexes {5, 7} is the count 2 followed by 5 and 7, twelve bytes. An
                // empty array is four bytes holding 0, and null is four bytes holding -1. Elements
                // are read back with ReadInt32.
                writer.Write(Layout.Indexes.Length);

                for (Int32 i = 0; i < Layout.Indexes.Length; i += 1)
                    writer.Write(Layout.Indexes[i]);
            }

            if (Layout.Offsets == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Offsets.Length);

                for (Int32 i = 0; i < Layout.Offsets.Length; i += 1)
                    writer.Write(Layout.Offsets[i]);
            }

            if (Layout.Lengths == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Lengths.Length);

                for (Int32 i = 0; i < Layout.Lengths.Length; i += 1)
                    writer.Write(Layout.Lengths[i]);
            }

            if (Layout.Widths == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Widths.Length);

                for (Int32 i = 0; i < Layout.Widths.Length; i += 1)
                    writer.Write(Layout.Widths[i]);
            }

            if (Layout.Heights == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Heights.Length);

                for (Int32 i = 0; i < Layout.Heights.Length; i += 1)
                    writer.Write(Layout.Heights[i]);
            }

            if (Layout.Flags == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Flags.Length);

                for (Int32 i = 0; i < Layout.Flags.Length; i += 1)
                    writer.Write(Layout.Flags[i]);
            }

            if (Layout.Marks == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Marks.Length);

                for (Int32 i = 0; i < Layout.Marks.Length; i += 1)
                    writer.Write(Layout.Marks[i]);
            }

            // Orders is the eighth of the fourteen arrays and is read by the ilen7 block, so each
            // block here pairs with one numbered length variable in the reader.
            if (Layout.Orders == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Orders.Length);

                for (Int32 i = 0; i < Layout.Orders.Length; i += 1)
                    writer.Write(Layout.Orders[i]);
            }

            if (Layout.Sizes == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Sizes.Length);

                for (Int32 i = 0; i < Layout.Sizes.Length; i += 1)
                    writer.Write(Layout.Sizes[i]);
            }

            if (Layout.Counts == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Counts.Length);

                for (Int32 i = 0; i < Layout.Counts.Length; i += 1)
                    writer.Write(Layout.Counts[i]);
            }

            if (Layout.Keys == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Keys.Length);

                for (Int32 i = 0; i < Layout.Keys.Length; i += 1)
                    writer.Write(Layout.Keys[i]);
            }

            if (Layout.Groups == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Groups.Length);

                for (Int32 i = 0; i < Layout.Groups.Length; i += 1)
                    writer.Write(Layout.Groups[i]);
            }

            if (Layout.Tags == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Tags.Length);

                for (Int32 i = 0; i < Layout.Tags.Length; i += 1)
                    writer.Write(Layout.Tags[i]);
            }

            // Weights is the last array; the enum and Boolean tail follows directly, with no
            // separator.
            if (Layout.Weights == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Layout.Weights.Length);

                for (Int32 i = 0; i < Layout.Weights.Length; i += 1)
                    writer.Write(Layout.Weights[i]);
            }

            // The enums are written as Int32 values; changing their numbering changes how existing
            // data reads back.
            writer.Write((Int32)Layout.PrimaryLevel);
            // The reader casts PrimaryLevel and SecondaryLevel back to SelectionMode2, Status to
            // SelectionMode and Mode to TotalMode.
            writer.Write((Int32)Layout.SecondaryLevel);
            writer.Write((Int32)Layout.Status);
            writer.Write((Int32)Layout.Mode);
            // IsEnabled is one byte and closes the layout section; the matching read is the
            // reader's final ReadBoolean before the revision.
            writer.Write(Layout.IsEnabled);
        }

        // Id and payload are written even when Layout is null, so a null layout is one zero byte
        // followed by them.
        writer.Write(revision);

        // From here the bytes have the same shape WriteBlob produces: the Int32 revision, then an
        // Int32 length or -1, then the raw bytes.
        if (payload == null)
            writer.Write((Int32)(-1));
        else
        {
            writer.Write(payload.Length);
            // The bytes follow the count with no per-byte markers, so a 3-byte payload adds 4 + 3
            // = 7 bytes after the revision.
            writer.Write(payload, 0, payload.Length);
        }
    }

    /// <summary>
    /// The reader must sit at the first byte of a record from WriteLayout. BinaryReader throws
    /// EndOfStreamException when a fixed-size read runs past the end, so a truncated record fails
    /// partway and no instance is returned.
    /// </summary>
    public static ReportLayoutRecord ReadLayoutRecord(BinaryReader reader)
    {
        ReportLayoutRecord retval = new ReportLayoutRecord();
        retval.DeserializeInstance(reader);
        return retval;
    }

    /// <summary>
    /// Reads in exactly the order WriteLayout writes: the layout marker and fields, then the
    /// revision, then the payload. It assigns every field it reads, so earlier contents of the
    /// instance do not matter.
    /// </summary>
    private void DeserializeInstance(BinaryReader reader)
    {
        // A marker of 0 leaves Layout null and goes straight to Id; any nonzero byte counts as
        // present.
        if (reader.ReadByte() == 0)
            Layout = null;
        else
        {
            // A fresh ReportDefinition is built, so fields absent from the stream keep their
            // constructor defaults.
            Layout = new ReportDefinition();
            // Kind has no marker, so it is read directly after a nonzero layout marker.
            Layout.Kind = reader.ReadInt32();

            if (reader.ReadByte() == 0)
                Layout.Title = null;
            else
                Layout.Title = reader.ReadString();

            // Marker 0 gives a null ParentId; any other byte means four bytes of value follow.
            if (reader.ReadByte() != 0)
                Layout.ParentId = reader.ReadInt32();
            else
                Layout.ParentId = null;

            if (reader.ReadByte() == 0)
                Layout.Caption = null;
            else
                Layout.Caption = reader.ReadString();

            if (reader.ReadByte() == 0)
                Layout.Code = null;
            else
                Layout.Code = reader.ReadString();

            if (reader.ReadByte() == 0)
                Layout.DefaultRule = null;
            else
            {
                // Each present rule becomes a new ColumnOptions whose three fields are read in the
                // writer's order: isAllSelected, rootId, option, taking one, four and one bytes.
                Layout.DefaultRule = new ColumnOptions();
                Layout.DefaultRule.isAllSelected = reader.ReadBoolean();
                Layout.DefaultRule.rootId = reader.ReadInt32();
                Layout.DefaultRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.ActiveRule = null;
            else
            {
                Layout.ActiveRule = new ColumnOptions();
                Layout.ActiveRule.isAllSelected = reader.ReadBoolean();
                Layout.ActiveRule.rootId = reader.ReadInt32();
                Layout.ActiveRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.FallbackRule = null;
            else
            {
                Layout.FallbackRule = new ColumnOptions();
                Layout.FallbackRule.isAllSelected = reader.ReadBoolean();
                Layout.FallbackRule.rootId = reader.ReadInt32();
                Layout.FallbackRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.OverrideRule = null;
            else
            {
                Layout.OverrideRule = new ColumnOptions();
                Layout.OverrideRule.isAllSelected = reader.ReadBoolean();
                Layout.OverrideRule.rootId = reader.ReadInt32();
                Layout.OverrideRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.ExtraRule = null;
            else
            {
                Layout.ExtraRule = new ColumnOptions();
                Layout.ExtraRule.isAllSelected = reader.ReadBoolean();
                Layout.ExtraRule.rootId = reader.ReadInt32();
                Layout.ExtraRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.OwnerRule = null;
            else
            {
                Layout.OwnerRule = new ColumnOptions();
                Layout.OwnerRule.isAllSelected = reader.ReadBoolean();
                Layout.OwnerRule.rootId = reader.ReadInt32();
                Layout.OwnerRule.option = reader.ReadBoolean();
            }

            if (reader.ReadByte() == 0)
                Layout.ReferenceRule = null;
            else
            {
                Layout.ReferenceRule = new ColumnOptions();
                Layout.ReferenceRule.isAllSelected = reader.ReadBoolean();
                Layout.ReferenceRule.rootId = reader.ReadInt32();
                Layout.ReferenceRule.option = reader.ReadBoolean();
            }

            // ilen is the Blocks count from WriteLayout, which writes -1 for a null array and the
            // element count otherwise.
            Int32 ilen = reader.ReadInt32();

            // A negative count maps back to null, matching the -1 the writer uses.
            if (ilen < 0)
                Layout.Blocks = null;
            else
            {
                // The array is allocated from the stream count without an upper bound, so a
                // corrupt length can request a very large allocation.
                Layout.Blocks = new ColumnInfo[ilen];

                // Each element starts with its own marker. On 0 the slot stays null and the loop
                // moves to the next marker without reading Id, Name or PeriodTypeValue.
                for (Int32 i = 0; i < ilen; i += 1)
                {
                    if (reader.ReadByte() == 0)
                        Layout.Blocks[i] = null;
                    else
                    {
                        Layout.Blocks[i] = new ColumnInfo();
                        Layout.Blocks[i].Id = reader.ReadInt32();

                        if (reader.ReadByte() == 0)
                            Layout.Blocks[i].Name = null;
                        else
                            Layout.Blocks[i].Name = reader.ReadString();

                        Layout.Blocks[i].PeriodTypeValue = reader.ReadInt32();
                    }
                }
            }

            Int32 clen = reader.ReadInt32();

            // A count of 0 gives an empty array rather than null, so the difference between null
            // and empty survives the round trip.
            if (clen < 0)
                Layout.Entries = null;
            else
            {
                Layout.Entries = new ReportColumnInfo[clen];

                for (Int32 i = 0; i < clen; i += 1)
                {
                    if (reader.ReadByte() == 0)
                        Layout.Entries[i] = null;
                    else
                    {
                        Layout.Entries[i] = new ReportColumnInfo();
                        Layout.Entries[i].ColumnId = reader.ReadInt32();

                        if (reader.ReadByte() == 0)
                            Layout.Entries[i].Title = null;
                        else
                            Layout.Entries[i].Title = reader.ReadString();

                        Layout.Entries[i].Order = reader.ReadInt32();
                        Layout.Entries[i].ColumnTypeValue = reader.ReadInt32();
                        Layout.Entries[i].IsHidden = reader.ReadBoolean();
                        Layout.Entries[i].IsSummed = reader.ReadBoolean();
                        // The cast does not check range, so an unknown number becomes an undefined
                        // enum value instead of an error.
                        Layout.Entries[i].Segmentation = (ReportColumnSegmentationType)reader.ReadInt32();
                    }
                }
            }

            // ilen0 through ilen13 hold the counts of the fourteen integer arrays in write order,
            // from Indexes first to Weights last.
            Int32 ilen0 = reader.ReadInt32();

            if (ilen0 < 0)
                Layout.Indexes = null;
            else
            {
                Layout.Indexes = new Int32[ilen0];

                for (Int32 i = 0; i < ilen0; i += 1)
                    Layout.Indexes[i] = reader.ReadInt32();
            }

            Int32 ilen1 = reader.ReadInt32();

            if (ilen1 < 0)
                Layout.Offsets = null;
            else
            {
                Layout.Offsets = new Int32[ilen1];

                for (Int32 i = 0; i < ilen1; i += 1)
                    Layout.Offsets[i] = reader.ReadInt32();
            }

            Int32 ilen2 = reader.ReadInt32();

            if (ilen2 < 0)
                Layout.Lengths = null;
            else
            {
                Layout.Lengths = new Int32[ilen2];

                for (Int32 i = 0; i < ilen2; i += 1)
                    Layout.Lengths[i] = reader.ReadInt32();
            }

            Int32 ilen3 = reader.ReadInt32();

            if (ilen3 < 0)
                Layout.Widths = null;
            else
            {
                Layout.Widths = new Int32[ilen3];

                for (Int32 i = 0; i < ilen3; i += 1)
                    Layout.Widths[i] = reader.ReadInt32();
            }

            Int32 ilen4 = reader.ReadInt32();

            if (ilen4 < 0)
                Layout.Heights = null;
            else
            {
                Layout.Heights = new Int32[ilen4];

                for (Int32 i = 0; i < ilen4; i += 1)
                    Layout.Heights[i] = reader.ReadInt32();
            }

            Int32 ilen5 = reader.ReadInt32();

            if (ilen5 < 0)
                Layout.Flags = null;
            else
            {
                Layout.Flags = new Int32[ilen5];

                for (Int32 i = 0; i < ilen5; i += 1)
                    Layout.Flags[i] = reader.ReadInt32();
            }

            Int32 ilen6 = reader.ReadInt32();

            if (ilen6 < 0)
                Layout.Marks = null;
            else
            {
                Layout.Marks = new Int32[ilen6];

                for (Int32 i = 0; i < ilen6; i += 1)
                    Layout.Marks[i] = reader.ReadInt32();
            }

            Int32 ilen7 = reader.ReadInt32();

            if (ilen7 < 0)
                Layout.Orders = null;
            else
            {
                Layout.Orders = new Int32[ilen7];

                for (Int32 i = 0; i < ilen7; i += 1)
                    Layout.Orders[i] = reader.ReadInt32();
            }

            Int32 ilen8 = reader.ReadInt32();

            if (ilen8 < 0)
                Layout.Sizes = null;
            else
            {
                Layout.Sizes = new Int32[ilen8];

                for (Int32 i = 0; i < ilen8; i += 1)
                    Layout.Sizes[i] = reader.ReadInt32();
            }

            Int32 ilen9 = reader.ReadInt32();

            if (ilen9 < 0)
                Layout.Counts = null;
            else
            {
                Layout.Counts = new Int32[ilen9];

                for (Int32 i = 0; i < ilen9; i += 1)
                    Layout.Counts[i] = reader.ReadInt32();
            }

            Int32 ilen10 = reader.ReadInt32();

            if (ilen10 < 0)
                Layout.Keys = null;
            else
            {
                Layout.Keys = new Int32[ilen10];

                for (Int32 i = 0; i < ilen10; i += 1)
                    Layout.Keys[i] = reader.ReadInt32();
            }

            Int32 ilen11 = reader.ReadInt32();

            if (ilen11 < 0)
                Layout.Groups = null;
            else
            {
                Layout.Groups = new Int32[ilen11];

                for (Int32 i = 0; i < ilen11; i += 1)
                    Layout.Groups[i] = reader.ReadInt32();
            }

            Int32 ilen12 = reader.ReadInt32();

            if (ilen12 < 0)
                Layout.Tags = null;
            else
            {
                Layout.Tags = new Int32[ilen12];

                for (Int32 i = 0; i < ilen12; i += 1)
                    Layout.Tags[i] = reader.ReadInt32();
            }

            Int32 ilen13 = reader.ReadInt32();

            if (ilen13 < 0)
                Layout.Weights = null;
            else
            {
                Layout.Weights = new Int32[ilen13];

                for (Int32 i = 0; i < ilen13; i += 1)
                    Layout.Weights[i] = reader.ReadInt32();
            }

            // These four Int32 values are cast without checking that they are defined enum
            // members.
            Layout.PrimaryLevel = (SelectionMode2)reader.ReadInt32();
            Layout.SecondaryLevel = (SelectionMode2)reader.ReadInt32();
            Layout.Status = (SelectionMode)reader.ReadInt32();
            Layout.Mode = (TotalMode)reader.ReadInt32();
            // IsEnabled is the last layout field; the stream continues with the revision right
            // after it.
            Layout.IsEnabled = reader.ReadBoolean();
        }

        // The revision is read whether or not a layout was present, because the writer writes it
        // after the layout section in both cases.
        revision = reader.ReadInt32();
        Int32 hlength = reader.ReadInt32();
        
        // A negative length ends the record with a null payload, since no bytes follow it in the
        // stream.
        if (hlength < 0)
        {
            payload = null;
            return;
        }

        payload = new Byte[hlength];
        // As in ValueBlob, the array can come back shorter than hlength if the stream ends.
        payload = reader.ReadBytes(hlength);
    }
}
