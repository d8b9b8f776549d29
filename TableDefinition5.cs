using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TableDefinition5 : ItemBase
{
    internal ErrorDetail[] secondarray;
    internal TreeNode3[] firstarray;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableDefinition5()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TableDefinition5(ResultCode mode, string description, ErrorDetail[] secondarray, TreeNode3[] firstarray) : base(mode, description)
    {
        this.secondarray = secondarray;
        this.firstarray = firstarray;
    }

    /// <summary>
    /// Returns the items (agreements).
    /// </summary>
    public ErrorDetail[] GetItems()
    {
        return this.secondarray;
    }

    /// <summary>
    /// Returns the groups the items belong to.
    /// </summary>
    public TreeNode3[] GetGroups()
    {
        return this.firstarray;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.secondarray; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        ObjectRegistry<TreeNode3> nodes = new ObjectRegistry<TreeNode3>();
        if (this.secondarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.secondarray.Length);
            foreach (ErrorDetail item8 in this.secondarray)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(nodes.GetOrAssignId(item8.parent));
                    writer.Write(item8.id);
                    BinaryFieldIO.WriteString(writer, item8.code);
                    BinaryFieldIO.WriteNullableInt(writer, item8.rowLimit);
                    BinaryFieldIO.WriteString(writer, item8.name);
                    writer.Write(item8.ordinal);
                    BinaryFieldIO.WriteString(writer, item8.message);
                    BinaryFieldIO.WriteString(writer, item8.details);
                    writer.Write(item8.isHidden);
                }
            }
        }
        if (this.firstarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.firstarray.Length);
            foreach (TreeNode3 item8 in this.firstarray)
            {
                writer.Write(nodes.GetOrAssignId(item8));
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
        while (!nodes.HasNoPending())
        {
            TreeNode3 node = nodes.DequeuePending();
            writer.Write(nodes.GetOrAssignId(node.Parent));
            writer.Write(node.Children == null ? -1 : node.Children.Length);
            if (node.Children != null)
            {
                foreach (TreeNode3 child in node.Children)
                {
                    writer.Write(nodes.GetOrAssignId(child));
                }
            }
            writer.Write(node.Items == null ? -1 : node.Items.Length);
            if (node.Items != null)
            {
                foreach (ErrorDetail entry in node.Items)
                {
                    writer.Write(entry != null);
                    if (entry != null)
                    {
                        writer.Write(nodes.GetOrAssignId(entry.parent));
                        writer.Write(entry.id);
                        BinaryFieldIO.WriteString(writer, entry.code);
                        BinaryFieldIO.WriteNullableInt(writer, entry.rowLimit);
                        BinaryFieldIO.WriteString(writer, entry.name);
                        writer.Write(entry.ordinal);
                        BinaryFieldIO.WriteString(writer, entry.message);
                        BinaryFieldIO.WriteString(writer, entry.details);
                        writer.Write(entry.isHidden);
                    }
                }
            }
            writer.Write(node.Id);
            BinaryFieldIO.WriteString(writer, node.Name);
            BinaryFieldIO.WriteNullableInt(writer, node.Order);
            BinaryFieldIO.WriteString(writer, node.Title);
            writer.Write(node.IsActive);
        }
    }

    /// <summary>
    /// Reads a TableDefinition5 written by Serialize.
    /// </summary>
    public static TableDefinition5 Deserialize(BinaryReader reader)
    {
        ItemCache<TreeNode3> cache = new ItemCache<TreeNode3>();
        TableDefinition5 result = new TableDefinition5();
        int count49 = reader.ReadInt32();
        result.secondarray = count49 < 0 ? null : new ErrorDetail[count49];
        for (int i49 = 0; i49 < count49; i49++)
        {
            if (reader.ReadBoolean())
            {
                ErrorDetail item = new ErrorDetail();
                item.parent = cache.GetOrCreate(reader.ReadInt32());
                item.id = reader.ReadInt32();
                item.code = BinaryFieldIO.ReadString(reader);
                item.rowLimit = BinaryFieldIO.ReadNullableInt(reader);
                item.name = BinaryFieldIO.ReadString(reader);
                item.ordinal = reader.ReadInt32();
                item.message = BinaryFieldIO.ReadString(reader);
                item.details = BinaryFieldIO.ReadString(reader);
                item.isHidden = reader.ReadBoolean();
                result.secondarray[i49] = item;
            }
            else
            {
                result.secondarray[i49] = null;
            }
        }
        int count50 = reader.ReadInt32();
        result.firstarray = count50 < 0 ? null : new TreeNode3[count50];
        for (int i50 = 0; i50 < count50; i50++)
        {
            result.firstarray[i50] = cache.GetOrCreate(reader.ReadInt32());
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            TreeNode3 node = cache.GetOrCreate(id);
            node.Parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            node.Children = childCount < 0 ? null : new TreeNode3[childCount];
            for (int c = 0; c < childCount; c++)
            {
                node.Children[c] = cache.GetOrCreate(reader.ReadInt32());
            }
            int entryCount = reader.ReadInt32();
            node.Items = entryCount < 0 ? null : new ErrorDetail[entryCount];
            for (int e = 0; e < entryCount; e++)
            {
                if (reader.ReadBoolean())
                {
                    ErrorDetail item = new ErrorDetail();
                    item.parent = cache.GetOrCreate(reader.ReadInt32());
                    item.id = reader.ReadInt32();
                    item.code = BinaryFieldIO.ReadString(reader);
                    item.rowLimit = BinaryFieldIO.ReadNullableInt(reader);
                    item.name = BinaryFieldIO.ReadString(reader);
                    item.ordinal = reader.ReadInt32();
                    item.message = BinaryFieldIO.ReadString(reader);
                    item.details = BinaryFieldIO.ReadString(reader);
                    item.isHidden = reader.ReadBoolean();
                    node.Items[e] = item;
                }
                else
                {
                    node.Items[e] = null;
                }
            }
            node.Id = reader.ReadInt32();
            node.Name = BinaryFieldIO.ReadString(reader);
            node.Order = BinaryFieldIO.ReadNullableInt(reader);
            node.Title = BinaryFieldIO.ReadString(reader);
            node.IsActive = reader.ReadBoolean();
        }
        return result;
    }
}
