using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ReferenceDefinition : ItemBase
{
    internal PlainMessage template;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ReferenceDefinition()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ReferenceDefinition(ResultCode mode, string description, PlainMessage template) : base(mode, description)
    {
        this.template = template;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.template; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.template != null);
        if (this.template != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ReferenceDefinition written by Serialize.
    /// </summary>
    public static ReferenceDefinition Deserialize(BinaryReader reader)
    {
        ReferenceDefinition result = new ReferenceDefinition();
        if (reader.ReadBoolean())
        {
            PlainMessage value = new PlainMessage();
            result.template = value;
        }
        else
        {
            result.template = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
