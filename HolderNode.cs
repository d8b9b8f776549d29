using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class HolderNode : ItemBase
{
    internal Holder holder;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public HolderNode()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public HolderNode(ResultCode mode, string description, Holder holder) : base(mode, description)
    {
        this.holder = holder;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.holder; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.holder != null);
        if (this.holder != null)
        {
            this.holder.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a HolderNode written by WriteTo.
    /// </summary>
    public static HolderNode ReadFrom(BinaryReader reader)
    {
        HolderNode result = new HolderNode();
        result.holder = reader.ReadBoolean() ? Holder.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
