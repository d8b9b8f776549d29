/*
 * Result record holding a mode, an optional description and an optional linked IdValue, with a
 * binary form written by SaveTo and read by Read. The stream holds a presence byte, then the
 * 32-bit linked value if present, then the mode as a 32-bit int, then a presence byte, then the
 * description string if present. ReadFrom must read the fields in exactly this order.
 */
using System;
using System.IO;

internal sealed class RecordLink : ItemBase
{
    internal IdValue LinkedItem;

    public RecordLink()
    {
    }

    public RecordLink(ResultCode mode, string description, IdValue linkedItem) : base(mode, description)
    {
        this.LinkedItem = linkedItem;
    }

    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return this.LinkedItem;
    } }

    public IdValue GetLinkedItem()
    {
        return this.LinkedItem;
    }

    /// <summary>
    /// Example: linked value 5 with a null description writes 1, four bytes of 5, four bytes of the
    /// mode, then 0, ten bytes in all.
    /// </summary>
    public void SaveTo(BinaryWriter writer)
    {
        if (this.LinkedItem == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.LinkedItem.Value);
        }
        writer.Write((int) this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Description);
        }
    }

    public static RecordLink Read(BinaryReader reader)
    {
        RecordLink record = new RecordLink();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        // Any nonzero presence byte counts as present, not only 1.
        if (reader.ReadByte() == 0)
        {
            this.LinkedItem = null;
        }
        else
        {
            this.LinkedItem = new IdValue();
            this.LinkedItem.Value = reader.ReadInt32();
        }
        this.Mode2 = (ResultCode) reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
