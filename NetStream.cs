using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Helpers for the binary layout shared by all stream messages
/// </summary>
internal static class BinaryFieldIO
{
    /// <summary>
    /// Writes a presence flag followed by the string, if any
    /// </summary>
    public static void WriteString(BinaryWriter writer, string value)
    {
        // A leading byte of 0 marks null and 1 marks a string. This keeps null apart from an empty
        // string, which plain BinaryWriter strings cannot do.
        if (value == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            // BinaryWriter prefixes the string with its UTF-8 byte length as a 7-bit encoded
            // integer. For example, "abc" is written as 01 03 61 62 63, counting the presence
            // flag.
            writer.Write(value);
        }
    }

    /// <summary>
    /// Reads a string written by <see cref="WriteString"/>
    /// </summary>
    public static string ReadString(BinaryReader reader)
    {
        // Only a flag of exactly 0 means null. Any other byte value is followed by a string.
        if (reader.ReadByte() == 0)
        {
            return null;
        }
        return reader.ReadString();
    }

    /// <summary>
    /// Writes a presence flag followed by the value, if any
    /// </summary>
    public static void WriteNullableInt(BinaryWriter writer, int? value)
    {
        if (value.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(value.Value);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    /// <summary>
    /// Reads a value written by <see cref="WriteNullableInt"/>
    /// </summary>
    public static int? ReadNullableInt(BinaryReader reader)
    {
        // Any non-zero flag means a four-byte value follows. A null value takes one byte on the
        // wire and a present one takes five.
        if (reader.ReadByte() != 0)
        {
            return new int?(reader.ReadInt32());
        }
        return default(int?);
    }

    /// <summary>
    /// Writes the length (-1 for null) followed by the bytes
    /// </summary>
    public static void WriteBytes(BinaryWriter writer, byte[] value)
    {
        // -1 stands in for null so that an empty array, written with a count of 0, stays distinct
        // from a missing one.
        if (value == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(value.Length);
        // The bytes follow the four-byte length with no padding. For example, a 3-byte array takes
        // 7 bytes in all.
        writer.Write(value, 0, value.Length);
    }

    /// <summary>
    /// Reads bytes written by <see cref="WriteBytes"/>
    /// </summary>
    public static byte[] ReadBytes(BinaryReader reader)
    {
        // A negative count marks null, so any negative value, not only -1, reads back as null. A
        // count of zero gives an empty array, which is distinct from null.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        using (MemoryStream buffer = new MemoryStream())
        {
            int remaining = count;
            while (remaining > 0)
            {
                // Reads in slices of at most 81920 bytes, so a large declared count does not
                // allocate the whole array before any data arrives. The result grows only as bytes
                // are actually read.
                byte[] chunk = reader.ReadBytes(Math.Min(remaining, 81920));
                // An empty slice means the stream ended early. The loop stops and returns the
                // bytes read so far, so the result can be shorter than the declared count without
                // an exception.
                if (chunk.Length == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, chunk.Length);
                remaining -= chunk.Length;
            }
            return buffer.ToArray();
        }
    }

    /// <summary>
    /// Writes the length (-1 for null) followed by the values
    /// </summary>
    public static void WriteInts(BinaryWriter writer, int[] values)
    {
        // The layout matches WriteBytes. A four-byte count comes first, with -1 for null, and then
        // four bytes per value, so three values take 16 bytes.
        if (values == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(values.Length);
        for (int i = 0; i < values.Length; i++)
        {
            writer.Write(values[i]);
        }
    }

    /// <summary>
    /// Reads values written by <see cref="WriteInts"/>
    /// </summary>
    public static int[] ReadInts(BinaryReader reader)
    {
        // Any negative count reads back as null, and zero gives an empty array. Each element is
        // read as it comes, so a stream that ends early throws from ReadInt32 instead of returning
        // a short array.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        // The list grows as elements are read, so the declared count is not used to size storage
        // in advance.
        List<int> values = new List<int>();
        for (int i = 0; i < count; i++)
        {
            values.Add(reader.ReadInt32());
        }
        return values.ToArray();
    }
}

internal sealed class EmptyRequest5 : NodeBase
{
    public EmptyRequest5()
    {
    }
}

internal sealed class EmptyResponse : NodeBase
{
    public EmptyResponse()
    {
    }
}

internal sealed class ValueNode : ItemBase
{
    internal IndexNode Value;

    public ValueNode()
    {
    }

    public ValueNode(ResultCode code, string description, IndexNode value)
        : base(code, description)
    {
        Value = value;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Value; }
    }

    public IndexNode GetValue()
    {
        return Value;
    }
}

/// <summary>
/// A page message with a long fixed field order. WriteTo and ReadFields must list every field in
/// the same order and with the same widths, and the order differs from both the field declarations
/// and the constructor parameters.
/// </summary>
internal sealed class PageDocument : BinaryPayload2
{
    internal string Title;
    internal string Slug;
    internal byte[] Thumbnail;
    internal bool IsVisible;
    internal bool IsLocked;
    internal bool IsHidden;
    internal bool IsCached;
    internal bool IsEnabled;
    internal bool IsReadOnly;
    internal bool IsPinned;
    internal bool IsArchived;
    internal bool IsPublished;
    internal ViewMode Status;
    internal bool IsDraft;
    internal ViewMode Priority;
    internal bool IsFeatured;
    internal bool IsSearchable;
    internal EditMode2 Mode;
    internal ViewMode Layout;
    internal EditMode2 Target;
    internal SlotRange[] Sections;
    internal ViewMode Kind;
    internal FlagRecord[] Blocks;
    internal bool IsSticky;
    internal bool IsExpanded;
    internal bool IsCollapsible;
    internal bool IsIndexed;
    internal bool IsCompressed;
    internal bool IsTranslated;
    internal bool IsSharable;
    internal bool IsExported;
    internal bool IsMirrored;
    internal bool IsPrinted;
    internal bool IsLinked;
    internal bool IsVerified;
    internal bool IsRetired;
    internal bool IsBookmarked;
    internal bool IsWatched;
    internal bool IsHighlighted;
    internal bool IsMuted;
    internal bool IsSplit;
    internal bool IsAnchored;
    internal bool IsMerged;
    internal bool IsRated;
    internal int[] Weights;
    internal int[] Offsets;
    internal int[] Widths;
    internal int[] Heights;
    internal int[] Columns;
    internal int[] Rows;
    internal byte[] Payload;

    public PageDocument()
    {
    }

    /// <summary>
    /// Parameters come in a different order from the wire layout. Check the names when calling,
    /// since many neighbouring bools share a type and would swap silently.
    /// </summary>
    public PageDocument(int actionId, byte[] payload, string title, string slug, byte[] thumbnail,
        bool isVisible, bool isLocked, bool isEnabled, bool isHidden, bool isCached, bool isArchived,
        ViewMode status, bool isDraft, ViewMode priority, bool isFeatured,
        EditMode2 mode, ViewMode layout, EditMode2 target,
        bool isReadOnly, bool isPinned, bool isPublished, ViewMode kind,
        bool isSticky, bool isSearchable, bool isExpanded, bool isCollapsible, bool isIndexed,
        bool isCompressed, bool isTranslated, bool isSharable, bool isExported, bool isMirrored,
        bool isPrinted, bool isLinked, bool isVerified, bool isRetired, bool isBookmarked,
        bool isWatched, bool isHighlighted, bool isMuted, bool isSplit, bool isAnchored,
        bool isMerged, bool isRated,
        int[] weights, int[] offsets, int[] widths, int[] heights, int[] columns, int[] rows)
        : base(actionId, payload)
    {
        Title = title;
        Slug = slug;
        Thumbnail = thumbnail;
        IsVisible = isVisible;
        IsLocked = isLocked;
        IsEnabled = isEnabled;
        IsReadOnly = isReadOnly;
        IsPinned = isPinned;
        IsHidden = isHidden;
        IsCached = isCached;
        IsArchived = isArchived;
        Status = status;
        IsDraft = isDraft;
        Priority = priority;
        IsFeatured = isFeatured;
        Mode = mode;
        Layout = layout;
        Target = target;
        IsPublished = isPublished;
        Kind = kind;
        IsSticky = isSticky;
        IsSearchable = isSearchable;
        IsExpanded = isExpanded;
        IsCollapsible = isCollapsible;
        IsIndexed = isIndexed;
        IsCompressed = isCompressed;
        IsTranslated = isTranslated;
        IsSharable = isSharable;
        IsExported = isExported;
        IsMirrored = isMirrored;
        IsPrinted = isPrinted;
        IsLinked = isLinked;
        IsVerified = isVerified;
        IsRetired = isRetired;
        IsBookmarked = isBookmarked;
        IsWatched = isWatched;
        IsHighlighted = isHighlighted;
        IsMuted = isMuted;
        IsSplit = isSplit;
        IsAnchored = isAnchored;
        IsMerged = isMerged;
        IsRated = isRated;
        Weights = weights;
        Offsets = offsets;
        Widths = widths;
        Heights = heights;
        Columns = columns;
        Rows = rows;
    }

    public byte[] GetPayload3() { return Payload; }
    public void SetPayload(byte[] value) { Payload = value; }
    public int[] GetOffsets() { return Offsets; }
    public int[] GetWeights() { return Weights; }
    public int[] GetWidths() { return Widths; }
    public int[] GetColumns() { return Columns; }
    public int[] GetHeights() { return Heights; }
    public int[] GetRows() { return Rows; }
    public string GetTitle() { return Title; }
    public string GetSlug() { return Slug; }
    public SlotRange[] GetSections() { return Sections; }
    public void SetSections(SlotRange[] value) { Sections = value; }
    public FlagRecord[] GetBlocks() { return Blocks; }
    public void SetBlocks(FlagRecord[] value) { Blocks = value; }
    public byte[] GetThumbnail() { return Thumbnail; }
    public void SetThumbnail(byte[] value) { Thumbnail = value; }
    public ViewMode GetKind() { return Kind; }
    public bool GetIsVisible() { return IsVisible; }
    public bool GetIsSticky() { return IsSticky; }
    public bool GetIsLocked() { return IsLocked; }
    public bool GetIsHidden() { return IsHidden; }
    public bool GetIsCached() { return IsCached; }
    public bool GetIsEnabled() { return IsEnabled; }
    public bool GetIsArchived() { return IsArchived; }
    public ViewMode GetStatus() { return Status; }
    public bool GetIsDraft() { return IsDraft; }
    public ViewMode GetPriority() { return Priority; }
    public bool GetIsFeatured() { return IsFeatured; }
    public bool GetIsPublished() { return IsPublished; }
    public EditMode2 GetMode() { return Mode; }
    public ViewMode GetLayout() { return Layout; }
    public EditMode2 GetTarget() { return Target; }
    public bool GetIsReadOnly() { return IsReadOnly; }
    public bool GetIsPinned() { return IsPinned; }
    public bool GetIsSearchable() { return IsSearchable; }
    public bool GetIsExpanded() { return IsExpanded; }
    public bool GetIsCollapsible() { return IsCollapsible; }
    public bool GetIsIndexed() { return IsIndexed; }
    public bool GetIsCompressed() { return IsCompressed; }
    public bool GetIsTranslated() { return IsTranslated; }
    public bool GetIsSharable() { return IsSharable; }
    public bool GetIsExported() { return IsExported; }
    public bool GetIsMirrored() { return IsMirrored; }
    public bool GetIsPrinted() { return IsPrinted; }
    public bool GetIsLinked() { return IsLinked; }
    public bool GetIsVerified() { return IsVerified; }
    public bool GetIsRetired() { return IsRetired; }
    public bool GetIsBookmarked() { return IsBookmarked; }
    public bool GetIsWatched() { return IsWatched; }
    public bool GetIsHighlighted() { return IsHighlighted; }
    public bool GetIsMuted() { return IsMuted; }
    public bool GetIsSplit() { return IsSplit; }
    public bool GetIsAnchored() { return IsAnchored; }
    public bool GetIsMerged() { return IsMerged; }
    public bool GetIsRated() { return IsRated; }

    /// <summary>
    /// Writes every field and then the base actionId and payload last. ReadFields relies on exactly
    /// this order, so a field added here must be added at the same position there.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, Title);
        BinaryFieldIO.WriteString(writer, Slug);
        BinaryFieldIO.WriteBytes(writer, Thumbnail);
        writer.Write(IsVisible);
        writer.Write(IsLocked);
        writer.Write(IsHidden);
        writer.Write(IsCached);
        writer.Write(IsEnabled);
        writer.Write(IsReadOnly);
        writer.Write(IsPinned);
        writer.Write(IsArchived);
        writer.Write(IsPublished);
        // Enums go out as four-byte ints, so their numeric values are part of the wire format.
        // Renumbering an enum member changes what older peers read.
        writer.Write((int)Status);
        writer.Write(IsDraft);
        writer.Write((int)Priority);
        writer.Write(IsFeatured);
        writer.Write(IsSearchable);
        writer.Write((int)Mode);
        writer.Write((int)Layout);
        writer.Write((int)Target);
        // A count of -1 marks a null array. Each element then carries its own presence byte, so
        // null entries survive the round trip inside the array.
        if (Sections == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(Sections.Length);
            foreach (SlotRange section in Sections)
            {
                if (section == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(section.Index);
                    // Start and End are EditMode2 values sent as ints. Each present section takes
                    // 1 + 4 + 4 + 4 = 13 bytes, and a null section takes 1 byte.
                    writer.Write((int)section.Start);
                    writer.Write((int)section.End);
                }
            }
        }
        writer.Write((int)Kind);
        // Uses the same layout as Sections. Each present block takes 1 + 4 + 1 = 6 bytes: the
        // flag, the int Value and a one-byte bool.
        if (Blocks == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(Blocks.Length);
            foreach (FlagRecord block in Blocks)
            {
                if (block == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(block.FieldID);
                    writer.Write(block.Checked);
                }
            }
        }
        // Twenty-one bools follow, one byte each, in exactly the order ReadFields reads them back.
        writer.Write(IsSticky);
        writer.Write(IsExpanded);
        writer.Write(IsCollapsible);
        writer.Write(IsIndexed);
        writer.Write(IsCompressed);
        writer.Write(IsTranslated);
        writer.Write(IsSharable);
        writer.Write(IsExported);
        writer.Write(IsMirrored);
        writer.Write(IsPrinted);
        writer.Write(IsLinked);
        writer.Write(IsVerified);
        writer.Write(IsRetired);
        writer.Write(IsBookmarked);
        writer.Write(IsWatched);
        writer.Write(IsHighlighted);
        writer.Write(IsMuted);
        writer.Write(IsSplit);
        writer.Write(IsAnchored);
        writer.Write(IsMerged);
        writer.Write(IsRated);
        BinaryFieldIO.WriteInts(writer, Weights);
        BinaryFieldIO.WriteInts(writer, Offsets);
        BinaryFieldIO.WriteInts(writer, Widths);
        BinaryFieldIO.WriteInts(writer, Heights);
        BinaryFieldIO.WriteInts(writer, Columns);
        BinaryFieldIO.WriteInts(writer, Rows);
        // Payload belongs to this class and is written apart from the base payload. The two are
        // separate fields, and both travel.
        BinaryFieldIO.WriteBytes(writer, Payload);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static PageDocument ReadFrom(BinaryReader reader)
    {
        PageDocument document = new PageDocument();
        document.ReadFields(reader);
        return document;
    }

    /// <summary>
    /// Mirrors WriteTo field for field. A count read as negative restores null, as WriteTo encodes
    /// it.
    /// </summary>
    private void ReadFields(BinaryReader reader)
    {
        Title = BinaryFieldIO.ReadString(reader);
        Slug = BinaryFieldIO.ReadString(reader);
        Thumbnail = BinaryFieldIO.ReadBytes(reader);
        IsVisible = reader.ReadBoolean();
        IsLocked = reader.ReadBoolean();
        IsHidden = reader.ReadBoolean();
        IsCached = reader.ReadBoolean();
        IsEnabled = reader.ReadBoolean();
        IsReadOnly = reader.ReadBoolean();
        IsPinned = reader.ReadBoolean();
        IsArchived = reader.ReadBoolean();
        IsPublished = reader.ReadBoolean();
        // The cast accepts any int, so a value outside the ViewMode members is kept as-is rather
        // than rejected.
        Status = (ViewMode)reader.ReadInt32();
        IsDraft = reader.ReadBoolean();
        Priority = (ViewMode)reader.ReadInt32();
        IsFeatured = reader.ReadBoolean();
        IsSearchable = reader.ReadBoolean();
        Mode = (EditMode2)reader.ReadInt32();
        Layout = (ViewMode)reader.ReadInt32();
        Target = (EditMode2)reader.ReadInt32();
        int sectionCount = reader.ReadInt32();
        if (sectionCount < 0)
        {
            Sections = null;
        }
        else
        {
            // Null entries are added in place, so indexes line up with the sending array.
            List<SlotRange> sections = new List<SlotRange>();
            for (int i = 0; i < sectionCount; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    sections.Add(null);
                }
                else
                {
                    SlotRange section = new SlotRange();
                    section.Index = reader.ReadInt32();
                    section.Start = (EditMode2)reader.ReadInt32();
                    section.End = (EditMode2)reader.ReadInt32();
                    sections.Add(section);
                }
            }
            Sections = sections.ToArray();
        }
        Kind = (ViewMode)reader.ReadInt32();
        int blockCount = reader.ReadInt32();
        if (blockCount < 0)
        {
            Blocks = null;
        }
        else
        {
            List<FlagRecord> blocks = new List<FlagRecord>();
            for (int i = 0; i < blockCount; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    blocks.Add(null);
                }
                else
                {
                    FlagRecord block = new FlagRecord();
                    block.FieldID = reader.ReadInt32();
                    block.Checked = reader.ReadBoolean();
                    blocks.Add(block);
                }
            }
            Blocks = blocks.ToArray();
        }
        IsSticky = reader.ReadBoolean();
        IsExpanded = reader.ReadBoolean();
        IsCollapsible = reader.ReadBoolean();
        IsIndexed = reader.ReadBoolean();
        IsCompressed = reader.ReadBoolean();
        IsTranslated = reader.ReadBoolean();
        IsSharable = reader.ReadBoolean();
        IsExported = reader.ReadBoolean();
        IsMirrored = reader.ReadBoolean();
        IsPrinted = reader.ReadBoolean();
        IsLinked = reader.ReadBoolean();
        IsVerified = reader.ReadBoolean();
        IsRetired = reader.ReadBoolean();
        IsBookmarked = reader.ReadBoolean();
        IsWatched = reader.ReadBoolean();
        IsHighlighted = reader.ReadBoolean();
        IsMuted = reader.ReadBoolean();
        IsSplit = reader.ReadBoolean();
        IsAnchored = reader.ReadBoolean();
        IsMerged = reader.ReadBoolean();
        IsRated = reader.ReadBoolean();
        Weights = BinaryFieldIO.ReadInts(reader);
        Offsets = BinaryFieldIO.ReadInts(reader);
        Widths = BinaryFieldIO.ReadInts(reader);
        Heights = BinaryFieldIO.ReadInts(reader);
        Columns = BinaryFieldIO.ReadInts(reader);
        Rows = BinaryFieldIO.ReadInts(reader);
        Payload = BinaryFieldIO.ReadBytes(reader);
        // The base fields come last here, matching their position in WriteTo.
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}

internal sealed class TemplateRecord : ItemBase
{
    internal ProfileRecord Template;

    public TemplateRecord()
    {
    }

    public TemplateRecord(ResultCode code, string description, ProfileRecord template)
        : base(code, description)
    {
        Template = template;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Template; }
    }

    public ProfileRecord GetTemplate()
    {
        return Template;
    }

    /// <summary>
    /// The Template fields are written inline behind one presence byte, followed by the inherited
    /// result code and description. ReadFields reads them in the same order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (Template == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Template.IsActive);
            BinaryFieldIO.WriteString(writer, Template.Name);
            writer.Write(Template.Code);
            BinaryFieldIO.WriteString(writer, Template.Description);
            // Rank is nullable, so it carries its own presence byte inside the already flagged
            // template.
            BinaryFieldIO.WriteNullableInt(writer, Template.Rank);
            BinaryFieldIO.WriteString(writer, Template.Email);
            BinaryFieldIO.WriteString(writer, Template.Phone);
        }
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);
    }

    public static TemplateRecord ReadFrom(BinaryReader reader)
    {
        TemplateRecord record = new TemplateRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            Template = null;
        }
        else
        {
            Template = new ProfileRecord();
            Template.IsActive = reader.ReadBoolean();
            Template.Name = BinaryFieldIO.ReadString(reader);
            Template.Code = reader.ReadInt32();
            Template.Description = BinaryFieldIO.ReadString(reader);
            Template.Rank = BinaryFieldIO.ReadNullableInt(reader);
            Template.Email = BinaryFieldIO.ReadString(reader);
            Template.Phone = BinaryFieldIO.ReadString(reader);
        }
        // The inherited result code is stored as an int and cast back without a range check.
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);
    }
}

