using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class InsertKeyRequest : BinaryPayload2
{
    internal string title;
    internal int? parentnodeid;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public InsertKeyRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public InsertKeyRequest(int revision, byte[] payload, string title, int? parentnodeid, string descriptionValue) : base(revision, payload)
    {
        this.title = title;
        this.parentnodeid = parentnodeid;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the sort order.
    /// </summary>
    public int? GetSortOrder()
    {
        return this.parentnodeid;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.parentnodeid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a InsertKeyRequest written by WriteTo.
    /// </summary>
    public static InsertKeyRequest ReadFrom(BinaryReader reader)
    {
        InsertKeyRequest result = new InsertKeyRequest();
        result.title = BinaryFieldIO.ReadString(reader);
        result.parentnodeid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
