/*
 * A result item that holds one optional ErrorInfo2 reference. WriteTo writes, in order, a presence
 * byte followed by the reference's map_id, then the mode as an int, then a presence byte followed
 * by the description. The static Read builds an empty record and ReadFrom reads the same fields
 * back in the same order, so the two methods must change together.
 */
using System.IO;

internal sealed class ReferenceRecord3 : ItemBase
{
    internal ErrorInfo2 reference;

    public ReferenceRecord3()
    {
    }

    public ReferenceRecord3(ResultCode mode, string description, ErrorInfo2 reference) : base(mode, description)
    {
        this.reference = reference;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return reference; }
    }

    public ErrorInfo2 GetReference()
    {
        return reference;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // A zero byte alone stands for a null reference; otherwise a 1 byte is followed by only
        // the map_id, with no other ErrorInfo2 fields.
        if (reference == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(reference.map_id);
        }

        // The mode is stored as its int value and cast back to ResultCode on read.
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            // BinaryWriter length-prefixes strings, which lets ReadString know where the
            // description ends.
            writer.Write(Description);
        }
    }

    public static ReferenceRecord3 Read(BinaryReader reader)
    {
        ReferenceRecord3 record = new ReferenceRecord3();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            reference = null;
        }
        else
        {
            // Rebuilds the reference with only map_id filled in, since that is the one field
            // written.
            reference = new ErrorInfo2();
            reference.map_id = reader.ReadInt32();
        }

        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }
}
