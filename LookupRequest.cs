using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class LookupRequest : BinaryPayload2
{
    internal int id;
    internal bool isAdHoc;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LookupRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public LookupRequest(int revision, byte[] payload, int id, bool isAdHoc) : base(revision, payload)
    {
        this.id = id;
        this.isAdHoc = isAdHoc;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public int GetRecordId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the is locked.
    /// </summary>
    public bool GetIsLocked()
    {
        return this.isAdHoc;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.isAdHoc);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a LookupRequest written by WriteTo.
    /// </summary>
    public static LookupRequest ReadFrom(BinaryReader reader)
    {
        LookupRequest result = new LookupRequest();
        result.id = reader.ReadInt32();
        result.isAdHoc = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
