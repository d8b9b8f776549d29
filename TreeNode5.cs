using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TreeNode5 : ItemBase
{
    internal CategoryNode2[] nodes;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TreeNode5()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TreeNode5(ResultCode mode, string description, CategoryNode2[] nodes) : base(mode, description)
    {
        this.nodes = nodes;
    }

    /// <summary>
    /// Returns the nodes.
    /// </summary>
    public CategoryNode2[] GetNodes()
    {
        return this.nodes;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.nodes; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        ObjectRegistry<CategoryNode2> nodes = new ObjectRegistry<CategoryNode2>();
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (CategoryNode2 item8 in this.nodes)
            {
                writer.Write(nodes.GetOrAssignId(item8));
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
        while (!nodes.HasNoPending())
        {
            CategoryNode2 node = nodes.DequeuePending();
            writer.Write(nodes.GetOrAssignId(node.Parent));
            writer.Write(node.Children == null ? -1 : node.Children.Length);
            if (node.Children != null)
            {
                foreach (CategoryNode2 child in node.Children)
                {
                    writer.Write(nodes.GetOrAssignId(child));
                }
            }
            writer.Write(node.Attributes == null ? -1 : node.Attributes.Length);
            if (node.Attributes != null)
            {
                foreach (LookupEntry entry in node.Attributes)
                {
                    writer.Write(entry != null);
                    if (entry != null)
                    {
                        writer.Write(nodes.GetOrAssignId(entry.Node));
                        writer.Write(entry.Id);
                        BinaryFieldIO.WriteString(writer, entry.Name);
                        BinaryFieldIO.WriteNullableInt(writer, entry.Limit);
                        BinaryFieldIO.WriteString(writer, entry.Path);
                        BinaryFieldIO.WriteString(writer, entry.Tag);
                        writer.Write(entry.Enabled);
                    }
                }
            }
            writer.Write(node.Id);
            BinaryFieldIO.WriteString(writer, node.Name);
            BinaryFieldIO.WriteNullableInt(writer, node.Order);
            BinaryFieldIO.WriteString(writer, node.Description);
            writer.Write(node.IsEnabled);
        }
    }

    /// <summary>
    /// Reads a TreeNode5 written by Save.
    /// </summary>
    public static TreeNode5 Load(BinaryReader reader)
    {
        ItemCache<CategoryNode2> cache = new ItemCache<CategoryNode2>();
        TreeNode5 result = new TreeNode5();
        int count62 = reader.ReadInt32();
        result.nodes = count62 < 0 ? null : new CategoryNode2[count62];
        for (int i62 = 0; i62 < count62; i62++)
        {
            result.nodes[i62] = cache.GetOrCreate(reader.ReadInt32());
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        for (int id = 1; id <= cache.GetMaxKey(); id++)
        {
            CategoryNode2 node = cache.GetOrCreate(id);
            node.Parent = cache.GetOrCreate(reader.ReadInt32());
            int childCount = reader.ReadInt32();
            node.Children = childCount < 0 ? null : new CategoryNode2[childCount];
            for (int c = 0; c < childCount; c++)
            {
                node.Children[c] = cache.GetOrCreate(reader.ReadInt32());
            }
            int entryCount = reader.ReadInt32();
            node.Attributes = entryCount < 0 ? null : new LookupEntry[entryCount];
            for (int e = 0; e < entryCount; e++)
            {
                if (reader.ReadBoolean())
                {
                    LookupEntry item = new LookupEntry();
                    item.Node = cache.GetOrCreate(reader.ReadInt32());
                    item.Id = reader.ReadInt32();
                    item.Name = BinaryFieldIO.ReadString(reader);
                    item.Limit = BinaryFieldIO.ReadNullableInt(reader);
                    item.Path = BinaryFieldIO.ReadString(reader);
                    item.Tag = BinaryFieldIO.ReadString(reader);
                    item.Enabled = reader.ReadBoolean();
                    node.Attributes[e] = item;
                }
                else
                {
                    node.Attributes[e] = null;
                }
            }
            node.Id = reader.ReadInt32();
            node.Name = BinaryFieldIO.ReadString(reader);
            node.Order = BinaryFieldIO.ReadNullableInt(reader);
            node.Description = BinaryFieldIO.ReadString(reader);
            node.IsEnabled = reader.ReadBoolean();
        }
        return result;
    }
}
