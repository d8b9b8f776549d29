using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class TransferRequest3 : BinaryPayload2
{
    internal int reportId;
    internal string text;
    internal int? selectedid;
    internal string text2;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TransferRequest3()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public TransferRequest3(int revision, byte[] payload, int reportId, string text, int? selectedid, string text2) : base(revision, payload)
    {
        this.reportId = reportId;
        this.text = text;
        this.selectedid = selectedid;
        this.text2 = text2;
    }

    /// <summary>
    /// Returns the report id.
    /// </summary>
    public int GetReportId()
    {
        return this.reportId;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.text;
    }

    /// <summary>
    /// Returns the sort order.
    /// </summary>
    public int? GetSortOrder()
    {
        return this.selectedid;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.text2;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.reportId);
        BinaryFieldIO.WriteString(writer, this.text);
        BinaryFieldIO.WriteNullableInt(writer, this.selectedid);
        BinaryFieldIO.WriteString(writer, this.text2);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a TransferRequest3 written by Serialize.
    /// </summary>
    public static TransferRequest3 Deserialize(BinaryReader reader)
    {
        TransferRequest3 result = new TransferRequest3();
        result.reportId = reader.ReadInt32();
        result.text = BinaryFieldIO.ReadString(reader);
        result.selectedid = BinaryFieldIO.ReadNullableInt(reader);
        result.text2 = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
