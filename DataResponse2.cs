using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class DataResponse2 : ItemBase
{
    internal TreeNode2[] nodes;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DataResponse2()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public DataResponse2(ResultCode mode, string description, TreeNode2[] nodes) : base(mode, description)
    {
        this.nodes = nodes;
    }

    /// <summary>
    /// Returns the nodes.
    /// </summary>
    public TreeNode2[] GetNodes()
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
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (TreeNode2 item8 in this.nodes)
            {
                WriteNode(writer, item8);
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a DataResponse2 written by WriteTo.
    /// </summary>
    public static DataResponse2 ReadFrom(BinaryReader reader)
    {
        DataResponse2 result = new DataResponse2();
        int count7 = reader.ReadInt32();
        result.nodes = count7 < 0 ? null : new TreeNode2[count7];
        for (int i7 = 0; i7 < count7; i7++)
        {
            result.nodes[i7] = ReadNode(reader, null);
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }

    /// <summary>
    /// Writes a presence byte and the node's fields, its attachments and its children (each the same
    /// way); ReadNode reads them back in this order.
    /// </summary>
    private static void WriteNode(BinaryWriter writer, TreeNode2 node)
    {
        writer.Write(node != null);
        if (node == null)
        {
            return;
        }
        writer.Write(node.Id);
        BinaryFieldIO.WriteString(writer, node.Name);
        BinaryFieldIO.WriteNullableInt(writer, node.OrderIndex);
        BinaryFieldIO.WriteString(writer, node.Category);
        BinaryFieldIO.WriteString(writer, node.Path);
        writer.Write(node.IsExpanded);
        if (node.Attachments == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(node.Attachments.Length);
            foreach (ReportRow row in node.Attachments)
            {
                writer.Write(row != null);
                if (row != null)
                {
                    writer.Write(row.Id);
                    BinaryFieldIO.WriteString(writer, row.Title);
                    BinaryFieldIO.WriteNullableInt(writer, row.ParentId);
                    BinaryFieldIO.WriteString(writer, row.Summary);
                    BinaryFieldIO.WriteNullableInt(writer, row.Sequence);
                    BinaryFieldIO.WriteString(writer, row.Caption);
                    BinaryFieldIO.WriteString(writer, row.Path);
                    BinaryFieldIO.WriteString(writer, row.Notes);
                    writer.Write(row.IsHidden);
                }
            }
        }
        if (node.Children == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(node.Children.Length);
            foreach (TreeNode2 child in node.Children)
            {
                WriteNode(writer, child);
            }
        }
    }

    /// <summary>
    /// Reads a node written by WriteNode; the node's attachments come back owned by it and its
    /// children with it as their parent.
    /// </summary>
    private static TreeNode2 ReadNode(BinaryReader reader, TreeNode2 parent)
    {
        if (!reader.ReadBoolean())
        {
            return null;
        }
        TreeNode2 node = new TreeNode2();
        node.Parent = parent;
        node.Id = reader.ReadInt32();
        node.Name = BinaryFieldIO.ReadString(reader);
        node.OrderIndex = BinaryFieldIO.ReadNullableInt(reader);
        node.Category = BinaryFieldIO.ReadString(reader);
        node.Path = BinaryFieldIO.ReadString(reader);
        node.IsExpanded = reader.ReadBoolean();
        int rowCount = reader.ReadInt32();
        node.Attachments = rowCount < 0 ? null : new ReportRow[rowCount];
        for (int i = 0; i < rowCount; i++)
        {
            if (reader.ReadBoolean())
            {
                ReportRow row = new ReportRow();
                row.Owner = node;
                row.Id = reader.ReadInt32();
                row.Title = BinaryFieldIO.ReadString(reader);
                row.ParentId = BinaryFieldIO.ReadNullableInt(reader);
                row.Summary = BinaryFieldIO.ReadString(reader);
                row.Sequence = BinaryFieldIO.ReadNullableInt(reader);
                row.Caption = BinaryFieldIO.ReadString(reader);
                row.Path = BinaryFieldIO.ReadString(reader);
                row.Notes = BinaryFieldIO.ReadString(reader);
                row.IsHidden = reader.ReadBoolean();
                node.Attachments[i] = row;
            }
        }
        int childCount = reader.ReadInt32();
        node.Children = childCount < 0 ? null : new TreeNode2[childCount];
        for (int i = 0; i < childCount; i++)
        {
            node.Children[i] = ReadNode(reader, node);
        }
        return node;
    }
}
