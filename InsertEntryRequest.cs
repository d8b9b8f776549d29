using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class InsertEntryRequest : BinaryPayload2
{
    internal string label;
    internal int? parentid;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public InsertEntryRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public InsertEntryRequest(int revision, byte[] payload, string label, int? parentid, string descriptionValue) : base(revision, payload)
    {
        this.label = label;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Returns the order.
    /// </summary>
    public int? GetOrder()
    {
        return this.parentid;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteNullableInt(writer, this.parentid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a InsertEntryRequest written by WriteTo.
    /// </summary>
    public static InsertEntryRequest ReadFrom(BinaryReader reader)
    {
        InsertEntryRequest result = new InsertEntryRequest();
        result.label = BinaryFieldIO.ReadString(reader);
        result.parentid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