internal sealed class CountRecord2 : BinaryPayload2
{
    internal int Count;

    public CountRecord2()
    {
    }

    public CountRecord2(int actionId, byte[] payload, int count)
        : base(actionId, payload)
    {
        Count = count;
    }

    public int GetCount()
    {
        return Count;
    }

    /// <summary>
    /// The record's own field comes first, then the base actionId and payload. Every BinaryPayload2
    /// record here uses this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Count);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static CountRecord2 ReadFrom(BinaryReader reader)
    {
        CountRecord2 record = new CountRecord2();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        Count = reader.ReadInt32();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}

internal sealed class IndexedRecord5 : BinaryPayload2
{
    internal int Index;
    internal string Label;
    internal int? Limit;

    public IndexedRecord5()
    {
    }

    public IndexedRecord5(int actionId, byte[] payload, int index, string label, int? limit)
        : base(actionId, payload)
    {
        Index = index;
        Label = label;
        Limit = limit;
    }

    public int GetIndex()
    {
        return Index;
    }

    public string GetLabel()
    {
        return Label;
    }

    public int? GetLimit()
    {
        return Limit;
    }

    /// <summary>
    /// Index is always present. Label and Limit each carry their own presence byte.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Index);
        BinaryFieldIO.WriteString(writer, Label);
        BinaryFieldIO.WriteNullableInt(writer, Limit);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static IndexedRecord5 ReadFrom(BinaryReader reader)
    {
        IndexedRecord5 record = new IndexedRecord5();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        Index = reader.ReadInt32();
        Label = BinaryFieldIO.ReadString(reader);
        Limit = BinaryFieldIO.ReadNullableInt(reader);
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}

internal sealed class LinkRecord : ItemBase
{
    internal LevelRecord Link;
    internal string Note;

