using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class CheckOutResult : ItemBase
{
    internal NodeBase document;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CheckOutResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CheckOutResult(ResultCode mode, string description, NodeBase document) : base(mode, description)
    {
        this.document = document;
    }

    /// <summary>
    /// Returns the checked-out account record, or null when the reply carries another document.
    /// </summary>
    public QueryOptions GetEntry()
    {
        return this.document as QueryOptions;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.document; }
    }

    /// <summary>
    /// Writes the document kind (0 none, 1 IndexedValue, 2 QueryOptions) and its fields, then the result
    /// code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        QueryOptions options = this.document as QueryOptions;
        IndexedValue indexed = this.document as IndexedValue;
        writer.Write((byte)(options != null ? 2 : indexed != null ? 1 : 0));
        if (indexed != null)
        {
            writer.Write(indexed.Ordinal);
        }
        if (options != null)
        {
            writer.Write(options.IsEnabled);
            BinaryFieldIO.WriteString(writer, options.Alias);
            writer.Write(options.Limit);
            BinaryFieldIO.WriteString(writer, options.Filter);
            BinaryFieldIO.WriteString(writer, options.OrderBy);
            writer.Write(options.IsDistinct);
            writer.Write(options.IsGrouped);
            writer.Write(options.HasSkip);
            writer.Write(options.IsDescending);
            writer.Write(options.IsCached);
            writer.Write(options.HasPaging);
            writer.Write(options.IsTracked);
            writer.Write(options.IsNoLock);
            writer.Write(options.IsSafe);
            writer.Write((int)options.Source);
            writer.Write(options.IsFirst);
            writer.Write((int)options.Target);
            writer.Write(options.IsLast);
            writer.Write((int)options.Left);
            writer.Write((int)options.Right);
            writer.Write((int)options.Condition);
            writer.Write(options.Items == null ? -1 : options.Items.Length);
            if (options.Items != null)
            {
                foreach (SlotRange range in options.Items)
                {
                    writer.Write((int)range.Start);
                    writer.Write((int)range.End);
                    writer.Write(range.Index);
                }
            }
            writer.Write((int)options.Root);
            writer.Write(options.Parts == null ? -1 : options.Parts.Length);
            if (options.Parts != null)
            {
                foreach (FlagRecord part in options.Parts)
                {
                    writer.Write(part != null);
                    if (part != null)
                    {
                        part.WriteTo(writer);
                    }
                }
            }
            writer.Write(options.IsAllowed);
            writer.Write(options.IsRequired);
            writer.Write(options.IsOptional);
            writer.Write(options.IsVisible);
            writer.Write(options.IsHidden);
            writer.Write(options.IsLocked);
            writer.Write(options.IsReadOnly);
            writer.Write(options.IsWritable);
            writer.Write(options.IsNullable);
            writer.Write(options.IsSigned);
            writer.Write(options.IsBuffered);
            writer.Write(options.IsCompressed);
            writer.Write(options.IsEncrypted);
            writer.Write(options.IsSorted);
            writer.Write(options.IsUnique);
            writer.Write(options.IsIndexed);
            writer.Write(options.IsPartial);
            writer.Write(options.IsDeferred);
            writer.Write(options.IsExpanded);
            writer.Write(options.IsCollapsed);
            writer.Write(options.IsExplicit);
            writer.Write(options.IsImplicit);
            BinaryFieldIO.WriteInts(writer, options.Indexes);
            BinaryFieldIO.WriteInts(writer, options.Offsets);
            BinaryFieldIO.WriteInts(writer, options.Lengths);
            BinaryFieldIO.WriteInts(writer, options.Weights);
            BinaryFieldIO.WriteInts(writer, options.Ranks);
            BinaryFieldIO.WriteInts(writer, options.Keys);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a CheckOutResult written by Serialize.
    /// </summary>
    public static CheckOutResult Deserialize(BinaryReader reader)
    {
        CheckOutResult result = new CheckOutResult();
        byte kind = reader.ReadByte();
        if (kind == 1)
        {
            IndexedValue indexed = new IndexedValue();
            indexed.Ordinal = reader.ReadInt32();
            result.document = indexed;
        }
        else if (kind == 2)
        {
            QueryOptions options = new QueryOptions();
            options.IsEnabled = reader.ReadBoolean();
            options.Alias = BinaryFieldIO.ReadString(reader);
            options.Limit = reader.ReadInt32();
            options.Filter = BinaryFieldIO.ReadString(reader);
            options.OrderBy = BinaryFieldIO.ReadString(reader);
            options.IsDistinct = reader.ReadBoolean();
            options.IsGrouped = reader.ReadBoolean();
            options.HasSkip = reader.ReadBoolean();
            options.IsDescending = reader.ReadBoolean();
            options.IsCached = reader.ReadBoolean();
            options.HasPaging = reader.ReadBoolean();
            options.IsTracked = reader.ReadBoolean();
            options.IsNoLock = reader.ReadBoolean();
            options.IsSafe = reader.ReadBoolean();
            options.Source = (ViewMode)reader.ReadInt32();
            options.IsFirst = reader.ReadBoolean();
            options.Target = (ViewMode)reader.ReadInt32();
            options.IsLast = reader.ReadBoolean();
            options.Left = (EditMode2)reader.ReadInt32();
            options.Right = (EditMode2)reader.ReadInt32();
            options.Condition = (ViewMode)reader.ReadInt32();
            int rangeCount = reader.ReadInt32();
            options.Items = rangeCount < 0 ? null : new SlotRange[rangeCount];
            for (int i = 0; i < rangeCount; i++)
            {
                SlotRange range = new SlotRange();
                range.Start = (EditMode2)reader.ReadInt32();
                range.End = (EditMode2)reader.ReadInt32();
                range.Index = reader.ReadInt32();
                options.Items[i] = range;
            }
            options.Root = (ViewMode)reader.ReadInt32();
            int partCount = reader.ReadInt32();
            options.Parts = partCount < 0 ? null : new FlagRecord[partCount];
            for (int i = 0; i < partCount; i++)
            {
                options.Parts[i] = reader.ReadBoolean() ? FlagRecord.ReadFrom(reader) : null;
            }
            options.IsAllowed = reader.ReadBoolean();
            options.IsRequired = reader.ReadBoolean();
            options.IsOptional = reader.ReadBoolean();
            options.IsVisible = reader.ReadBoolean();
            options.IsHidden = reader.ReadBoolean();
            options.IsLocked = reader.ReadBoolean();
            options.IsReadOnly = reader.ReadBoolean();
            options.IsWritable = reader.ReadBoolean();
            options.IsNullable = reader.ReadBoolean();
            options.IsSigned = reader.ReadBoolean();
            options.IsBuffered = reader.ReadBoolean();
            options.IsCompressed = reader.ReadBoolean();
            options.IsEncrypted = reader.ReadBoolean();
            options.IsSorted = reader.ReadBoolean();
            options.IsUnique = reader.ReadBoolean();
            options.IsIndexed = reader.ReadBoolean();
            options.IsPartial = reader.ReadBoolean();
            options.IsDeferred = reader.ReadBoolean();
            options.IsExpanded = reader.ReadBoolean();
            options.IsCollapsed = reader.ReadBoolean();
            options.IsExplicit = reader.ReadBoolean();
            options.IsImplicit = reader.ReadBoolean();
            options.Indexes = BinaryFieldIO.ReadInts(reader);
            options.Offsets = BinaryFieldIO.ReadInts(reader);
            options.Lengths = BinaryFieldIO.ReadInts(reader);
            options.Weights = BinaryFieldIO.ReadInts(reader);
            options.Ranks = BinaryFieldIO.ReadInts(reader);
            options.Keys = BinaryFieldIO.ReadInts(reader);
            result.document = options;
        }
        else
        {
            result.document = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
