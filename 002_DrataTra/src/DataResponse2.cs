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
        int count3 = reader.ReadInt32();
        result.nodes = count3 < 0 ? null : new TreeNode2[count3];
        for (int i3 = 0; i3 < count3; i3++)
        {
            // result.nodes[i3] cannot be read: no reader for TreeNode2
        }
        int count4 = reader.ReadInt32();
        result.records = count4 < 0 ? null : new TreeItem[count4];
        for (int i4 = 0; i4 < count4; i4++)
        {
            // result.records[i4] cannot be read: no reader for TreeItem
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
