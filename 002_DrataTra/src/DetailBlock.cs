using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailBlock
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string name;
    internal int? parentid;
    internal string descriptionValue;
    internal bool Flag;
    internal string Name;
    internal int Number;
    internal string Caption;
    internal int? OptionalId;
    internal string Remark;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailBlock()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailBlock(bool value0, string value1, int id, string name, int? parentid, string descriptionValue)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.value1);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.parentid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.Flag);
        BinaryFieldIO.WriteString(writer, this.Name);
        writer.Write(this.Number);
        BinaryFieldIO.WriteString(writer, this.Caption);
        BinaryFieldIO.WriteNullableInt(writer, this.OptionalId);
        BinaryFieldIO.WriteString(writer, this.Remark);
    }

    /// <summary>
    /// Reads a DetailBlock written by WriteTo.
    /// </summary>
    public static DetailBlock ReadFrom(BinaryReader reader)
    {
        DetailBlock result = new DetailBlock();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.parentid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.Flag = reader.ReadBoolean();
        result.Name = BinaryFieldIO.ReadString(reader);
        result.Number = reader.ReadInt32();
        result.Caption = BinaryFieldIO.ReadString(reader);
        result.OptionalId = BinaryFieldIO.ReadNullableInt(reader);
        result.Remark = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
