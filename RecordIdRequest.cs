using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class RecordIdRequest : BinaryPayload2
{
    internal int userid;
    internal int token;
    internal int valueValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public RecordIdRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public RecordIdRequest(int userid, int token, int valueValue)
    {
        this.userid = userid;
        this.token = token;
        this.valueValue = valueValue;
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public RecordIdRequest(int revision, byte[] payload, int userid) : base(revision, payload)
    {
        this.userid = userid;
    }

    /// <summary>
    /// Returns the kind name.
    /// </summary>
    public int GetKindName()
    {
        return this.userid;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.userid;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.userid);
        writer.Write(this.token);
        writer.Write(this.valueValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a RecordIdRequest written by Serialize.
    /// </summary>
    public static RecordIdRequest Deserialize(BinaryReader reader)
    {
        RecordIdRequest result = new RecordIdRequest();
        result.userid = reader.ReadInt32();
        result.token = reader.ReadInt32();
        result.valueValue = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
