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
        if (this.secondarray == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.secondarray.Length);
            foreach (ErrorDetail item8 in this.secondarray)
            {
                // item8 cannot be written: no writer for ErrorDetail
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
                // item8 cannot be written: no writer for TreeNode3
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a TableDefinition5 written by Serialize.
    /// </summary>
    public static TableDefinition5 Deserialize(BinaryReader reader)
    {
        TableDefinition5 result = new TableDefinition5();
        int count49 = reader.ReadInt32();
        result.secondarray = count49 < 0 ? null : new ErrorDetail[count49];
        for (int i49 = 0; i49 < count49; i49++)
        {
            // result.secondarray[i49] cannot be read: no reader for ErrorDetail
        }
        int count50 = reader.ReadInt32();
        result.firstarray = count50 < 0 ? null : new TreeNode3[count50];
        for (int i50 = 0; i50 < count50; i50++)
        {
            // result.firstarray[i50] cannot be read: no reader for TreeNode3
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
