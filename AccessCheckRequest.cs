using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class AccessCheckRequest : BinaryPayload2
{
    internal int recordId;
    internal bool lockRecord;
    internal bool includeSections;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AccessCheckRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public AccessCheckRequest(int revision, byte[] payload, int recordId, bool lockRecord, bool includeSections) : base(revision, payload)
    {
        this.recordId = recordId;
        this.lockRecord = lockRecord;
        this.includeSections = includeSections;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public int GetRecordId()
    {
        return this.recordId;
    }

    /// <summary>
    /// Returns the lock record.
    /// </summary>
    public bool GetLockRecord()
    {
        return this.lockRecord;
    }

    /// <summary>
    /// Returns the include sections.
    /// </summary>
    public bool GetIncludeSections()
    {
        return this.includeSections;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.recordId);
        writer.Write(this.lockRecord);
        writer.Write(this.includeSections);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a AccessCheckRequest written by WriteTo.
    /// </summary>
    public static AccessCheckRequest ReadFrom(BinaryReader reader)
    {
        AccessCheckRequest result = new AccessCheckRequest();
        result.recordId = reader.ReadInt32();
        result.lockRecord = reader.ReadBoolean();
        result.includeSections = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
