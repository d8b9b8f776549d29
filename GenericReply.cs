using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class GenericReply : ItemBase
{
    internal ErrorInfo result;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public GenericReply()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public GenericReply(ResultCode mode, string description, ErrorInfo result) : base(mode, description)
    {
        this.result = result;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.result; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.result != null);
        if (this.result != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a GenericReply written by Serialize.
    /// </summary>
    public static GenericReply Deserialize(BinaryReader reader)
    {
        GenericReply result = new GenericReply();
        if (reader.ReadBoolean())
        {
            ErrorInfo value = new ErrorInfo();
            result.result = value;
        }
        else
        {
            result.result = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
