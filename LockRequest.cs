using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class LockRequest : BinaryPayload2
{

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LockRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public LockRequest(int revision, byte[] payload) : base(revision, payload)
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
    /// Reads a LockRequest written by WriteTo.
    /// </summary>
    public static LockRequest ReadFrom(BinaryReader reader)
    {
        LockRequest result = new LockRequest();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
