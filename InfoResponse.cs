using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class InfoResponse : ItemBase
{
    internal ImportRecord erroritem;
    internal string errortext;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public InfoResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public InfoResponse(ResultCode mode, string description, ImportRecord erroritem) : base(mode, description)
    {
        this.erroritem = erroritem;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public InfoResponse(ResultCode mode, string description, ImportRecord erroritem, string errortext) : base(mode, description)
    {
        this.erroritem = erroritem;
        this.errortext = errortext;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.erroritem; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.erroritem != null);
        if (this.erroritem != null)
        {
            this.erroritem.WriteTo(writer);
        }
        BinaryFieldIO.WriteString(writer, this.errortext);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a InfoResponse written by WriteTo.
    /// </summary>
    public static InfoResponse ReadFrom(BinaryReader reader)
    {
        InfoResponse result = new InfoResponse();
        result.erroritem = reader.ReadBoolean() ? ImportRecord.ReadFrom(reader) : null;
        result.errortext = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
