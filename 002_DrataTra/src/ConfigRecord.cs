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
    internal string aayiValue;
    internal int? aaylValue;
    internal string aaykValue;
    internal string aaymValue;
    internal string aaynValue;
    internal bool ConGroup;
    internal string Description;
    internal int CreateDate;
    internal string CreateUser;
    internal int? ChangeDate;
    internal string ChangeUser;
    internal int? DateEffective;
    internal string DateExpires;
    internal string Comments;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ConfigRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ConfigRecord(bool value0, string value1, int aayhValue, string title, int? aayjValue, string aayiValue, int? aaylValue, string aaykValue, string aaymValue)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.aayhValue = aayhValue;
        this.title = title;
        this.aayjValue = aayjValue;
        this.aayiValue = aayiValue;
        this.aaylValue = aaylValue;
        this.aaykValue = aaykValue;
        this.aaymValue = aaymValue;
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
    /// Returns the aayi value.
    /// </summary>
    public string aayi()
    {
        return this.aayiValue;
    }

    /// <summary>
    /// Returns the aayl value.
    /// </summary>
    public int? aayl()
    {
        return this.aaylValue;
    }

    /// <summary>
    /// Returns the aayk value.
    /// </summary>
    public string aayk()
    {
        return this.aaykValue;
    }

    /// <summary>
    /// Returns the aaym value.
    /// </summary>
    public string aaym()
    {
        return this.aaymValue;
    }

    /// <summary>
    /// Returns the aayn value.
    /// </summary>
    public string aayn()
    {
        return this.aaynValue;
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
        BinaryFieldIO.WriteString(writer, this.aayiValue);
        BinaryFieldIO.WriteNullableInt(writer, this.aaylValue);
        BinaryFieldIO.WriteString(writer, this.aaykValue);
        BinaryFieldIO.WriteString(writer, this.aaymValue);
        BinaryFieldIO.WriteString(writer, this.aaynValue);
        writer.Write(this.ConGroup);
        BinaryFieldIO.WriteString(writer, this.Description);
        writer.Write(this.CreateDate);
        BinaryFieldIO.WriteString(writer, this.CreateUser);
        BinaryFieldIO.WriteNullableInt(writer, this.ChangeDate);
        BinaryFieldIO.WriteString(writer, this.ChangeUser);
        BinaryFieldIO.WriteNullableInt(writer, this.DateEffective);
        BinaryFieldIO.WriteString(writer, this.DateExpires);
        BinaryFieldIO.WriteString(writer, this.Comments);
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
        result.aayiValue = BinaryFieldIO.ReadString(reader);
        result.aaylValue = BinaryFieldIO.ReadNullableInt(reader);
        result.aaykValue = BinaryFieldIO.ReadString(reader);
        result.aaymValue = BinaryFieldIO.ReadString(reader);
        result.aaynValue = BinaryFieldIO.ReadString(reader);
        result.ConGroup = reader.ReadBoolean();
        result.Description = BinaryFieldIO.ReadString(reader);
        result.CreateDate = reader.ReadInt32();
        result.CreateUser = BinaryFieldIO.ReadString(reader);
        result.ChangeDate = BinaryFieldIO.ReadNullableInt(reader);
        result.ChangeUser = BinaryFieldIO.ReadString(reader);
        result.DateEffective = BinaryFieldIO.ReadNullableInt(reader);
        result.DateExpires = BinaryFieldIO.ReadString(reader);
        result.Comments = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
