/*
 * Encodes nullable strings, byte arrays and ints so that null survives a round trip: strings and
 * ints get a one-byte presence flag, and arrays get a length prefix where -1 means null. The
 * message classes call these in matching Write and Read pairs.
 */
using System.IO;

internal static class BinaryFieldIO
{
    public static void WriteString(BinaryWriter writer, string value)
    {
        if (value == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }

    public static string ReadString(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            return null;
        }
        return reader.ReadString();
    }

    public static void WriteBytes(BinaryWriter writer, byte[] value)
    {
        if (value == null)
        {
            // A length of -1 marks null, so an empty array, written with length 0, stays distinct
            // from null.
            writer.Write(-1);
        }
        else
        {
            writer.Write(value.Length);
            writer.Write(value, 0, value.Length);
        }
    }

    public static byte[] ReadBytes(BinaryReader reader)
    {
        int length = reader.ReadInt32();
        if (length < 0)
        {
            return null;
        }
        using (MemoryStream buffer = new MemoryStream())
        {
            int remaining = length;
            while (remaining > 0)
            {
                // Reads at most 81920 bytes per call; for a length of 200000 the chunks are 81920,
                // 81920 and 36160.
                byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
                buffer.Write(chunk, 0, chunk.Length);
                // An empty chunk means the stream ended early; the loop stops and returns the
                // shorter array read so far.
                if (chunk.Length == 0)
                {
                    break;
                }
                remaining -= chunk.Length;
            }
            return buffer.ToArray();
        }
    }

    public static void WriteNullableInt(BinaryWriter writer, int? value)
    {
        if (value.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(value.Value);
        }
        else
        {
            writer.Write((byte)0);
        }
    }

    public static int? ReadNullableInt(BinaryReader reader)
    {
        if (reader.ReadByte() != 0)
        {
            return reader.ReadInt32();
        }
        return null;
    }
}
