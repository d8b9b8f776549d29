using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class AlertData : BinaryPayload2
{
    internal int recordId;
    internal string text;
    internal int? limit;
    internal string label;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AlertData()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public AlertData(int revision, byte[] payload, int recordId, string text, int? limit, string label) : base(revision, payload)
    {
        this.recordId = recordId;
        this.text = text;
        this.limit = limit;
        this.label = label;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public int GetRecordId()
    {
        return this.recordId;
    }

    /// <summary>
    /// Returns the limit.
    /// </summary>
    public int? GetLimit()
    {
        return this.limit;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.text;
    }

    /// <summary>
    /// Returns the index.
    /// </summary>
    public int GetIndex()
    {
        return this.recordId;
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public string GetCode()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.recordId);
        BinaryFieldIO.WriteString(writer, this.text);
        BinaryFieldIO.WriteNullableInt(writer, this.limit);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a AlertData written by Serialize.
    /// </summary>
    public static AlertData Deserialize(BinaryReader reader)
    {
        AlertData result = new AlertData();
        result.recordId = reader.ReadInt32();
        result.text = BinaryFieldIO.ReadString(reader);
        result.limit = BinaryFieldIO.ReadNullableInt(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
