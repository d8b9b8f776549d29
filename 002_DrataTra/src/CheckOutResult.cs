using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class CheckOutResult : ItemBase
{
    internal NodeBase document;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CheckOutResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CheckOutResult(ResultCode mode, string description, NodeBase document) : base(mode, description)
    {
        this.document = document;
    }

    /// <summary>
    /// Returns the checked-out account record, or null when the reply carries another document.
    /// </summary>
    public QueryOptions GetEntry()
    {
        return this.document as QueryOptions;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.document; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.document != null);
        if (this.document != null)
        {
            writer.Write(this.document.Ordinal);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a CheckOutResult written by Serialize.
    /// </summary>
    public static CheckOutResult Deserialize(BinaryReader reader)
    {
        CheckOutResult result = new CheckOutResult();
        if (reader.ReadBoolean())
        {
            IndexedValue value = new IndexedValue();
            value.Ordinal = reader.ReadInt32();
            result.document = value;
        }
        else
        {
            result.document = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
