using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ItemChange : BinaryPayload2
{
    internal int yldValue;
    internal string code;
    internal int valueValue;
    internal int id;
    internal int Id;
    internal string Text;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemChange()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ItemChange(int yldValue, string code)
    {
        this.yldValue = yldValue;
        this.code = code;
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ItemChange(int revision, byte[] payload) : base(revision, payload)
    {
    }

    /// <summary>
    /// Returns the yld value.
    /// </summary>
    public int yld()
    {
        return this.yldValue;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public int GetValue()
    {
        return this.valueValue;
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
        writer.Write(this.yldValue);
        BinaryFieldIO.WriteString(writer, this.code);
        writer.Write(this.valueValue);
        writer.Write(this.id);
        writer.Write(this.Id);
        BinaryFieldIO.WriteString(writer, this.Text);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ItemChange written by WriteTo.
    /// </summary>
    public static ItemChange ReadFrom(BinaryReader reader)
    {
        ItemChange result = new ItemChange();
        result.yldValue = reader.ReadInt32();
        result.code = BinaryFieldIO.ReadString(reader);
        result.valueValue = reader.ReadInt32();
        result.id = reader.ReadInt32();
        result.Id = reader.ReadInt32();
        result.Text = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
