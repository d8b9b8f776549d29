using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class StreamResult : ItemBase
{
    internal ReportOptions options;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public StreamResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public StreamResult(ResultCode mode, string description, ReportOptions options) : base(mode, description)
    {
        this.options = options;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.options; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        // this.options cannot be written: no writer for ReportOptions
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a StreamResult written by Serialize.
    /// </summary>
    public static StreamResult Deserialize(BinaryReader reader)
    {
        StreamResult result = new StreamResult();
        // result.options cannot be read: no reader for ReportOptions
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
