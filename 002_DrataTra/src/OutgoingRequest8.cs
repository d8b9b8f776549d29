using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class OutgoingRequest8 : BinaryPayload2
{
    internal int name;
    internal int optionalCode;
    internal int comment;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public OutgoingRequest8()
    {
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public int GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the optional code.
    /// </summary>
    public int GetOptionalCode()
    {
        return this.optionalCode;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public int GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.name);
        writer.Write(this.optionalCode);
        writer.Write(this.comment);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a OutgoingRequest8 written by WriteTo.
    /// </summary>
    public static OutgoingRequest8 ReadFrom(BinaryReader reader)
    {
        OutgoingRequest8 result = new OutgoingRequest8();
        result.name = reader.ReadInt32();
        result.optionalCode = reader.ReadInt32();
        result.comment = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
