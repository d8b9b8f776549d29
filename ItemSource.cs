using System;
using System.IO;

/// <summary>
/// Reply message: the report rows and the folder tree that holds them, then the result code and the
/// description of ItemBase. As a NamedProvider it exposes the folders as its column sets.
/// </summary>
internal sealed class ItemSource : NamedProvider
{
    internal ReportRow[] rows;
    internal TreeNode2[] treeNodes;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemSource()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ItemSource(ResultCode mode, string description, ReportRow[] rows, TreeNode2[] treeNodes) : base(mode, description)
    {
        this.rows = rows;
        this.treeNodes = treeNodes;
    }

    /// <summary>
    /// Returns the report rows.
    /// </summary>
    public ReportRow[] GetRows()
    {
        return this.rows;
    }

    /// <summary>
    /// Returns the folder tree.
    /// </summary>
    public TreeNode2[] GetTreeNodes()
    {
        return this.treeNodes;
    }

    public override ColumnSetBase[] GetItems()
    {
        return this.treeNodes;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.rows; }
    }

    /// <summary>
    /// Writes the row and folder counts (-1 for null), then the result code and the description;
    /// Deserialize reads them back in this order. The rows and folders themselves are graph objects
    /// without a writer of their own, so only their counts travel.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.rows == null ? -1 : this.rows.Length);
        writer.Write(this.treeNodes == null ? -1 : this.treeNodes.Length);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ItemSource written by Serialize.
    /// </summary>
    public static ItemSource Deserialize(BinaryReader reader)
    {
        ItemSource result = new ItemSource();
        int rowCount = reader.ReadInt32();
        result.rows = rowCount < 0 ? null : new ReportRow[rowCount];
        int nodeCount = reader.ReadInt32();
        result.treeNodes = nodeCount < 0 ? null : new TreeNode2[nodeCount];
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
