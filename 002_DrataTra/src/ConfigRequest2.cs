using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest2 : BinaryPayload2
{
    internal string name;
    internal int? templateId;
    internal string comment;
    internal int? title;
    internal int? sortOrder;
    internal int descriptionValue;
    internal bool isFlagged;
    internal bool forceRefresh;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigRequest2()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ConfigRequest2(int revision, byte[] payload, string name, int? templateId, string comment, int? title) : base(revision, payload)
    {
        this.name = name;
        this.templateId = templateId;
        this.comment = comment;
        this.title = title;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the template id.
    /// </summary>
    public int? GetTemplateId()
    {
        return this.templateId;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public int? GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the sort order.
    /// </summary>
    public int? GetSortOrder()
    {
        return this.sortOrder;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public int GetDescription()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Returns the is flagged.
    /// </summary>
    public bool IsFlagged()
    {
        return this.isFlagged;
    }

    /// <summary>
    /// Sets the force refresh.
    /// </summary>
    public void SetForceRefresh(bool value)
    {
        this.forceRefresh = value;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.templateId);
        BinaryFieldIO.WriteString(writer, this.comment);
        BinaryFieldIO.WriteNullableInt(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.sortOrder);
        writer.Write(this.descriptionValue);
        writer.Write(this.isFlagged);
        writer.Write(this.forceRefresh);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ConfigRequest2 written by Serialize.
    /// </summary>
    public static ConfigRequest2 Deserialize(BinaryReader reader)
    {
        ConfigRequest2 result = new ConfigRequest2();
        result.name = BinaryFieldIO.ReadString(reader);
        result.templateId = BinaryFieldIO.ReadNullableInt(reader);
        result.comment = BinaryFieldIO.ReadString(reader);
        result.title = BinaryFieldIO.ReadNullableInt(reader);
        result.sortOrder = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = reader.ReadInt32();
        result.isFlagged = reader.ReadBoolean();
        result.forceRefresh = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
