using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ExchangeReply68 : ItemBase
{
    internal int value0;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ExchangeReply68()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ExchangeReply68(ResultCode mode, string description, int value0) : base(mode, description)
    {
        this.value0 = value0;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.value0; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.value0);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ExchangeReply68 written by Serialize.
    /// </summary>
    public static ExchangeReply68 Deserialize(BinaryReader reader)
    {
        ExchangeReply68 result = new ExchangeReply68();
        result.value0 = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
