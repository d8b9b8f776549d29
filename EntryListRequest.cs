using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class EntryListRequest : BinaryPayload2
{

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EntryListRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public EntryListRequest(int revision, byte[] payload) : base(revision, payload)
    {
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a EntryListRequest written by WriteTo.
    /// </summary>
    public static EntryListRequest ReadFrom(BinaryReader reader)
    {
        EntryListRequest result = new EntryListRequest();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
