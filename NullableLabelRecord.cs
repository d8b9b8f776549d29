using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class NullableLabelRecord : BinaryPayload2
{
    internal int index;
    internal int? optionalCount;
    internal string label;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public NullableLabelRecord()
    {
    }

    /// <summary>
    /// Returns the index.
    /// </summary>
    public int GetIndex()
    {
        return this.index;
    }

    /// <summary>
    /// Returns the optional count.
    /// </summary>
    public int? GetOptionalCount()
    {
        return this.optionalCount;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.index);
        BinaryFieldIO.WriteNullableInt(writer, this.optionalCount);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a NullableLabelRecord written by WriteTo.
    /// </summary>
    public static NullableLabelRecord ReadFrom(BinaryReader reader)
    {
        NullableLabelRecord result = new NullableLabelRecord();
        result.index = reader.ReadInt32();
        result.optionalCount = BinaryFieldIO.ReadNullableInt(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
