using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class QueryReply : ItemBase
{
    internal int tag;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public QueryReply()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public QueryReply(ResultCode mode, string description, int tag) : base(mode, description)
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
        writer.Write(this.tag);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a QueryReply written by Serialize.
    /// </summary>
    public static QueryReply Deserialize(BinaryReader reader)
    {
        QueryReply result = new QueryReply();
        result.tag = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
