using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class UpdateResult2 : ItemBase
{
    internal DayItem payloadValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public UpdateResult2()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public UpdateResult2(ResultCode mode, string description, DayItem payloadValue) : base(mode, description)
    {
        this.payloadValue = payloadValue;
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
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.payloadValue != null);
        if (this.payloadValue != null)
        {
            writer.Write(this.payloadValue.Index);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a UpdateResult2 written by Serialize.
    /// </summary>
    public static UpdateResult2 Deserialize(BinaryReader reader)
    {
        UpdateResult2 result = new UpdateResult2();
        if (reader.ReadBoolean())
        {
            DayItem value = new DayItem();
            value.Index = reader.ReadInt32();
            result.payloadValue = value;
        }
        else
        {
            result.payloadValue = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
