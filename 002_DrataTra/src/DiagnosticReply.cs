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
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (TreeNode3 item8 in this.nodes)
            {
                // item8 cannot be written: no writer for TreeNode3
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a DiagnosticReply written by Serialize.
    /// </summary>
    public static DiagnosticReply Deserialize(BinaryReader reader)
    {
        DiagnosticReply result = new DiagnosticReply();
        int count9 = reader.ReadInt32();
        result.nodes = count9 < 0 ? null : new TreeNode3[count9];
        for (int i9 = 0; i9 < count9; i9++)
        {
            // result.nodes[i9] cannot be read: no reader for TreeNode3
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
