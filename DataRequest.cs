using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class DataRequest : BinaryPayload2
{
    internal int userId;
    internal byte[] token;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DataRequest()
    {
    }

    /// <summary>
    /// Returns the user id.
    /// </summary>
    public int GetUserId()
    {
        return this.userId;
    }

    /// <summary>
    /// Returns the token.
    /// </summary>
    public byte[] GetToken()
    {
        return this.token;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.userId);
        BinaryFieldIO.WriteBytes(writer, this.token);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a DataRequest written by WriteTo.
    /// </summary>
    public static DataRequest ReadFrom(BinaryReader reader)
    {
        DataRequest result = new DataRequest();
        result.userId = reader.ReadInt32();
        result.token = BinaryFieldIO.ReadBytes(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
