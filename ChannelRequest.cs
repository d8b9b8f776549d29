using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ChannelRequest : BinaryPayload2
{
    internal int formatId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ChannelRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ChannelRequest(int revision, byte[] payload, int formatId) : base(revision, payload)
    {
        this.formatId = formatId;
    }

    /// <summary>
    /// Returns the format id.
    /// </summary>
    public int GetFormatId()
    {
        return this.formatId;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.formatId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ChannelRequest written by Serialize.
    /// </summary>
    public static ChannelRequest Deserialize(BinaryReader reader)
    {
        ChannelRequest result = new ChannelRequest();
        result.formatId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
