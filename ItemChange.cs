using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ItemChange : BinaryPayload2
{
    internal int id;
    internal string code;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemChange()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ItemChange(int id, string code)
    {
        this.id = id;
        this.code = code;
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ItemChange(int revision, byte[] payload) : base(revision, payload)
    {
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public string GetValue()
    {
        return this.code;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.code);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ItemChange written by WriteTo.
    /// </summary>
    public static ItemChange ReadFrom(BinaryReader reader)
    {
        ItemChange result = new ItemChange();
        result.id = reader.ReadInt32();
        result.code = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
