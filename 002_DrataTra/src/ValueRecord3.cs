using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ValueRecord3 : ItemBase
{
    internal DetailRecord5 templategroup;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ValueRecord3()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ValueRecord3(ResultCode mode, string description, DetailRecord5 templategroup) : base(mode, description)
    {
        this.templategroup = templategroup;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.templategroup; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        // this.templategroup cannot be written: no writer for DetailRecord5
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ValueRecord3 written by Write.
    /// </summary>
    public static ValueRecord3 Read(BinaryReader reader)
    {
        ValueRecord3 result = new ValueRecord3();
        // result.templategroup cannot be read: no reader for DetailRecord5
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
