using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class OutgoingRequest8 : BinaryPayload2
{
    internal string name;
    internal int? optionalCode;
    internal string comment;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public OutgoingRequest8()
    {
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the optional code.
    /// </summary>
    public int? GetOptionalCode()
    {
        return this.optionalCode;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.optionalCode);
        BinaryFieldIO.WriteString(writer, this.comment);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a OutgoingRequest8 written by WriteTo.
    /// </summary>
    public static OutgoingRequest8 ReadFrom(BinaryReader reader)
    {
        OutgoingRequest8 result = new OutgoingRequest8();
        result.name = BinaryFieldIO.ReadString(reader);
        result.optionalCode = BinaryFieldIO.ReadNullableInt(reader);
        result.comment = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
