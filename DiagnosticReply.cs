using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class DiagnosticReply : ItemBase
{
    internal TreeNode3[] nodes;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DiagnosticReply()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public DiagnosticReply(ResultCode mode, string description, TreeNode3[] nodes) : base(mode, description)
    {
        this.nodes = nodes;
    }

    /// <summary>
    /// Returns the nodes.
    /// </summary>
    public TreeNode3[] GetNodes()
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
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        ObjectRegistry<TreeNode3> nodes = new ObjectRegistry<TreeNode3>();
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (TreeNode3 item8 in this.nodes)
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
    /// Reads a DiagnosticReply written by Serialize.
    /// </summary>
    public static DiagnosticReply Deserialize(BinaryReader reader)
    {
        ItemCache<TreeNode3> cache = new ItemCache<TreeNode3>();
        DiagnosticReply result = new DiagnosticReply();
        int count9 = reader.ReadInt32();
        result.nodes = count9 < 0 ? null : new TreeNode3[count9];
        for (int i9 = 0; i9 < count9; i9++)
        {
            result.nodes[i9] = cache.GetOrCreate(reader.ReadInt32());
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
