using System;
using System.IO;

/// <summary>
/// Reply message: the table definitions and their category tree, then the result code and the description of ItemBase.
/// </summary>
public sealed class NestedGraphRecord : NamedProvider
{
    internal TableDefinition3[] children;
    internal CategoryNode3[] links;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public NestedGraphRecord()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public NestedGraphRecord(ResultCode mode, string description, TableDefinition3[] children, CategoryNode3[] links) : base(mode, description)
    {
        this.children = children;
        this.links = links;
    }

    /// <summary>
    /// Returns the children.
    /// </summary>
    public TableDefinition3[] GetChildren()
    {
        return this.children;
    }

    /// <summary>
    /// Returns the links.
    /// </summary>
    public CategoryNode3[] GetLinks()
    {
        return this.links;
    }

    public override ColumnSetBase[] GetItems()
    {
        return this.links;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.children; }
    }

    /// <summary>
    /// Writes the items (each with its group as an id), the group ids and the other fields, then the
    /// result code and the description, then every group reached once; ReadFrom reads them back.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        ObjectRegistry<CategoryNode3> nodes = new ObjectRegistry<CategoryNode3>();
        writer.Write(this.children == null ? -1 : this.children.Length);
        if (this.children != null)
        {
            foreach (TableDefinition3 entry in this.children)
            {
                writer.Write(entry != null);
                if (entry != null)
                {
                    writer.Write(nodes.GetOrAssignId(entry.columns));
                    writer.Write(entry.id);
                    BinaryFieldIO.WriteString(writer, entry.name);
                    BinaryFieldIO.WriteNullableInt(writer, entry.parentId);
                    BinaryFieldIO.WriteString(writer, entry.type);
                    writer.Write(entry.width);
                    writer.Write(entry.order);
                    writer.Write(entry.level);
                    BinaryFieldIO.WriteString(writer, entry.caption);
                    BinaryFieldIO.WriteString(writer, entry.format);
                    BinaryFieldIO.WriteString(writer, entry.prefix);
                    BinaryFieldIO.WriteString(writer, entry.suffix);
                    BinaryFieldIO.WriteString(writer, entry.alias);
                    BinaryFieldIO.WriteString(writer, entry.expression);
                    writer.Write(entry.isHidden);
                }
            }
        }
        writer.Write(this.links == null ? -1 : this.links.Length);
        if (this.links != null)
        {
            foreach (CategoryNode3 group in this.links)
            {
                writer.Write(nodes.GetOrAssignId(group));
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
        while (!nodes.HasNoPending())
        {
            CategoryNode3 node = nodes.DequeuePending();
            writer.Write(nodes.GetOrAssignId(node.ParentNode));
            writer.Write(node.ChildNodes == null ? -1 : node.ChildNodes.Length);
            if (node.ChildNodes != null)
            {
                foreach (CategoryNode3 child in node.ChildNodes)
                {
                    writer.Write(nodes.GetOrAssignId(child));
                }
            }
            writer.Write(node.ItemArray == null ? -1 : node.ItemArray.Length);
            if (node.ItemArray != null)
            {
                foreach (TableDefinition3 entry in node.ItemArray)
                {
                    writer.Write(entry != null);
                    if (entry != null)
                    {
                        writer.Write(nodes.GetOrAssignId(entry.columns));
                        writer.Write(entry.id);
                        BinaryFieldIO.WriteString(writer, entry.name);
                        BinaryFieldIO.WriteNullableInt(writer, entry.parentId);
                        BinaryFieldIO.WriteString(writer, entry.type);
                        writer.Write(entry.width);
                        writer.Write(entry.order);
                        writer.Write(entry.level);
                        BinaryFieldIO.WriteString(writer, entry.caption);
                        BinaryFieldIO.WriteString(writer, entry.format);
                        BinaryFieldIO.WriteString(writer, entry.prefix);
                        BinaryFieldIO.WriteString(writer, entry.suffix);
                        BinaryFieldIO.WriteString(writer, entry.alias);
                        BinaryFieldIO.WriteString(writer, entry.expression);
                        writer.Write(entry.isHidden);
                    }
                }
            }
            writer.Write(node.Id);
            BinaryFieldIO.WriteString(writer, node.Name);
            BinaryFieldIO.WriteNullableInt(writer, node.SequenceNo);
            BinaryFieldIO.WriteString(writer, node.Title);
            BinaryFieldIO.WriteString(writer, node.Note);
            writer.Write(node.IsEnabled);
        }
    }

    /// <summary>
    /// Reads a NestedGraphRecord written by WriteTo.
    /// </summary>
    public static NestedGraphRecord ReadFrom(BinaryReader reader)
    {
        NestedGraphRecord result = new NestedGraphRecord();
        ItemCache<CategoryNode3> cache = new ItemCache<CategoryNode3>();
        int itemCount = reader.ReadInt32();
        result.children = itemCount < 0 ? null : new TableDefinition3[itemCount];
        for (int i = 0; i < itemCount; i++)
        {
            if (reader.ReadBoolean())
            {
                TableDefinition3 item = new TableDefinition3();
                item.columns = cache.GetOrCreate(reader.ReadInt32());
                item.id = reader.ReadInt32();
                item.name = BinaryFieldIO.ReadString(reader);
                item.parentId = BinaryFieldIO.ReadNullableInt(reader);
                item.type = BinaryFieldIO.ReadString(reader);
                item.width = reader.ReadInt32();
                item.order = reader.ReadInt32();
                item.level = reader.ReadInt32();
                item.caption = BinaryFieldIO.ReadString(reader);
                item.format = BinaryFieldIO.ReadString(reader);
                item.prefix = BinaryFieldIO.ReadString(reader);
                item.suffix = BinaryFieldIO.ReadString(reader);
                item.alias = BinaryFieldIO.ReadString(reader);
                item.expression = BinaryFieldIO.ReadString(reader);
                item.isHidden = reader.ReadBoolean();
                result.children[i] = item;
            }
            else
            {
                result.children[i] = null;
            }
        }
        int groupCount = reader.ReadInt32();
        result.links = groupCount < 0 ? null : new CategoryNode3[groupCount];
        for (int i = 0; i < groupCount; i++)
        {
            result.links[i] = cache.GetOrCreate(reader.ReadInt32());
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            CategoryNode3 node = cache.GetOrCreate(id);
            node.ParentNode = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            node.ChildNodes = childCount < 0 ? null : new CategoryNode3[childCount];
            for (int c = 0; c < childCount; c++)
            {
                node.ChildNodes[c] = cache.GetOrCreate(reader.ReadInt32());
            }
            int entryCount = reader.ReadInt32();
            node.ItemArray = entryCount < 0 ? null : new TableDefinition3[entryCount];
            for (int e = 0; e < entryCount; e++)
            {
                if (reader.ReadBoolean())
                {
                    TableDefinition3 item = new TableDefinition3();
                    item.columns = cache.GetOrCreate(reader.ReadInt32());
                    item.id = reader.ReadInt32();
                    item.name = BinaryFieldIO.ReadString(reader);
                    item.parentId = BinaryFieldIO.ReadNullableInt(reader);
                    item.type = BinaryFieldIO.ReadString(reader);
                    item.width = reader.ReadInt32();
                    item.order = reader.ReadInt32();
                    item.level = reader.ReadInt32();
                    item.caption = BinaryFieldIO.ReadString(reader);
                    item.format = BinaryFieldIO.ReadString(reader);
                    item.prefix = BinaryFieldIO.ReadString(reader);
                    item.suffix = BinaryFieldIO.ReadString(reader);
                    item.alias = BinaryFieldIO.ReadString(reader);
                    item.expression = BinaryFieldIO.ReadString(reader);
                    item.isHidden = reader.ReadBoolean();
                    node.ItemArray[e] = item;
                }
                else
                {
                    node.ItemArray[e] = null;
                }
            }
            node.Id = reader.ReadInt32();
            node.Name = BinaryFieldIO.ReadString(reader);
            node.SequenceNo = BinaryFieldIO.ReadNullableInt(reader);
            node.Title = BinaryFieldIO.ReadString(reader);
            node.Note = BinaryFieldIO.ReadString(reader);
            node.IsEnabled = reader.ReadBoolean();
        }
        return result;
    }
}
