/*
 * Stores a value's mode and optional description in the same binary layout as KeyedTextEntry: mode
 * as Int32, a byte flag, then the string if present. A stream written by one class can be read by
 * the other.
 */
using System.IO;

internal sealed class KeyedTextValue : ItemBase
{
    public KeyedTextValue() { }

    public KeyedTextValue(ResultCode mode, string description)
        : base(mode, description)
    {
    }

    public void Serialize(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        if (Description == null)
        {
            // Zero tells ReadFrom to stop after the flag and leave Description null.
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static KeyedTextValue Deserialize(BinaryReader reader)
    {
        var result = new KeyedTextValue();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        // The mode is read before the flag because Serialize writes it first; swapping these would
        // misread every field after it.
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }

        Description = reader.ReadString();
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return null; }
    }
}
