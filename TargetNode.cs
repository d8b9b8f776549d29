using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class TargetNode : ItemBase
{
    internal DeleteSuccess2 payloadValue;
    internal string referencedname;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TargetNode()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TargetNode(ResultCode mode, string description, DeleteSuccess2 payloadValue) : base(mode, description)
    {
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public TargetNode(ResultCode mode, string description, DeleteSuccess2 payloadValue, string referencedname) : base(mode, description)
    {
        this.payloadValue = payloadValue;
        this.referencedname = referencedname;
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
    /// Writes the fields, then the result code and the description; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(this.payloadValue != null);
        if (this.payloadValue != null)
        {
            this.payloadValue.WriteTo(writer);
        }
        BinaryFieldIO.WriteString(writer, this.referencedname);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a TargetNode written by Save.
    /// </summary>
    public static TargetNode Load(BinaryReader reader)
    {
        TargetNode result = new TargetNode();
        result.payloadValue = reader.ReadBoolean() ? DeleteSuccess2.ReadFrom(reader) : null;
        result.referencedname = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
