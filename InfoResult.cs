using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class InfoResult : ItemBase
{
    internal RowIndex payloadValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public InfoResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public InfoResult(ResultCode mode, string description, RowIndex payloadValue) : base(mode, description)
    {
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// The index the service gave the new record.
    /// </summary>
    public RowIndex GetRowIndex()
    {
        return this.payloadValue;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.payloadValue; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.payloadValue != null);
        if (this.payloadValue != null)
        {
            this.payloadValue.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a InfoResult written by Write.
    /// </summary>
    public static InfoResult Read(BinaryReader reader)
    {
        InfoResult result = new InfoResult();
        result.payloadValue = reader.ReadBoolean() ? RowIndex.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
