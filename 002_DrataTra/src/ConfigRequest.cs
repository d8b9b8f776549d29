using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest : BinaryPayload2
{
    internal int identifier;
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
    public ConfigRequest(int revision, byte[] payload, int identifier) : base(revision, payload)
    {
        this.identifier = identifier;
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
        writer.Write(this.identifier);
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
        result.identifier = reader.ReadInt32();
        result.id = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
