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
        writer.Write(this.options != null);
        if (this.options != null)
        {
            writer.Write(this.options.isEnabled);
            BinaryFieldIO.WriteString(writer, this.options.title);
            writer.Write(this.options.level);
            BinaryFieldIO.WriteString(writer, this.options.description);
            BinaryFieldIO.WriteNullableInt(writer, this.options.limit);
            BinaryFieldIO.WriteString(writer, this.options.code);
            writer.Write(this.options.isHidden);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a StreamResult written by Serialize.
    /// </summary>
    public static StreamResult Deserialize(BinaryReader reader)
    {
        StreamResult result = new StreamResult();
        if (reader.ReadBoolean())
        {
            ReportOptions value = new ReportOptions();
            value.isEnabled = reader.ReadBoolean();
            value.title = BinaryFieldIO.ReadString(reader);
            value.level = reader.ReadInt32();
            value.description = BinaryFieldIO.ReadString(reader);
            value.limit = BinaryFieldIO.ReadNullableInt(reader);
            value.code = BinaryFieldIO.ReadString(reader);
            value.isHidden = reader.ReadBoolean();
            result.options = value;
        }
        else
        {
            result.options = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
