/*
 * Adds a code, a flag byte, a count and an enabled state to BinaryPayload2, and stores them with
 * the inherited revision and payload in a binary stream. Serialize writes them as Int16, byte,
 * Int32 and boolean, then the revision and a length-prefixed payload. Read takes them back in
 * exactly this order, so the two methods must change together. A length of -1 marks a null
 * payload.
 */
using System;
using System.IO;

internal sealed class ScheduleRecord : BinaryPayload2
{
    internal byte Flags;
    internal bool IsEnabled;
    /// <summary>
    /// Code and Count start at -1 when the object is built without arguments, while Flags and
    /// IsEnabled start at zero and false.
    /// </summary>
    internal short Code = -1;
    internal int Count = -1;

    public ScheduleRecord()
    {
    }

    public ScheduleRecord(int id, byte[] data, short code, byte flags, int count, bool enabled)
    : base(id, data)
    {
        this.Code = code;
        this.Flags = flags;
        this.Count = count;
        this.IsEnabled = enabled;
    }

    public short GetCode()
    {
        return this.Code;
    }

    public byte GetFlags()
    {
        return this.Flags;
    }

    public int GetCount()
    {
        return this.Count;
    }

    public bool GetEnabled()
    {
        return this.IsEnabled;
    }

    public void Serialize(BinaryWriter w)
    {
        // Code is a short, so BinaryWriter's Int16 overload writes two bytes, matching the
        // ReadInt16 call in Read.
        w.Write(this.Code);
        w.Write(this.Flags);
        w.Write(this.Count);
        w.Write(this.IsEnabled);
        w.Write(this.revision);
        if (this.payload == null)
        {
            w.Write(-1);
            return;
        }
        w.Write(this.payload.Length);
        w.Write(this.payload, 0, this.payload.Length);
    }

    public static ScheduleRecord Deserialize(BinaryReader r)
    {
        ScheduleRecord record = new ScheduleRecord();
        record.Read(r);
        return record;
    }

    private void Read(BinaryReader r)
    {
        this.Code = r.ReadInt16();
        this.Flags = r.ReadByte();
        this.Count = r.ReadInt32();
        this.IsEnabled = r.ReadBoolean();
        this.revision = r.ReadInt32();
        int length = r.ReadInt32();
        // Any negative length is read as null; zero gives an empty array.
        if (length < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = ReadPayload(r, length);
    }

    /// <summary>
    /// Chunked copy: a 5000-byte payload is read as 4096 bytes, then 904. If the stream ends early
    /// the loop stops and fewer bytes are returned.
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
