using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class AddRequest : BinaryPayload2
{
    internal string name;
    internal int? parentId;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AddRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public AddRequest(int revision, byte[] payload, string name, int? parentId, string descriptionValue) : base(revision, payload)
    {
        this.name = name;
        this.parentId = parentId;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int? GetParentId()
    {
        return this.parentId;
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
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a AddRequest written by WriteTo.
    /// </summary>
    public static AddRequest ReadFrom(BinaryReader reader)
    {
        AddRequest result = new AddRequest();
        result.name = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
