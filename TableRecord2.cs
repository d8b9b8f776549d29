using System;
using System.IO;

/// <summary>
/// Reply message: the pages, their category tree and the index list, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableRecord2 : NamedProvider
{
    internal PageRecord[] columns;
    internal CategoryNode[] rows;
    internal int[] indexes;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableRecord2()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TableRecord2(ResultCode mode, string description, PageRecord[] columns, CategoryNode[] rows, int[] indexes) : base(mode, description)
    {
        this.columns = columns;
        this.rows = rows;
        this.indexes = indexes;
    }

    /// <summary>
    /// Returns the columns.
    /// </summary>
    public PageRecord[] GetColumns()
    {
        return this.columns;
    }

    /// <summary>
    /// Returns the rows.
    /// </summary>
    public CategoryNode[] GetRows()
    {
        return this.rows;
    }

    /// <summary>
    /// Returns the indexes.
    /// </summary>
    public int[] GetIndexes()
    {
        return this.indexes;
    }

    public override ColumnSetBase[] GetItems()
    {
        return this.rows;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.columns; }
    }

    /// <summary>
    /// Writes the items (each with its group as an id), the group ids and the other fields, then the
    /// result code and the description, then every group reached once; Deserialize reads them back.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        ObjectRegistry<CategoryNode> nodes = new ObjectRegistry<CategoryNode>();
        writer.Write(this.columns == null ? -1 : this.columns.Length);
        if (this.columns != null)
        {
            foreach (PageRecord entry in this.columns)
            {
                writer.Write(entry != null);
                if (entry != null)
                {
                    writer.Write(nodes.GetOrAssignId(entry.owner));
                    writer.Write(entry.number);
                    BinaryFieldIO.WriteString(writer, entry.title);
                    BinaryFieldIO.WriteNullableInt(writer, entry.parentNumber);
                    BinaryFieldIO.WriteString(writer, entry.category);
                    BinaryFieldIO.WriteString(writer, entry.summary);
                    writer.Write(entry.isHidden);
                    BinaryFieldIO.WriteString(writer, entry.note);
                }
            }
        }
        writer.Write(this.rows == null ? -1 : this.rows.Length);
        if (this.rows != null)
        {
            foreach (CategoryNode group in this.rows)
            {
                writer.Write(nodes.GetOrAssignId(group));
            }
        }
        BinaryFieldIO.WriteInts(writer, this.indexes);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
        while (!nodes.HasNoPending())
        {
            CategoryNode node = nodes.DequeuePending();
            writer.Write(nodes.GetOrAssignId(node.parent));
            writer.Write(node.children == null ? -1 : node.children.Length);
            if (node.children != null)
            {
                foreach (CategoryNode child in node.children)
                {
                    writer.Write(nodes.GetOrAssignId(child));
                }
            }
            writer.Write(node.details == null ? -1 : node.details.Length);
            if (node.details != null)
            {
                foreach (PageRecord entry in node.details)
                {
                    writer.Write(entry != null);
                    if (entry != null)
                    {
                        writer.Write(nodes.GetOrAssignId(entry.owner));
                        writer.Write(entry.number);
                        BinaryFieldIO.WriteString(writer, entry.title);
                        BinaryFieldIO.WriteNullableInt(writer, entry.parentNumber);
                        BinaryFieldIO.WriteString(writer, entry.category);
                        BinaryFieldIO.WriteString(writer, entry.summary);
                        writer.Write(entry.isHidden);
                        BinaryFieldIO.WriteString(writer, entry.note);
                    }
                }
            }
            writer.Write(node.orderIndex);
            BinaryFieldIO.WriteString(writer, node.label);
            BinaryFieldIO.WriteNullableInt(writer, node.parentId);
            BinaryFieldIO.WriteString(writer, node.code);
            writer.Write(node.isHidden);
            BinaryFieldIO.WriteString(writer, node.note);
        }
    }

    /// <summary>
    /// Reads a TableRecord2 written by Serialize.
    /// </summary>
    public static TableRecord2 Deserialize(BinaryReader reader)
    {
        TableRecord2 result = new TableRecord2();
        ItemCache<CategoryNode> cache = new ItemCache<CategoryNode>();
        int itemCount = reader.ReadInt32();
        result.columns = itemCount < 0 ? null : new PageRecord[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            if (reader.ReadBoolean())
            {
                PageRecord item = new PageRecord();
                item.owner = cache.GetOrCreate(reader.ReadInt32());
                item.number = reader.ReadInt32();
                item.title = BinaryFieldIO.ReadString(reader);
                item.parentNumber = BinaryFieldIO.ReadNullableInt(reader);
                item.category = BinaryFieldIO.ReadString(reader);
                item.summary = BinaryFieldIO.ReadString(reader);
                item.isHidden = reader.ReadBoolean();
                item.note = BinaryFieldIO.ReadString(reader);
                result.columns[i] = item;
            }
            else
            {
                result.columns[i] = null;
            }
        }
        int groupCount = reader.ReadInt32();
        result.rows = groupCount < 0 ? null : new CategoryNode[groupCount];
        for (int i = 0; i < groupCount; i++)
        {
            result.rows[i] = cache.GetOrCreate(reader.ReadInt32());
        }
        result.indexes = BinaryFieldIO.ReadInts(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            CategoryNode node = cache.GetOrCreate(id);
            node.parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            node.children = childCount < 0 ? null : new CategoryNode[childCount];
            for (int c = 0; c < childCount; c++)
            {
                node.children[c] = cache.GetOrCreate(reader.ReadInt32());
            }
            int entryCount = reader.ReadInt32();
            node.details = entryCount < 0 ? null : new PageRecord[entryCount];
            for (int e = 0; e < entryCount; e++)
            {
                if (reader.ReadBoolean())
                {
                    PageRecord item = new PageRecord();
                    item.owner = cache.GetOrCreate(reader.ReadInt32());
                    item.number = reader.ReadInt32();
                    item.title = BinaryFieldIO.ReadString(reader);
                    item.parentNumber = BinaryFieldIO.ReadNullableInt(reader);
                    item.category = BinaryFieldIO.ReadString(reader);
                    item.summary = BinaryFieldIO.ReadString(reader);
                    item.isHidden = reader.ReadBoolean();
                    item.note = BinaryFieldIO.ReadString(reader);
                    node.details[e] = item;
                }
                else
                {
                    node.details[e] = null;
                }
            }
            node.orderIndex = reader.ReadInt32();
            node.label = BinaryFieldIO.ReadString(reader);
            node.parentId = BinaryFieldIO.ReadNullableInt(reader);
            node.code = BinaryFieldIO.ReadString(reader);
            node.isHidden = reader.ReadBoolean();
            node.note = BinaryFieldIO.ReadString(reader);
        }
        return result;
    }
}
