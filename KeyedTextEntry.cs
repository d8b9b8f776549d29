/*
 * Writes and reads an entry's mode and optional description as a fixed binary layout: a 32-bit
 * mode, a presence byte, then the string when present. Deserialize builds an empty instance and
 * fills it field by field, so reads must follow the same order as Serialize.
 */
using System.IO;

internal sealed class KeyedTextEntry : ItemBase
{
    public KeyedTextEntry() { }

    public KeyedTextEntry(ResultCode mode, string description)
        : base(mode, description)
    {
    }

    public override object Content
    {
        get { return null; }
    }

    public void Serialize(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        // BinaryWriter.Write(string) rejects null, so a flag byte records whether a string
        // follows.
        if (Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public static KeyedTextEntry Deserialize(BinaryReader reader)
    {
        var result = new KeyedTextEntry();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        Mode2 = (ResultCode)reader.ReadInt32();
        // Only zero means absent; any other byte value makes the reader expect a length-prefixed
        // string next.
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }

        Description = reader.ReadString();
    }
}
