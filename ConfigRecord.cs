using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConfigRecord
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string title;
    internal int? groupId;
    internal string groupName;
    internal int? contractorId;
    internal string contractorName;
    internal string notes;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ConfigRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ConfigRecord(bool value0, string value1, int id, string title, int? groupId, string groupName, int? contractorId, string contractorName, string notes)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.title = title;
        this.groupId = groupId;
        this.groupName = groupName;
        this.contractorId = contractorId;
        this.contractorName = contractorName;
        this.notes = notes;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the contractor id.
    /// </summary>
    public int? GetContractorId()
    {
        return this.contractorId;
    }

    /// <summary>
    /// Returns the group name.
    /// </summary>
    public string GetGroupName()
    {
        return this.groupName;
    }

    /// <summary>
    /// Returns the contractor name.
    /// </summary>
    public string GetContractorName()
    {
        return this.contractorName;
    }

    /// <summary>
    /// Returns the notes.
    /// </summary>
    public string GetNotes()
    {
        return this.notes;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.value1);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        BinaryFieldIO.WriteString(writer, this.groupName);
        BinaryFieldIO.WriteNullableInt(writer, this.contractorId);
        BinaryFieldIO.WriteString(writer, this.contractorName);
        BinaryFieldIO.WriteString(writer, this.notes);
    }

    /// <summary>
    /// Reads a ConfigRecord written by WriteTo.
    /// </summary>
    public static ConfigRecord ReadFrom(BinaryReader reader)
    {
        ConfigRecord result = new ConfigRecord();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.groupName = BinaryFieldIO.ReadString(reader);
        result.contractorId = BinaryFieldIO.ReadNullableInt(reader);
        result.contractorName = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
