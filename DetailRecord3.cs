using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailRecord3
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string name;
    internal int? parentid;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailRecord3()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailRecord3(bool value0, string value1, int id, string name, int? parentid, string descriptionValue)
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
    }

    /// <summary>
    /// Reads a DetailRecord3 written by WriteTo.
    /// </summary>
    public static DetailRecord3 ReadFrom(BinaryReader reader)
    {
        DetailRecord3 result = new DetailRecord3();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.parentid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