    public LinkRecord()
    {
    }

    public LinkRecord(ResultCode code, string description, LevelRecord link)
        : base(code, description)
    {
        Link = link;
    }

    public LinkRecord(ResultCode code, string description, LevelRecord link, string note)
        : base(code, description)
    {
        Link = link;
        Note = note;
    }

    public string GetNote()
    {
        return Note;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Link; }
    }

    public LevelRecord GetLink()
    {
        return Link;
    }

    /// <summary>
    /// Only Link.Level is sent for a present link, so any other state on a LevelRecord does not
    /// survive the round trip.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (Link == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Link.Level);
        }
        // Note is written whether or not Link is present, so the reader always consumes it.
        BinaryFieldIO.WriteString(writer, Note);
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);
    }

    public static LinkRecord ReadFrom(BinaryReader reader)
    {
        LinkRecord record = new LinkRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            Link = null;
        }
        else
        {
            Link = new LevelRecord();
            Link.Level = reader.ReadInt32();
        }
        Note = BinaryFieldIO.ReadString(reader);
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);
    }
}

internal sealed class ErrorResult3 : ResultBase
{
    private PlainMessage2 message;

    /// <summary>
    /// No message is attached on this path. GetData is null and only the code and exception carry
    /// the outcome.
    /// </summary>
    public ErrorResult3(DatabaseErrorCode code, Exception exception)
        : base(code, exception)
    {
        message = null;
    }

