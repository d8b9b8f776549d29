using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class AddRequest2 : BinaryPayload2
{
    internal string name;
    internal int? groupId;
    internal int? priority;
    internal string valueValue;
    internal string label;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AddRequest2()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public AddRequest2(int revision, byte[] payload, string name, int? groupId, int? priority, string valueValue, string label) : base(revision, payload)
    {
        this.name = name;
        this.groupId = groupId;
        this.priority = priority;
        this.valueValue = valueValue;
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
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the priority.
    /// </summary>
    public int? GetPriority()
    {
        return this.priority;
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
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        BinaryFieldIO.WriteNullableInt(writer, this.priority);
        BinaryFieldIO.WriteString(writer, this.valueValue);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a AddRequest2 written by Serialize.
    /// </summary>
    public static AddRequest2 Deserialize(BinaryReader reader)
    {
        AddRequest2 result = new AddRequest2();
        result.name = BinaryFieldIO.ReadString(reader);
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.priority = BinaryFieldIO.ReadNullableInt(reader);
        result.valueValue = BinaryFieldIO.ReadString(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
