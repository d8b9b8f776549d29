using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class DeleteResult : ItemBase
{
    internal EmptyRequest5 record;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DeleteResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public DeleteResult(ResultCode mode, string description, EmptyRequest5 record) : base(mode, description)
    {
        this.record = record;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.record; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // this.record cannot be written: no writer for EmptyRequest5
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a DeleteResult written by WriteTo.
    /// </summary>
    public static DeleteResult ReadFrom(BinaryReader reader)
    {
        DeleteResult result = new DeleteResult();
        // result.record cannot be read: no reader for EmptyRequest5
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
