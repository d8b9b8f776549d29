using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class BatchKey : BinaryPayload2
{
    internal int key;
    internal string title;
    internal int? code;
    internal string note;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public BatchKey()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public BatchKey(int revision, byte[] payload, int key, string title, int? code, string note) : base(revision, payload)
    {
        this.key = key;
        this.title = title;
        this.code = code;
        this.note = note;
    }

    /// <summary>
    /// Returns the key.
    /// </summary>
    public int GetKey()
    {
        return this.key;
    }

    /// <summary>
    /// Returns the text.
    /// </summary>
    public string GetText()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the optional number.
    /// </summary>
    public int? GetOptionalNumber()
    {
        return this.code;
    }

    /// <summary>
    /// Returns the remark.
    /// </summary>
    public string GetRemark()
    {
        return this.note;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.key);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.code);
        BinaryFieldIO.WriteString(writer, this.note);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a BatchKey written by WriteTo.
    /// </summary>
    public static BatchKey ReadFrom(BinaryReader reader)
    {
        BatchKey result = new BatchKey();
        result.key = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.code = BinaryFieldIO.ReadNullableInt(reader);
        result.note = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
