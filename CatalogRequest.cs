using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class CatalogRequest : BinaryPayload2
{
    internal string name;
    internal int? parentId;
    internal string summary;
    internal string label;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CatalogRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public CatalogRequest(int revision, byte[] payload, string name, int? parentId, string summary, string label) : base(revision, payload)
    {
        this.name = name;
        this.parentId = parentId;
        this.summary = summary;
        this.label = label;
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
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.summary;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        BinaryFieldIO.WriteString(writer, this.summary);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a CatalogRequest written by WriteTo.
    /// </summary>
    public static CatalogRequest ReadFrom(BinaryReader reader)
    {
        CatalogRequest result = new CatalogRequest();
        result.name = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.summary = BinaryFieldIO.ReadString(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
