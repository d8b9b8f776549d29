using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class EventResult : ItemBase
{
    internal FaultDetail detail;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EventResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public EventResult(ResultCode mode, string description, FaultDetail detail) : base(mode, description)
    {
        this.detail = detail;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.detail; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.detail != null);
        if (this.detail != null)
        {
            this.detail.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a EventResult written by Write.
    /// </summary>
    public static EventResult Read(BinaryReader reader)
    {
        EventResult result = new EventResult();
        result.detail = reader.ReadBoolean() ? FaultDetail.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