    /// <summary>
    /// Attaches a message and records no error: the code is NoError and the exception is null.
    /// </summary>
    public ErrorResult3(PlainMessage2 message)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.message = message;
    }

    public ErrorResult3(PlainMessage2 message, DatabaseErrorCode code, Exception exception)
        : base(code, exception)
    {
        this.message = message;
    }

    public PlainMessage2 GetPayload()
    {
        return message;
    }

    public override object GetData()
    {
        return message;
    }

    /// <summary>
    /// This result never exposes a list. Callers get the single message through GetData.
    /// </summary>
    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaymentRegisterTemplateSave;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateEdit;
    }
}

internal sealed class OwnerRecord : ItemBase
{
    internal EmptyItem2 Owner;
    internal string Comment;

    public OwnerRecord()
    {
    }

    public OwnerRecord(ResultCode code, string description, EmptyItem2 owner)
        : base(code, description)
    {
        Owner = owner;
    }

    public OwnerRecord(ResultCode code, string description, EmptyItem2 owner, string comment)
        : base(code, description)
    {
        Owner = owner;
        Comment = comment;
    }

    public string GetComment()
    {
        return Comment;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Owner; }
    }

    public EmptyItem2 GetOwner()
    {
        return Owner;
    }

    /// <summary>
    /// Only presence is written for Owner. EmptyItem2 carries no fields here, so the reader creates
    /// a fresh one when the flag is set.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Owner == null ? (byte)0 : (byte)1);
        BinaryFieldIO.WriteString(writer, Comment);
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);
    }

    public static OwnerRecord ReadFrom(BinaryReader reader)
    {
        OwnerRecord record = new OwnerRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        // Any non-zero byte yields a new, default EmptyItem2.
        Owner = reader.ReadByte() == 0 ? null : new EmptyItem2();
        Comment = BinaryFieldIO.ReadString(reader);
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);
    }
}

