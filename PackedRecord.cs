/*
 * A BinaryPayload2 extended with an optional label and optional start and end indexes, serialized
 * to and from a binary stream. WriteTo writes the label, startIndex, endIndex and revision, then
 * the payload length and bytes. ReadFields reads them back in that order, using flag bytes for the
 * optional values and -1 as the length of a null payload.
 */
using System;
using System.IO;

internal sealed class PackedRecord : BinaryPayload2
{
    internal String label;
    internal Nullable<Int32> startIndex;
    internal Nullable<Int32> endIndex;

    public PackedRecord()
    {
    }

    public PackedRecord(Int32 revision, Byte[] revisionHash, String label, Nullable<Int32> startIndex, Nullable<Int32> endIndex) : base(revision, revisionHash)
    {
        this.label = label;
        this.startIndex = startIndex;
        this.endIndex = endIndex;
    }

    public String GetLabel()
    {
        return label;
    }
    public Nullable<Int32> GetStartIndex()
    {
        return startIndex;
    }
    public Nullable<Int32> GetEndIndex()
    {
        return endIndex;
    }

    public void WriteTo(BinaryWriter writer)
    {
        if (label == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(label);
        }
        // Each nullable index is written as a 1 flag followed by the Int32, or as a lone 0. For
        // example, startIndex 3 with a null endIndex gives 1, 3, 0.
        if (startIndex != null)
        {
            writer.Write((Byte)1);
            writer.Write(startIndex.Value);
        }
        else
        {
            writer.Write((Byte)0);
        }
        if (endIndex != null)
        {
            writer.Write((Byte)1);
            writer.Write(endIndex.Value);
        }
        else
        {
            writer.Write((Byte)0);
        }
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static PackedRecord ReadFrom(BinaryReader reader)
    {
        PackedRecord record = new PackedRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
            label = null;
        else
            label = reader.ReadString();
        if (reader.ReadByte() != 0)
            startIndex = new Nullable<Int32>(reader.ReadInt32());
        else
            startIndex = null;
        if (reader.ReadByte() != 0)
            endIndex = new Nullable<Int32>(reader.ReadInt32());
        else
            endIndex = null;
        // A negative count read back leaves the payload null, and a count of zero produces an
        // empty array through ReadPayload.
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
    /// Copies up to count bytes in 81920-byte steps and stops at the first empty read at end of
    /// stream. A truncated stream therefore yields a shorter array, and ReadBytes raises no error
    /// for it.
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
