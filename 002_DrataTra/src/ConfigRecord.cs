using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConfigRecord
{
    internal bool value0;
    internal string value1;
    internal int aayhValue;
    internal string title;
    internal int? aayjValue;
    internal string groupName;
    internal int? aaylValue;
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
    public ConfigRecord(bool value0, string value1, int aayhValue, string title, int? aayjValue, string groupName, int? aaylValue, string contractorName, string notes)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.aayhValue = aayhValue;
        this.title = title;
        this.aayjValue = aayjValue;
        this.groupName = groupName;
        this.aaylValue = aaylValue;
        this.contractorName = contractorName;
        this.notes = notes;
    }

    /// <summary>
    /// Returns the aayh value.
    /// </summary>
    public int aayh()
    {
        return this.aayhValue;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the aayj value.
    /// </summary>
    public int? aayj()
    {
        return this.aayjValue;
    }

    /// <summary>
    /// Returns the aayl value.
    /// </summary>
    public int? aayl()
    {
        return this.aaylValue;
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
        writer.Write(this.aayhValue);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.aayjValue);
        BinaryFieldIO.WriteString(writer, this.groupName);
        BinaryFieldIO.WriteNullableInt(writer, this.aaylValue);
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
        result.aayhValue = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.aayjValue = BinaryFieldIO.ReadNullableInt(reader);
        result.groupName = BinaryFieldIO.ReadString(reader);
        result.aaylValue = BinaryFieldIO.ReadNullableInt(reader);
        result.contractorName = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
