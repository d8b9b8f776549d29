using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ReferenceRecord4 : ItemBase
{
    internal NoteRecord contractorgroup;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ReferenceRecord4()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ReferenceRecord4(ResultCode mode, string description, NoteRecord contractorgroup) : base(mode, description)
    {
        this.contractorgroup = contractorgroup;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.contractorgroup; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.contractorgroup != null);
        if (this.contractorgroup != null)
        {
            writer.Write(this.contractorgroup.IsPrimary);
            BinaryFieldIO.WriteString(writer, this.contractorgroup.Title);
            writer.Write(this.contractorgroup.Sequence);
            BinaryFieldIO.WriteString(writer, this.contractorgroup.Text);
            BinaryFieldIO.WriteNullableInt(writer, this.contractorgroup.Limit);
            BinaryFieldIO.WriteString(writer, this.contractorgroup.Note);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ReferenceRecord4 written by WriteTo.
    /// </summary>
    public static ReferenceRecord4 ReadFrom(BinaryReader reader)
    {
        ReferenceRecord4 result = new ReferenceRecord4();
        if (reader.ReadBoolean())
        {
            NoteRecord value = new NoteRecord();
            value.IsPrimary = reader.ReadBoolean();
            value.Title = BinaryFieldIO.ReadString(reader);
            value.Sequence = reader.ReadInt32();
            value.Text = BinaryFieldIO.ReadString(reader);
            value.Limit = BinaryFieldIO.ReadNullableInt(reader);
            value.Note = BinaryFieldIO.ReadString(reader);
            result.contractorgroup = value;
        }
        else
        {
            result.contractorgroup = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
