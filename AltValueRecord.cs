using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class AltValueRecord : ItemBase
{
    internal AltItemData context;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AltValueRecord()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AltValueRecord(ResultCode mode, string description, AltItemData context) : base(mode, description)
    {
        this.context = context;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.context; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.context != null);
        if (this.context != null)
        {
            this.context.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a AltValueRecord written by Write.
    /// </summary>
    public static AltValueRecord Read(BinaryReader reader)
    {
        AltValueRecord result = new AltValueRecord();
        result.context = reader.ReadBoolean() ? AltItemData.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
