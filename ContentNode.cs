using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ContentNode : ItemBase
{
    internal PlainRecord record;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ContentNode()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ContentNode(ResultCode mode, string description, PlainRecord record) : base(mode, description)
    {
        this.record = record;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.record; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(this.record != null);
        if (this.record != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ContentNode written by Save.
    /// </summary>
    public static ContentNode Load(BinaryReader reader)
    {
        ContentNode result = new ContentNode();
        if (reader.ReadBoolean())
        {
            PlainRecord value = new PlainRecord();
            result.record = value;
        }
        else
        {
            result.record = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
