/*
 * Holds a result code, a description, an EmptyPageItem descriptor and an optional note, and writes
 * them to and reads them from a binary stream. The format is: a descriptor presence byte, a note
 * presence byte followed by the note, the code as an Int32, and a description presence byte
 * followed by the description. ReadContent must read the fields in exactly the order Write writes
 * them. Only whether the descriptor exists is stored, so reading back gives a new, empty
 * EmptyPageItem rather than the original contents.
 */
using System;
using System.IO;

internal sealed class DescriptorRecord : ItemBase
{
    internal EmptyPageItem Descriptor;
    internal string Note;

    public DescriptorRecord()
    {
    }

    public DescriptorRecord(ResultCode code, string description, EmptyPageItem descriptor) : base(code, description)
    {
        this.Descriptor = descriptor;
    }

    public DescriptorRecord(ResultCode code, string description, EmptyPageItem descriptor, string note) : base(code, description)
    {
        this.Descriptor = descriptor;
        this.Note = note;
    }

    public string GetNote()
    {
        return this.Note;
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
            return this.Descriptor;
        }
    }

    public EmptyPageItem GetDescriptor()
    {
        return this.Descriptor;
    }

    /// <summary>
    /// Each nullable string is preceded by a presence byte, 0 for null and 1 otherwise, and the
    /// string is written only when the byte is 1.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        if (this.Descriptor == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
        }
        if (this.Note == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Note);
        }
        // The result code is stored as its Int32 value, and ReadContent casts it back to
        // ResultCode.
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

    public static DescriptorRecord Read(BinaryReader reader)
    {
        DescriptorRecord record = new DescriptorRecord();
        record.ReadContent(reader);
        return record;
    }

    private void ReadContent(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Descriptor = null;
        }
        else
        {
            // A fresh instance is created here because Write stores no descriptor data.
            this.Descriptor = new EmptyPageItem();
        }
        if (reader.ReadByte() == 0)
        {
            this.Note = null;
        }
        else
        {
            this.Note = reader.ReadString();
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
