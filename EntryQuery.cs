using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class EntryQuery : BinaryPayload2
{
    internal int key;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EntryQuery()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public EntryQuery(int revision, byte[] payload, int key) : base(revision, payload)
    {
        this.key = key;
    }

    /// <summary>
    /// Returns the key.
    /// </summary>
    public int GetKey()
    {
        return this.key;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.key);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a EntryQuery written by WriteTo.
    /// </summary>
    public static EntryQuery ReadFrom(BinaryReader reader)
    {
        EntryQuery result = new EntryQuery();
        result.key = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
