using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ModifyRequest : BinaryPayload2
{
    internal int id;
    internal string title;
    internal int? parentnodeid;
    internal int? rank;
    internal string valueValue;
    internal bool isActive;
    internal string label;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ModifyRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ModifyRequest(int revision, byte[] payload, int id, string title, int? parentnodeid, int? rank, string valueValue, bool isActive, string label) : base(revision, payload)
    {
        this.id = id;
        this.title = title;
        this.parentnodeid = parentnodeid;
        this.rank = rank;
        this.valueValue = valueValue;
        this.isActive = isActive;
        this.label = label;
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
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.parentnodeid;
    }

    /// <summary>
    /// Returns the priority.
    /// </summary>
    public int? GetPriority()
    {
        return this.rank;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.valueValue;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.parentnodeid);
        BinaryFieldIO.WriteNullableInt(writer, this.rank);
        BinaryFieldIO.WriteString(writer, this.valueValue);
        writer.Write(this.isActive);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ModifyRequest written by Serialize.
    /// </summary>
    public static ModifyRequest Deserialize(BinaryReader reader)
    {
        ModifyRequest result = new ModifyRequest();
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.parentnodeid = BinaryFieldIO.ReadNullableInt(reader);
        result.rank = BinaryFieldIO.ReadNullableInt(reader);
        result.valueValue = BinaryFieldIO.ReadString(reader);
        result.isActive = reader.ReadBoolean();
        result.label = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
