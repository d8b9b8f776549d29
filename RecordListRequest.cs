using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class RecordListRequest : BinaryPayload2
{

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public RecordListRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public RecordListRequest(int revision, byte[] payload) : base(revision, payload)
    {
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a RecordListRequest written by Serialize.
    /// </summary>
    public static RecordListRequest Deserialize(BinaryReader reader)
    {
        RecordListRequest result = new RecordListRequest();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
