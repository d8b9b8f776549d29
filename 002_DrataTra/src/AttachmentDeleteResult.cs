using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class AttachmentDeleteResult : ItemBase
{
    internal int valueValue;
    internal int recordname;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AttachmentDeleteResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AttachmentDeleteResult(ResultCode mode, string description, int valueValue) : base(mode, description)
    {
        this.valueValue = valueValue;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AttachmentDeleteResult(ResultCode mode, string description, int valueValue, int recordname) : base(mode, description)
    {
        this.valueValue = valueValue;
        this.recordname = recordname;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.valueValue; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.valueValue);
        writer.Write(this.recordname);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a AttachmentDeleteResult written by WriteTo.
    /// </summary>
    public static AttachmentDeleteResult ReadFrom(BinaryReader reader)
    {
        AttachmentDeleteResult result = new AttachmentDeleteResult();
        result.valueValue = reader.ReadInt32();
        result.recordname = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
