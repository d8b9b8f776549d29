using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class DeleteRequest : BinaryPayload2
{
    internal int recordId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DeleteRequest()
    {
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public int GetRecordId()
    {
        return this.recordId;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.recordId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a DeleteRequest written by WriteTo.
    /// </summary>
    public static DeleteRequest ReadFrom(BinaryReader reader)
    {
        DeleteRequest result = new DeleteRequest();
        result.recordId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
