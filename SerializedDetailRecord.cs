/*
 * Holds a result code, a description and a SpacerItem detail, and writes them to and reads them
 * from a binary stream. The format is: a detail presence byte, the code as an Int32, and a
 * description presence byte followed by the description. ReadContent must read the fields in
 * exactly the order Write writes them. Only whether the detail exists is stored, so reading back
 * gives a new, empty SpacerItem.
 */
using System;
using System.IO;

internal sealed class SerializedDetailRecord : ItemBase
{
    internal SpacerItem Detail;

    public SerializedDetailRecord()
    {
    }

    public SerializedDetailRecord(ResultCode code, string description, SpacerItem detail) : base(code, description)
    {
        this.Detail = detail;
    }

    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }

    public override object Content
    {
        get
        {
            return this.Detail;
        }
    }

    public SpacerItem GetDetail()
    {
        return this.Detail;
    }

    public void Write(BinaryWriter writer)
    {
        // Only a presence byte is written for the detail: 0 when it is null and 1 otherwise. None
        // of its contents are written.
        if (this.Detail == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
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

    public static SerializedDetailRecord Read(BinaryReader reader)
    {
        SerializedDetailRecord record = new SerializedDetailRecord();
        record.ReadContent(reader);
        return record;
    }

    private void ReadContent(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Detail = null;
        }
        else
        {
            // A fresh instance is created here because Write stores no detail data.
            this.Detail = new SpacerItem();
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
