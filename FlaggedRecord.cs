using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class FlaggedRecord : BinaryPayload2
{
    internal bool menableallocatable;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FlaggedRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public FlaggedRecord(int revision, byte[] payload, bool menableallocatable) : base(revision, payload)
    {
        this.menableallocatable = menableallocatable;
    }

    /// <summary>
    /// Returns the user id.
    /// </summary>
    public int GetUserId()
    {
        return this.revision;
    }

    /// <summary>
    /// Returns the token.
    /// </summary>
    public byte[] GetToken()
    {
        return this.payload;
    }

    /// <summary>
    /// Returns the flag code.
    /// </summary>
    public int GetFlagCode()
    {
        return FlaggedBlobEntry.FlagToInt(this.menableallocatable);
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.menableallocatable);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a FlaggedRecord written by Serialize.
    /// </summary>
    public static FlaggedRecord Deserialize(BinaryReader reader)
    {
        FlaggedRecord result = new FlaggedRecord();
        result.menableallocatable = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
