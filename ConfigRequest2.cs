using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest2 : BinaryPayload2
{
    internal string name;
    internal int? templateId;
    internal string description;
    internal int? title;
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
    public ConfigRequest2(int revision, byte[] payload, string name, int? templateId, string description, int? title) : base(revision, payload)
    {
        this.name = name;
        this.templateId = templateId;
        this.description = description;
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
    /// Returns the title.
    /// </summary>
    public int? GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the description.
    /// </summary>
    public string GetDescription()
    {
        return this.description;
    }

    /// <summary>
    /// Returns the force refresh flag that SetForceRefresh set.
    /// </summary>
    public bool IsFlagged()
    {
        return this.forceRefresh;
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
        BinaryFieldIO.WriteString(writer, this.description);
        BinaryFieldIO.WriteNullableInt(writer, this.title);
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
        result.description = BinaryFieldIO.ReadString(reader);
        result.title = BinaryFieldIO.ReadNullableInt(reader);
        result.forceRefresh = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