internal sealed class TimedRecord : BinaryPayload2
{
    internal int Id;
    internal string Name;
    internal int? Version;
    internal bool IsActive;
    internal string Description;

    public TimedRecord()
    {
    }

    public TimedRecord(int actionId, byte[] payload, int id, string name, int? version, bool isActive, string description)
        : base(actionId, payload)
    {
        Id = id;
        Name = name;
        Version = version;
        IsActive = isActive;
        Description = description;
    }

    public int GetId()
    {
        return Id;
    }

    public string GetName()
    {
        return Name;
    }

    public int? GetVersion()
    {
        return Version;
    }

    public bool GetIsActive()
    {
        return IsActive;
    }

    public string GetDescription()
    {
        return Description;
    }

    /// <summary>
    /// Version is nullable and takes one byte when absent or five when present. IsActive is a
    /// single byte.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Id);
        BinaryFieldIO.WriteString(writer, Name);
        BinaryFieldIO.WriteNullableInt(writer, Version);
        writer.Write(IsActive);
        BinaryFieldIO.WriteString(writer, Description);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static TimedRecord ReadFrom(BinaryReader reader)
    {
        TimedRecord record = new TimedRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        Id = reader.ReadInt32();
        Name = BinaryFieldIO.ReadString(reader);
        Version = BinaryFieldIO.ReadNullableInt(reader);
        IsActive = reader.ReadBoolean();
        Description = BinaryFieldIO.ReadString(reader);
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}

internal sealed class NamedRecord2 : BinaryPayload2
{
    internal string Key;

    public NamedRecord2()
    {
    }

    public NamedRecord2(int actionId, byte[] payload, string key)
        : base(actionId, payload)
    {
        Key = key;
    }

    public string GetKey()
    {
        return Key;
    }

    /// <summary>
    /// Key keeps the distinction between null and empty through its presence byte, followed by the
    /// base fields.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, Key);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static NamedRecord2 ReadFrom(BinaryReader reader)
    {
        NamedRecord2 record = new NamedRecord2();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        Key = BinaryFieldIO.ReadString(reader);
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
