using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailBlock
{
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
        this.Flag = value0;
        this.Name = value1;
        this.Number = id;
        this.Caption = name;
        this.OptionalId = parentid;
        this.Remark = descriptionValue;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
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
        result.Flag = reader.ReadBoolean();
        result.Name = BinaryFieldIO.ReadString(reader);
        result.Number = reader.ReadInt32();
        result.Caption = BinaryFieldIO.ReadString(reader);
        result.OptionalId = BinaryFieldIO.ReadNullableInt(reader);
        result.Remark = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
