/*
 * Holds one optional EntryData template with a result code and description, and stores them in a
 * fixed binary layout with BinaryWriter and BinaryReader. WriteTemplate emits the template block,
 * then Mode2 as an Int32, then the description. ReadTemplateRecord builds an empty instance, and
 * DeserializeInstance reads the same fields in the same order. The two must change together: the
 * layout carries no field names, so skipping or reordering one field misreads everything after it.
 */
using System;
using System.IO;

internal sealed class TemplateRecord2 : ItemBase
{
    /// <summary>
    /// Left null by the parameterless constructor; null is written as a single 0 byte with no field
    /// data.
    /// </summary>
    internal EntryData Template;

    public TemplateRecord2()
        : base()
    {

    }

    public TemplateRecord2(ResultCode code, String description, EntryData template)
        : base(code, description)
    {
        Template = template;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override Object Content
    {
        get { return Template; }
    }

    public EntryData GetTemplate() { return Template; }

    public void WriteTemplate(BinaryWriter writer)
    {
        // An absent template is one 0 marker byte, and writing goes straight on to Mode2. With
        // Template and Description both null, the whole record is 6 bytes: marker 0, four bytes of
        // Mode2, marker 0.
        if (Template == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            // enabled, id, sequence and isMarked have no marker and are always written when the
            // template is present.
            writer.Write(Template.enabled);

            // Each reference field that may be null gets a one-byte marker: 0 for null, or 1
            // followed by the value. BinaryWriter writes strings with a length prefix, so the
            // reader knows where each one ends.
            if (Template.address == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.address);
            }

            writer.Write(Template.id);

            if (Template.name == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.name);
            }

            // The nullable folderId uses the same marker scheme, followed by a four-byte Int32
            // when present.
            if (Template.folderId.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(Template.folderId.Value);
            }
            else
                writer.Write((byte)0);

            if (Template.folderName == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.folderName);
            }

            if (Template.userName == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.userName);
            }

            if (Template.notes == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.notes);
            }

            writer.Write(Template.sequence);

            if (Template.reference == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.reference);
            }

            // The byte array uses a length instead of a marker: -1 for null, otherwise the length
            // and then the bytes. This keeps an empty array (length 0) distinct from null across a
            // round trip.
            if (Template.byteValue == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Template.byteValue.Length);
                writer.Write(Template.byteValue, 0, Template.byteValue.Length);
            }

            writer.Write(Template.isMarked);
        }

        // Written as an Int32 and cast back to ResultCode on read, so the enum's numeric values
        // must stay stable for stored data.
        writer.Write((Int32)Mode2);

        if (Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static TemplateRecord2 ReadTemplateRecord(BinaryReader reader)
    {
        TemplateRecord2 retval = new TemplateRecord2();
        retval.DeserializeInstance(reader);
        return retval;
    }

    private void DeserializeInstance(BinaryReader reader)
    {
        // Any nonzero marker counts as present, which matches the 1 that the writer emits.
        if (reader.ReadByte() == 0)
            Template = null;
        else
        {
            Template = new EntryData();
            Template.enabled = reader.ReadBoolean();

            if (reader.ReadByte() == 0)
                Template.address = null;
            else
                Template.address = reader.ReadString();

            Template.id = reader.ReadInt32();

            if (reader.ReadByte() == 0)
                Template.name = null;
            else
                Template.name = reader.ReadString();

            if (reader.ReadByte() != 0)
                Template.folderId = reader.ReadInt32();
            else
                Template.folderId = null;

            if (reader.ReadByte() == 0)
                Template.folderName = null;
            else
                Template.folderName = reader.ReadString();

            if (reader.ReadByte() == 0)
                Template.userName = null;
            else
                Template.userName = reader.ReadString();

            if (reader.ReadByte() == 0)
                Template.notes = null;
            else
                Template.notes = reader.ReadString();

            Template.sequence = reader.ReadInt32();

            if (reader.ReadByte() == 0)
                Template.reference = null;
            else
                Template.reference = reader.ReadString();

            // A negative length restores null; zero or more reads that many bytes.
            Int32 dlength = reader.ReadInt32();

            if (dlength < 0)
                Template.byteValue = null;
            else
            {
                Template.byteValue = new Byte[dlength];
                Template.byteValue = reader.ReadBytes(dlength);
            }

            Template.isMarked = reader.ReadBoolean();
        }

        Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }

        Description = reader.ReadString();
    }
}
