/*
 * A table-shaped item whose content is an array of RangeKey slots alongside the base's code and
 * description. Save writes the slots first, then the code and description, and Load reads them in
 * the same order into a fresh instance, so the two methods must change together.
 */
using System.IO;

internal sealed class TableCell : ItemBase
{
    /// <summary>
    /// May be null, and single entries may be null; both cases survive a Save and Load round trip.
    /// </summary>
    internal RangeKey[] Slots;

    public TableCell()
    {
    }

    public TableCell(ResultCode code, string description) : base(code, description)
    {
    }

    public TableCell(ResultCode code, string description, RangeKey[] slots) : base(code, description)
    {
        Slots = slots;
    }

    /// <summary>
    /// Uses ResultCode.Success and no description for a table built from slots alone.
    /// </summary>
    public TableCell(RangeKey[] slots) : base(ResultCode.Success, (string)null)
    {
        Slots = slots;
    }

    public RangeKey[] GetSlots()
    {
        return Slots;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    public override object Content
    {
        get { return Slots; }
    }

    public void Save(BinaryWriter writer)
    {
        // A length of -1 marks a null array; for two slots where the second is null, the stream
        // holds 2, flag 1, Minimum, Maximum, flag 0.
        if (Slots == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(Slots.Length);
            for (int i = 0; i < Slots.Length; i++)
            {
                if (Slots[i] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    writer.Write(Slots[i].Minimum);
                    writer.Write(Slots[i].Maximum);
                }
            }
        }
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static TableCell Load(BinaryReader reader)
    {
        TableCell cell = new TableCell();
        cell.ReadFields(reader);
        return cell;
    }

    private void ReadFields(BinaryReader reader)
    {
        int count = reader.ReadInt32();
        // Any negative count, not only -1, is read as a null array.
        if (count < 0)
        {
            Slots = null;
        }
        else
        {
            Slots = new RangeKey[count];
            for (int i = 0; i < count; i++)
            {
                if (reader.ReadByte() == 0)
                {
                    Slots[i] = null;
                }
                else
                {
                    Slots[i] = new RangeKey();
                    Slots[i].Minimum = reader.ReadInt32();
                    Slots[i].Maximum = reader.ReadInt32();
                }
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
