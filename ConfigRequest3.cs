using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest3 : BinaryPayload2
{
    internal int limit;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigRequest3()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ConfigRequest3(int revision, byte[] payload, int limit) : base(revision, payload)
    {
        this.limit = limit;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.limit);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ConfigRequest3 written by WriteTo.
    /// </summary>
    public static ConfigRequest3 ReadFrom(BinaryReader reader)
    {
        ConfigRequest3 result = new ConfigRequest3();
        result.limit = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
