using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class DeleteRequest2 : BinaryPayload2
{
    internal int recordId;
    internal bool isReadOnly;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DeleteRequest2()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public DeleteRequest2(int revision, byte[] payload, int recordId) : base(revision, payload)
    {
        this.recordId = recordId;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public int GetRecordId()
    {
        return this.recordId;
    }

    /// <summary>
    /// Returns the is read only.
    /// </summary>
    public bool GetIsReadOnly()
    {
        return this.isReadOnly;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.recordId);
        writer.Write(this.isReadOnly);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a DeleteRequest2 written by Write.
    /// </summary>
    public static DeleteRequest2 Read(BinaryReader reader)
    {
        DeleteRequest2 result = new DeleteRequest2();
        result.recordId = reader.ReadInt32();
        result.isReadOnly = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
