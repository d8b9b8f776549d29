using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ReadRequest : BinaryPayload2
{
    internal int id;
    internal string title;
    internal int? parentId;
    internal bool hasMarker;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ReadRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ReadRequest(int revision, byte[] payload, int id, string title, int? parentId, bool hasMarker, string descriptionValue) : base(revision, payload)
    {
        this.id = id;
        this.title = title;
        this.parentId = parentId;
        this.hasMarker = hasMarker;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int? GetParentId()
    {
        return this.parentId;
    }

    /// <summary>
    /// Returns the has marker.
    /// </summary>
    public bool HasMarker()
    {
        return this.hasMarker;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the marker.
    /// </summary>
    public string GetMarker()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        writer.Write(this.hasMarker);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ReadRequest written by WriteTo.
    /// </summary>
    public static ReadRequest ReadFrom(BinaryReader reader)
    {
        ReadRequest result = new ReadRequest();
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.hasMarker = reader.ReadBoolean();
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
