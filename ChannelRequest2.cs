using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ChannelRequest2 : BinaryPayload2
{
    internal int id;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ChannelRequest2()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ChannelRequest2(int revision, byte[] payload, int id) : base(revision, payload)
    {
        this.id = id;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ChannelRequest2 written by WriteTo.
    /// </summary>
    public static ChannelRequest2 ReadFrom(BinaryReader reader)
    {
        ChannelRequest2 result = new ChannelRequest2();
        result.id = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
