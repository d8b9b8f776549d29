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
        writer.Write(this.templategroup != null);
        if (this.templategroup != null)
        {
            writer.Write(this.templategroup.IsActive);
            BinaryFieldIO.WriteString(writer, this.templategroup.Label);
            writer.Write(this.templategroup.Code);
            BinaryFieldIO.WriteString(writer, this.templategroup.Summary);
            BinaryFieldIO.WriteNullableInt(writer, this.templategroup.ParentId);
            BinaryFieldIO.WriteString(writer, this.templategroup.Note);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ValueRecord3 written by Write.
    /// </summary>
    public static ValueRecord3 Read(BinaryReader reader)
    {
        ValueRecord3 result = new ValueRecord3();
        if (reader.ReadBoolean())
        {
            DetailRecord5 value = new DetailRecord5();
            value.IsActive = reader.ReadBoolean();
            value.Label = BinaryFieldIO.ReadString(reader);
            value.Code = reader.ReadInt32();
            value.Summary = BinaryFieldIO.ReadString(reader);
            value.ParentId = BinaryFieldIO.ReadNullableInt(reader);
            value.Note = BinaryFieldIO.ReadString(reader);
            result.templategroup = value;
        }
        else
        {
            result.templategroup = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
