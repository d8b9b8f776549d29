using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class WriteResponse : ItemBase
{
    internal CodeMessage group;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public WriteResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public WriteResponse(ResultCode mode, string description, CodeMessage group) : base(mode, description)
    {
        this.group = group;
    }

    /// <summary>
    /// The group the service created.
    /// </summary>
    public CodeMessage GetGroup()
    {
        return this.group;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.group; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.group != null);
        if (this.group != null)
        {
            writer.Write(this.group.Ordinal);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a WriteResponse written by WriteTo.
    /// </summary>
    public static WriteResponse ReadFrom(BinaryReader reader)
    {
        WriteResponse result = new WriteResponse();
        if (reader.ReadBoolean())
        {
            CodeMessage value = new CodeMessage();
            value.Ordinal = reader.ReadInt32();
            result.group = value;
        }
        else
        {
            result.group = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
