using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ItemResult3 : ItemBase
{
    internal RangeRecord[] items;
    internal TreeNode4[] totals;
    internal ResultCode resultCode;
    internal OptionRecord[] dtkValue;
    internal TreeNode4[] dtlValue;
    internal TreeNode4[] nodes;
    internal RangeRecord[] ranges;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemResult3()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ItemResult3(ResultCode mode, string description) : base(mode, description)
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ItemResult3(ResultCode mode, string description, RangeRecord[] items, TreeNode4[] totals) : base(mode, description)
    {
        this.items = items;
        this.totals = totals;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public RangeRecord[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the totals.
    /// </summary>
    public TreeNode4[] GetTotals()
    {
        return this.totals;
    }

    /// <summary>
    /// Returns the result code.
    /// </summary>
    public ResultCode GetResultCode()
    {
        return this.resultCode;
    }

    /// <summary>
    /// Returns the dtk value.
    /// </summary>
    public OptionRecord[] dtk()
    {
        return this.dtkValue;
    }

    /// <summary>
    /// Returns the dtl value.
    /// </summary>
    public TreeNode4[] dtl()
    {
        return this.dtlValue;
    }

    /// <summary>
    /// Returns the nodes.
    /// </summary>
    public TreeNode4[] GetNodes()
    {
        return this.nodes;
    }

    /// <summary>
    /// Returns the ranges.
    /// </summary>
    public RangeRecord[] GetRanges()
    {
        return this.ranges;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.items; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (RangeRecord item8 in this.items)
            {
                // item8 cannot be written: no writer for RangeRecord
            }
        }
        if (this.totals == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.totals.Length);
            foreach (TreeNode4 item8 in this.totals)
            {
                // item8 cannot be written: no writer for TreeNode4
            }
        }
        writer.Write((int)this.resultCode);
        if (this.dtkValue == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.dtkValue.Length);
            foreach (OptionRecord item8 in this.dtkValue)
            {
                // item8 cannot be written: no writer for OptionRecord
            }
        }
        if (this.dtlValue == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.dtlValue.Length);
            foreach (TreeNode4 item8 in this.dtlValue)
            {
                // item8 cannot be written: no writer for TreeNode4
            }
        }
        if (this.nodes == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.nodes.Length);
            foreach (TreeNode4 item8 in this.nodes)
            {
                // item8 cannot be written: no writer for TreeNode4
            }
        }
        if (this.ranges == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.ranges.Length);
            foreach (RangeRecord item8 in this.ranges)
            {
                // item8 cannot be written: no writer for RangeRecord
            }
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ItemResult3 written by WriteTo.
    /// </summary>
    public static ItemResult3 ReadFrom(BinaryReader reader)
    {
        ItemResult3 result = new ItemResult3();
        int count11 = reader.ReadInt32();
        result.items = count11 < 0 ? null : new RangeRecord[count11];
        for (int i11 = 0; i11 < count11; i11++)
        {
            // result.items[i11] cannot be read: no reader for RangeRecord
        }
        int count12 = reader.ReadInt32();
        result.totals = count12 < 0 ? null : new TreeNode4[count12];
        for (int i12 = 0; i12 < count12; i12++)
        {
            // result.totals[i12] cannot be read: no reader for TreeNode4
        }
        result.resultCode = (ResultCode)reader.ReadInt32();
        int count13 = reader.ReadInt32();
        result.dtkValue = count13 < 0 ? null : new OptionRecord[count13];
        for (int i13 = 0; i13 < count13; i13++)
        {
            // result.dtkValue[i13] cannot be read: no reader for OptionRecord
        }
        int count14 = reader.ReadInt32();
        result.dtlValue = count14 < 0 ? null : new TreeNode4[count14];
        for (int i14 = 0; i14 < count14; i14++)
        {
            // result.dtlValue[i14] cannot be read: no reader for TreeNode4
        }
        int count15 = reader.ReadInt32();
        result.nodes = count15 < 0 ? null : new TreeNode4[count15];
        for (int i15 = 0; i15 < count15; i15++)
        {
            // result.nodes[i15] cannot be read: no reader for TreeNode4
        }
        int count16 = reader.ReadInt32();
        result.ranges = count16 < 0 ? null : new RangeRecord[count16];
        for (int i16 = 0; i16 < count16; i16++)
        {
            // result.ranges[i16] cannot be read: no reader for RangeRecord
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
