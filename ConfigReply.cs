using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ConfigReply : ItemBase
{
    internal PositionMessage positionmessage;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigReply()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ConfigReply(ResultCode mode, string description, PositionMessage positionmessage) : base(mode, description)
    {
        this.positionmessage = positionmessage;
    }

    /// <summary>
    /// The position the service gave the new record.
    /// </summary>
    public PositionMessage GetPositionMessage()
    {
        return this.positionmessage;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.positionmessage; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.positionmessage != null);
        if (this.positionmessage != null)
        {
            writer.Write(this.positionmessage.Position);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ConfigReply written by Serialize.
    /// </summary>
    public static ConfigReply Deserialize(BinaryReader reader)
    {
        ConfigReply result = new ConfigReply();
        if (reader.ReadBoolean())
        {
            PositionMessage value = new PositionMessage();
            value.Position = reader.ReadInt32();
            result.positionmessage = value;
        }
        else
        {
            result.positionmessage = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
