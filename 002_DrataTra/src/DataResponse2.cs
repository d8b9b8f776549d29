using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class DataResponse2 : ItemBase
{
    internal TreeNode2[] nodes;
    internal TreeItem[] records;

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

    /// <summary>
    /// Returns the records.
    /// </summary>
    public TreeItem[] GetRecords()
    {
        return this.records;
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
                // item8 cannot be written: no writer for TreeNode2
            }
        }
        if (this.records == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.records.Length);
            foreach (TreeItem item8 in this.records)
            {
                // item8 cannot be written: no writer for TreeItem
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
            // result.nodes[i7] cannot be read: no reader for TreeNode2
        }
        int count8 = reader.ReadInt32();
        result.records = count8 < 0 ? null : new TreeItem[count8];
        for (int i8 = 0; i8 < count8; i8++)
        {
            // result.records[i8] cannot be read: no reader for TreeItem
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
