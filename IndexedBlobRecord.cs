using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class IndexedBlobRecord : BinaryPayload2
{
    internal int sequence;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public IndexedBlobRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public IndexedBlobRecord(int revision, byte[] payload, int sequence) : base(revision, payload)
    {
        this.sequence = sequence;
    }

    /// <summary>
    /// Returns the sequence.
    /// </summary>
    public int GetSequence()
    {
        return this.sequence;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.sequence);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a IndexedBlobRecord written by WriteTo.
    /// </summary>
    public static IndexedBlobRecord ReadFrom(BinaryReader reader)
    {
        IndexedBlobRecord result = new IndexedBlobRecord();
        result.sequence = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
