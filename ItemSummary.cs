using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ItemSummary
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string name;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ItemSummary()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ItemSummary(bool value0, string value1, int id, string name)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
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
    }

    /// <summary>
    /// Reads a ItemSummary written by WriteTo.
    /// </summary>
    public static ItemSummary ReadFrom(BinaryReader reader)
    {
        ItemSummary result = new ItemSummary();
        result.value0 = reader.ReadBoolean();
        result.value1 = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
