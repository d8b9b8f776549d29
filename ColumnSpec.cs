using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnSpec
{
    internal bool Nullable;
    internal string Name;
    internal int Ordinal;
    internal string Type;
    internal int? DefaultValue;
    internal string Description;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnSpec()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnSpec(bool value0, string value1, int intid, string strname, int? intsortorder, string strdescription)
    {
        this.Nullable = value0;
        this.Type = value1;
        this.Ordinal = intid;
        this.Name = strname;
        this.DefaultValue = intsortorder;
        this.Description = strdescription;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Nullable);
        BinaryFieldIO.WriteString(writer, this.Name);
        writer.Write(this.Ordinal);
        BinaryFieldIO.WriteString(writer, this.Type);
        BinaryFieldIO.WriteNullableInt(writer, this.DefaultValue);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ColumnSpec written by WriteTo.
    /// </summary>
    public static ColumnSpec ReadFrom(BinaryReader reader)
    {
        ColumnSpec result = new ColumnSpec();
        result.Nullable = reader.ReadBoolean();
        result.Name = BinaryFieldIO.ReadString(reader);
        result.Ordinal = reader.ReadInt32();
        result.Type = BinaryFieldIO.ReadString(reader);
        result.DefaultValue = BinaryFieldIO.ReadNullableInt(reader);
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
