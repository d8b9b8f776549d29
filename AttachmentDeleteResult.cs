using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class AttachmentDeleteResult : ItemBase
{
    internal QueryRequest valueValue;
    internal string recordname;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AttachmentDeleteResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AttachmentDeleteResult(ResultCode mode, string description, QueryRequest valueValue) : base(mode, description)
    {
        this.valueValue = valueValue;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AttachmentDeleteResult(ResultCode mode, string description, QueryRequest valueValue, string recordname) : base(mode, description)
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
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.valueValue != null);
        if (this.valueValue != null)
        {
        }
        BinaryFieldIO.WriteString(writer, this.recordname);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a AttachmentDeleteResult written by Serialize.
    /// </summary>
    public static AttachmentDeleteResult Deserialize(BinaryReader reader)
    {
        AttachmentDeleteResult result = new AttachmentDeleteResult();
        if (reader.ReadBoolean())
        {
            QueryRequest value = new QueryRequest();
            result.valueValue = value;
        }
        else
        {
            result.valueValue = null;
        }
        result.recordname = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
