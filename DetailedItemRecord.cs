using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailedItemRecord
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string label;
    internal int? groupid;
    internal string descriptionValue;
    internal int width;
    internal int height;
    internal int depth;
    internal string groupname;
    internal string code;
    internal string name;
    internal string direction;
    internal string body;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailedItemRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailedItemRecord(bool value0, string value1, int id, string label, int? groupid, string descriptionValue, int width, int height, int depth, string groupname, string code, string name, string direction, string body)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.label = label;
        this.groupid = groupid;
        this.descriptionValue = descriptionValue;
        this.width = width;
        this.height = height;
        this.depth = depth;
        this.groupname = groupname;
        this.code = code;
        this.name = name;
        this.direction = direction;
        this.body = body;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.value1);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteNullableInt(writer, this.groupid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.width);
        writer.Write(this.height);
        writer.Write(this.depth);
        BinaryFieldIO.WriteString(writer, this.groupname);
        BinaryFieldIO.WriteString(writer, this.code);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteString(writer, this.direction);
        BinaryFieldIO.WriteString(writer, this.body);
    }

    /// <summary>
    /// Reads a DetailedItemRecord written by WriteTo.
    /// </summary>
    public static DetailedItemRecord ReadFrom(BinaryReader reader)
    {
        DetailedItemRecord result = new DetailedItemRecord();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.label = BinaryFieldIO.ReadString(reader);
        result.groupid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.width = reader.ReadInt32();
        result.height = reader.ReadInt32();
        result.depth = reader.ReadInt32();
        result.groupname = BinaryFieldIO.ReadString(reader);
        result.code = BinaryFieldIO.ReadString(reader);
        result.name = BinaryFieldIO.ReadString(reader);
        result.direction = BinaryFieldIO.ReadString(reader);
        result.body = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
