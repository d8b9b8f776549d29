/*
 * Adds a count to BinaryPayload2 and writes it, the inherited revision and the payload to a binary
 * stream, reading them back in the same order. The payload is stored as an Int32 length followed
 * by its bytes, with -1 marking null.
 */
using System;
using System.IO;

internal sealed class CounterRecord : BinaryPayload2
{
    internal int Count;

    public CounterRecord()
    {
    }

    public CounterRecord(int id, byte[] data, int count)
    : base(id, data)
    {
        this.Count = count;
    }

    public int GetCount()
    {
        return this.Count;
    }

    /// <summary>
    /// The order is count, revision, Int32 length, then the raw bytes; a null payload ends the
    /// record with the -1 length and no bytes.
    /// </summary>
    public void Serialize(BinaryWriter w)
    {
        w.Write(this.Count);
        w.Write(this.revision);
        if (this.payload == null)
        {
            w.Write(-1);
            return;
        }
        w.Write(this.payload.Length);
        w.Write(this.payload, 0, this.payload.Length);
    }

    public static CounterRecord Deserialize(BinaryReader r)
    {
        CounterRecord record = new CounterRecord();
        record.Read(r);
        return record;
    }

    private void Read(BinaryReader r)
    {
        this.Count = r.ReadInt32();
        this.revision = r.ReadInt32();
        int length = r.ReadInt32();
        // A negative length signals null; zero stays distinct and produces an empty array.
        if (length < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = ReadPayload(r, length);
    }

    /// <summary>
    /// Copies the payload in pieces of up to 4096 bytes. If the stream runs out, ReadBytes returns
    /// an empty array and the loop ends, so the result can be shorter than length.
    /// </summary>
    private static byte[] ReadPayload(BinaryReader r, int length)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            int remaining = length;
            while (remaining > 0)
            {
                byte[] chunk = r.ReadBytes(Math.Min(remaining, 4096));
                if (chunk.Length == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, chunk.Length);
                remaining -= chunk.Length;
            }
            return buffer.ToArray();
        }
    }
}
