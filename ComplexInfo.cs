using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ComplexInfo
{
    internal bool value0;
    internal string value1;
    internal int groupId;
    internal string groupName;
    internal int? accountantId;
    internal string descriptionValue;
    internal string accountantName;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ComplexInfo()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ComplexInfo(bool value0, string value1, int groupId, string groupName, int? accountantId, string descriptionValue, string accountantName)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.groupId = groupId;
        this.groupName = groupName;
        this.accountantId = accountantId;
        this.descriptionValue = descriptionValue;
        this.accountantName = accountantName;
    }

    /// <summary>
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the group name.
    /// </summary>
    public string GetGroupName()
    {
        return this.groupName;
    }

    /// <summary>
    /// Returns the accountant id.
    /// </summary>
    public int? GetAccountantId()
    {
        return this.accountantId;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Returns the accountant name.
    /// </summary>
    public string GetAccountantName()
    {
        return this.accountantName;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.value1);
        writer.Write(this.groupId);
        BinaryFieldIO.WriteString(writer, this.groupName);
        BinaryFieldIO.WriteNullableInt(writer, this.accountantId);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        BinaryFieldIO.WriteString(writer, this.accountantName);
    }

    /// <summary>
    /// Reads a ComplexInfo written by WriteTo.
    /// </summary>
    public static ComplexInfo ReadFrom(BinaryReader reader)
    {
        ComplexInfo result = new ComplexInfo();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.groupId = reader.ReadInt32();
        result.groupName = BinaryFieldIO.ReadString(reader);
        result.accountantId = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.accountantName = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
