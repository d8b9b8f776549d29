/*
 * Binary-serializable BinaryPayload2 that adds an Int32 number ahead of the inherited revision and
 * byte payload. WriteTo and ReadFields share the layout number, revision, length, bytes, where a
 * length of -1 marks a null payload.
 */
using System;
using System.IO;

internal sealed class CountedRecord : BinaryPayload2
{
    internal Int32 number;

    public CountedRecord()
    {
    }

    public CountedRecord(Int32 revision, Byte[] hash, Int32 number) : base(revision, hash)
    {
        this.number = number;
    }

    public Int32 GetNumber()
    {
        return number;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(number);
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }
        // The length goes first because Write(Byte[], Int32, Int32) writes raw bytes with no
        // prefix, and the reader needs the count.
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static CountedRecord ReadFrom(BinaryReader reader)
    {
        CountedRecord command = new CountedRecord();
        command.ReadFields(reader);
        return command;
    }

    private void ReadFields(BinaryReader reader)
    {
        number = reader.ReadInt32();
        revision = reader.ReadInt32();
        Int32 count = reader.ReadInt32();
        if (count < 0)
        {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, count);
    }

    /// <summary>
    /// Reads count bytes in pieces of at most 81920, so 200000 becomes 81920, 81920 and 36160. An
    /// empty chunk means the stream ended, so the result can be shorter than count. A count of 0
    /// gives an empty array.
    /// </summary>
    private static Byte[] ReadPayload(BinaryReader reader, Int32 count)
    {
        const Int32 chunkSize = 81920;
        using (MemoryStream buffer = new MemoryStream())
        {
            Int32 remaining = count;
            while (remaining > 0)
            {
                Byte[] chunk = reader.ReadBytes(Math.Min(remaining, chunkSize));
                if (chunk.Length == 0)
                    break;
                buffer.Write(chunk, 0, chunk.Length);
                remaining -= chunk.Length;
            }
            return buffer.ToArray();
        }
    }
}
