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
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (CategoryNode2 item8 in this.nodes)
            {
                // item8 cannot be written: no writer for CategoryNode2
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a TreeNode5 written by Save.
    /// </summary>
    public static TreeNode5 Load(BinaryReader reader)
    {
        TreeNode5 result = new TreeNode5();
        int count62 = reader.ReadInt32();
        result.nodes = count62 < 0 ? null : new CategoryNode2[count62];
        for (int i62 = 0; i62 < count62; i62++)
        {
            // result.nodes[i62] cannot be read: no reader for CategoryNode2
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
