using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest : BinaryPayload2
{
    internal int id;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ConfigRequest(int revision, byte[] payload, int id) : base(revision, payload)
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
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ConfigRequest written by Serialize.
    /// </summary>
    public static ConfigRequest Deserialize(BinaryReader reader)
    {
        ConfigRequest result = new ConfigRequest();
        result.id = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
