using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class DestroyRequest : BinaryPayload2
{
    internal int thresholdId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DestroyRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public DestroyRequest(int revision, byte[] payload, int thresholdId) : base(revision, payload)
    {
        this.thresholdId = thresholdId;
    }

    /// <summary>
    /// Returns the threshold id.
    /// </summary>
    public int GetThresholdId()
    {
        return this.thresholdId;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.thresholdId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a DestroyRequest written by Serialize.
    /// </summary>
    public static DestroyRequest Deserialize(BinaryReader reader)
    {
        DestroyRequest result = new DestroyRequest();
        result.thresholdId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
