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
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Threshold);
                    BinaryFieldIO.WriteString(writer, item8.Label);
                    BinaryFieldIO.WriteString(writer, item8.Description);
                    BinaryFieldIO.WriteString(writer, item8.Note);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Rank);
                }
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
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.id);
                    BinaryFieldIO.WriteNullableInt(writer, item8.sortOrder);
                    BinaryFieldIO.WriteString(writer, item8.title);
                    BinaryFieldIO.WriteString(writer, item8.description);
                    BinaryFieldIO.WriteString(writer, item8.path);
                }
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
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Threshold);
                    BinaryFieldIO.WriteString(writer, item8.Label);
                    BinaryFieldIO.WriteString(writer, item8.Description);
                }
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
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.id);
                    BinaryFieldIO.WriteNullableInt(writer, item8.sortOrder);
                    BinaryFieldIO.WriteString(writer, item8.title);
                    BinaryFieldIO.WriteString(writer, item8.description);
                    BinaryFieldIO.WriteString(writer, item8.path);
                }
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
        int count23 = reader.ReadInt32();
        result.items = count23 < 0 ? null : new RangeRecord[count23];
        for (int i23 = 0; i23 < count23; i23++)
        {
            if (reader.ReadBoolean())
            {
                RangeRecord value = new RangeRecord();
                value.Id = reader.ReadInt32();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Threshold = BinaryFieldIO.ReadNullableInt(reader);
                value.Label = BinaryFieldIO.ReadString(reader);
                value.Description = BinaryFieldIO.ReadString(reader);
                value.Note = BinaryFieldIO.ReadString(reader);
                value.Rank = BinaryFieldIO.ReadNullableInt(reader);
                result.items[i23] = value;
            }
        }
        int count24 = reader.ReadInt32();
        result.totals = count24 < 0 ? null : new TreeNode4[count24];
        for (int i24 = 0; i24 < count24; i24++)
        {
            if (reader.ReadBoolean())
            {
                TreeNode4 value = new TreeNode4();
                value.id = reader.ReadInt32();
                value.sortOrder = BinaryFieldIO.ReadNullableInt(reader);
                value.title = BinaryFieldIO.ReadString(reader);
                value.description = BinaryFieldIO.ReadString(reader);
                value.path = BinaryFieldIO.ReadString(reader);
                result.totals[i24] = value;
            }
        }
        result.resultCode = (ResultCode)reader.ReadInt32();
        int count25 = reader.ReadInt32();
        result.dtkValue = count25 < 0 ? null : new OptionRecord[count25];
        for (int i25 = 0; i25 < count25; i25++)
        {
            if (reader.ReadBoolean())
            {
                OptionRecord value = new OptionRecord();
                value.Id = reader.ReadInt32();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Threshold = BinaryFieldIO.ReadNullableInt(reader);
                value.Label = BinaryFieldIO.ReadString(reader);
                value.Description = BinaryFieldIO.ReadString(reader);
                result.dtkValue[i25] = value;
            }
        }
        int count26 = reader.ReadInt32();
        result.dtlValue = count26 < 0 ? null : new TreeNode4[count26];
        for (int i26 = 0; i26 < count26; i26++)
        {
            if (reader.ReadBoolean())
            {
                TreeNode4 value = new TreeNode4();
                value.id = reader.ReadInt32();
                value.sortOrder = BinaryFieldIO.ReadNullableInt(reader);
                value.title = BinaryFieldIO.ReadString(reader);
                value.description = BinaryFieldIO.ReadString(reader);
                value.path = BinaryFieldIO.ReadString(reader);
                result.dtlValue[i26] = value;
            }
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
