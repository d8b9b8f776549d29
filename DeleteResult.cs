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
        writer.Write(this.record != null);
        if (this.record != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a DeleteResult written by WriteTo.
    /// </summary>
    public static DeleteResult ReadFrom(BinaryReader reader)
    {
        DeleteResult result = new DeleteResult();
        if (reader.ReadBoolean())
        {
            EmptyRequest5 value = new EmptyRequest5();
            result.record = value;
        }
        else
        {
            result.record = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
