/*
 * A single-valued item with no content that persists only its base's code and description; Save
 * writes the code as a 32-bit integer, then a presence byte and the text, and Load reads them back
 * in that order into a fresh instance.
 */
using System.IO;

internal sealed class ScalarEntry : ItemBase
{
    public ScalarEntry()
    {
    }

    public ScalarEntry(ResultCode code, string description) : base(code, description)
    {
    }

    public override object Content
    {
        get { return null; }
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static ScalarEntry Load(BinaryReader reader)
    {
        ScalarEntry entry = new ScalarEntry();
        entry.ReadFields(reader);
        return entry;
    }

    private void ReadFields(BinaryReader reader)
    {
        // The order here must mirror Save exactly, because the stream holds no field names.
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
