using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConditionalUpdateRequest : BinaryPayload2
{
    internal int id;
    internal string title;
    internal int? parentnodeid;
    internal bool isActive;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConditionalUpdateRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ConditionalUpdateRequest(int revision, byte[] payload, int id, string title, int? parentnodeid, bool isActive, string descriptionValue) : base(revision, payload)
    {
        this.id = id;
        this.title = title;
        this.parentnodeid = parentnodeid;
        this.isActive = isActive;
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
    /// Returns the is active.
    /// </summary>
    public bool GetIsActive()
    {
        return this.isActive;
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
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.parentnodeid);
        writer.Write(this.isActive);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ConditionalUpdateRequest written by WriteTo.
    /// </summary>
    public static ConditionalUpdateRequest ReadFrom(BinaryReader reader)
    {
        ConditionalUpdateRequest result = new ConditionalUpdateRequest();
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.parentnodeid = BinaryFieldIO.ReadNullableInt(reader);
        result.isActive = reader.ReadBoolean();
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
