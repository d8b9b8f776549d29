using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class QueryReply : ItemBase
{
    internal TagId tag;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public QueryReply()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public QueryReply(ResultCode mode, string description, TagId tag) : base(mode, description)
    {
        this.tag = tag;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.tag; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.tag != null);
        if (this.tag != null)
        {
            this.tag.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a QueryReply written by Serialize.
    /// </summary>
    public static QueryReply Deserialize(BinaryReader reader)
    {
        QueryReply result = new QueryReply();
        result.tag = reader.ReadBoolean() ? TagId.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
