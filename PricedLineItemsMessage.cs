/*
 * Serializes a priced result with amounts, flags, rate and discount records, ReportNode references
 * and ItemDetails lines, where nodes link to each other through parents, children and detail
 * contents. Rather than nesting nodes, WriteTo writes each node reference as an Int32 id from an
 * ObjectRegistry and, after the header fields, appends one record per queued node until none is
 * pending. ReadContent reads the header the same way with an ItemCache that resolves ids to nodes,
 * then fills the nodes from their records by key. Reader and writer must agree field for field and
 * node for node.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class PricedLineItemsMessage : ItemBase
{
    internal decimal Amount;
    internal string Reference;
    internal bool Active;
    internal decimal Fee;
    internal AmountRecord[] Rates;
    internal AmountRecord[] Discounts;
    internal ReportNode[] Items;
    internal ItemDetails[] Lines;
    internal bool Closed;

    public PricedLineItemsMessage()
    {
    }

    public PricedLineItemsMessage(ResultCode mode, string description, decimal amount, string reference, bool active,
        decimal fee, AmountRecord[] rates, AmountRecord[] discounts, ReportNode[] items, ItemDetails[] lines, bool closed)
        : base(mode, description)
    {
        Amount = amount;
        Reference = reference;
        Active = active;
        Fee = fee;
        Rates = rates;
        Discounts = discounts;
        Items = items;
        Lines = lines;
        Closed = closed;
    }

    public decimal GetAmount()
    {
        return Amount;
    }

    public string GetReference()
    {
        return Reference;
    }

    public override object Content
    {
        get
        {
            // Content is the boxed Amount, not the node or line data.
            return Amount;
        }
    }

    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }

    public decimal GetFee()
    {
        return Fee;
    }

    public bool IsActive()
    {
        return Active;
    }

    public AmountRecord[] GetRates()
    {
        return Rates;
    }

    public AmountRecord[] GetDiscounts()
    {
        return Discounts;
    }

    public ReportNode[] GetItems()
    {
        return Items;
    }

    public ItemDetails[] GetLines()
    {
        return Lines;
    }

    public bool IsClosed()
    {
        return Closed;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // Header references become registry ids here; the referenced nodes' own records are
        // written only after Description.
        ObjectRegistry<ReportNode> registry = new ObjectRegistry<ReportNode>();
        writer.Write(Amount);
        BinaryFieldIO.WriteString(writer, Reference);
        writer.Write(Active);
        writer.Write(Fee);
        // Record arrays are written as -1 for null or as a count, then per entry a presence byte
        // and, when present, Id and a 16-byte decimal Amount.
        WriteRecords(writer, Rates);
        WriteRecords(writer, Discounts);
        WriteNodeIds(writer, registry, Items);
        WriteDetails(writer, registry, Lines);
        writer.Write(Closed);
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);

        // Writing a node's parent, children and details can queue nodes not seen yet, so the loop
        // drains the queue rather than a fixed list.
        while (!registry.HasNoPending())
        {
            ReportNode node = registry.DequeuePending();
            writer.Write(registry.GetOrAssignId(node.ParentNode));
            WriteNodeIds(writer, registry, node.ChildNodes);
            WriteDetails(writer, registry, node.ItemArray);
            // A node record's layout is parent id, child ids, details, Id, Name, SequenceNo,
            // Title, IsEnabled, Note, and the loop in ReadContent reads it in the same order.
            writer.Write(node.Id);
            BinaryFieldIO.WriteString(writer, node.Name);
            BinaryFieldIO.WriteNullableInt(writer, node.SequenceNo);
            BinaryFieldIO.WriteString(writer, node.Title);
            writer.Write(node.IsEnabled);
            BinaryFieldIO.WriteString(writer, node.Note);
        }
    }

    public static PricedLineItemsMessage ReadFrom(BinaryReader reader)
    {
        PricedLineItemsMessage message = new PricedLineItemsMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // References are resolved through the cache by key; the loop below fills the node
        // GetOrCreate returns for each key from its record.
        ItemCache<ReportNode> cache = new ItemCache<ReportNode>();
        Amount = reader.ReadDecimal();
        Reference = BinaryFieldIO.ReadString(reader);
        Active = reader.ReadBoolean();
        Fee = reader.ReadDecimal();
        Rates = ReadRecords(reader);
        Discounts = ReadRecords(reader);
        Items = ReadNodeIds(reader, cache);
        Lines = ReadDetails(reader, cache);
        Closed = reader.ReadBoolean();
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);

        // GetMaxKey is read again on every pass, so keys first referenced inside node records
        // extend the loop. Records are consumed for keys 1, 2, 3 in turn, so the writer's queue
        // has to yield nodes in the order their ids were assigned, starting from 1.
        for (int key = 1; key <= cache.GetMaxKey(); key++)
        {
            ReportNode node = cache.GetOrCreate(key);
            // The parent comes through ReadNode, so it obeys the same next-key rule as any other
            // reference.
            node.ParentNode = ReadNode(reader, cache);
            node.ChildNodes = ReadNodeIds(reader, cache);
            node.ItemArray = ReadDetails(reader, cache);
            node.Id = reader.ReadInt32();
            node.Name = BinaryFieldIO.ReadString(reader);
            node.SequenceNo = BinaryFieldIO.ReadNullableInt(reader);
            node.Title = BinaryFieldIO.ReadString(reader);
            node.IsEnabled = reader.ReadBoolean();
            node.Note = BinaryFieldIO.ReadString(reader);
        }
    }

    private static void WriteRecords(BinaryWriter writer, AmountRecord[] records)
    {
        if (records == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(records.Length);
        foreach (AmountRecord record in records)
        {
            // Null entries keep their slot as a zero byte, so length and positions survive the
            // round trip.
            if (record == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(record.Id);
                writer.Write(record.Amount);
            }
        }
    }

    private static AmountRecord[] ReadRecords(BinaryReader reader)
    {
        // Any negative count reads back as a null array, matching the -1 written for null.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<AmountRecord> records = new List<AmountRecord>();
        for (int i = 0; i < count; i++)
        {
            AmountRecord record = null;
            if (reader.ReadByte() != 0)
            {
                record = new AmountRecord();
                record.Id = reader.ReadInt32();
                record.Amount = reader.ReadDecimal();
            }
            records.Add(record);
        }
        return records.ToArray();
    }

    private static ReportNode ReadNode(BinaryReader reader, ItemCache<ReportNode> cache)
    {
        int key = reader.ReadInt32();
        // A reference may name a known key or exactly the next new one; with a maximum of 3, key 4
        // is accepted and key 5 throws, which keeps keys gap-free for the record loop in
        // ReadContent.
        if (key > cache.GetMaxKey() + 1)
        {
            throw new InvalidDataException("Node reference out of sequence.");
        }
        return cache.GetOrCreate(key);
    }

    private static void WriteNodeIds(BinaryWriter writer, ObjectRegistry<ReportNode> registry, ReportNode[] nodes)
    {
        if (nodes == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(nodes.Length);
        foreach (ReportNode node in nodes)
        {
            // Entries get no presence byte; each is written only as the id the registry returns
            // for it.
            writer.Write(registry.GetOrAssignId(node));
        }
    }

    private static ReportNode[] ReadNodeIds(BinaryReader reader, ItemCache<ReportNode> cache)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<ReportNode> nodes = new List<ReportNode>();
        for (int i = 0; i < count; i++)
        {
            // ReadNode checks and resolves each id, possibly creating a node whose record comes
            // later.
            nodes.Add(ReadNode(reader, cache));
        }
        return nodes.ToArray();
    }

    private static void WriteDetails(BinaryWriter writer, ObjectRegistry<ReportNode> registry, ItemDetails[] details)
    {
        if (details == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(details.Length);
        foreach (ItemDetails detail in details)
        {
            if (detail == null)
            {
                writer.Write((byte)0);
                continue;
            }
            writer.Write((byte)1);
            // The detail's Content node travels as an id and is resolved on reading through
            // ReadNode, so it may queue a node record.
            writer.Write(registry.GetOrAssignId(detail.Content));
            writer.Write(detail.Number);
            BinaryFieldIO.WriteString(writer, detail.Label);
            BinaryFieldIO.WriteNullableInt(writer, detail.Ordinal);
            BinaryFieldIO.WriteString(writer, detail.Source);
            BinaryFieldIO.WriteString(writer, detail.Target);
            BinaryFieldIO.WriteString(writer, detail.Note);
            writer.Write(detail.Enabled);
            BinaryFieldIO.WriteString(writer, detail.Prefix);
            BinaryFieldIO.WriteString(writer, detail.Suffix);
            BinaryFieldIO.WriteString(writer, detail.Tag);
            BinaryFieldIO.WriteString(writer, detail.Comment);
            writer.Write(detail.Hidden);
        }
    }

    private static ItemDetails[] ReadDetails(BinaryReader reader, ItemCache<ReportNode> cache)
    {
        int count = reader.ReadInt32();
        if (count < 0)
        {
            return null;
        }
        List<ItemDetails> details = new List<ItemDetails>();
        for (int i = 0; i < count; i++)
        {
            // A zero byte restores a null slot, keeping array positions as written.
            if (reader.ReadByte() == 0)
            {
                details.Add(null);
                continue;
            }
            ItemDetails detail = new ItemDetails();
            // Content is read first because WriteDetails writes its id before the other detail
            // fields.
            detail.Content = ReadNode(reader, cache);
            detail.Number = reader.ReadInt32();
            detail.Label = BinaryFieldIO.ReadString(reader);
            detail.Ordinal = BinaryFieldIO.ReadNullableInt(reader);
            detail.Source = BinaryFieldIO.ReadString(reader);
            detail.Target = BinaryFieldIO.ReadString(reader);
            detail.Note = BinaryFieldIO.ReadString(reader);
            detail.Enabled = reader.ReadBoolean();
            detail.Prefix = BinaryFieldIO.ReadString(reader);
            detail.Suffix = BinaryFieldIO.ReadString(reader);
            detail.Tag = BinaryFieldIO.ReadString(reader);
            detail.Comment = BinaryFieldIO.ReadString(reader);
            detail.Hidden = reader.ReadBoolean();
            details.Add(detail);
        }
        return details.ToArray();
    }
}
