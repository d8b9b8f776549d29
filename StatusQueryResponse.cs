using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class StatusQueryResponse : ItemBase
{
    internal LimitMessage entity;
    internal string displayname;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public StatusQueryResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public StatusQueryResponse(ResultCode mode, string description, LimitMessage entity) : base(mode, description)
    {
        this.entity = entity;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public StatusQueryResponse(ResultCode mode, string description, LimitMessage entity, string displayname) : base(mode, description)
    {
        this.entity = entity;
        this.displayname = displayname;
    }

    /// <summary>
    /// Returns the record.
    /// </summary>
    public int GetRecord()
    {
        return this.entity.GetLimit();
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.entity; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.entity != null);
        if (this.entity != null)
        {
            writer.Write(this.entity.limit);
        }
        BinaryFieldIO.WriteString(writer, this.displayname);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a StatusQueryResponse written by WriteTo.
    /// </summary>
    public static StatusQueryResponse ReadFrom(BinaryReader reader)
    {
        StatusQueryResponse result = new StatusQueryResponse();
        if (reader.ReadBoolean())
        {
            LimitMessage value = new LimitMessage();
            value.limit = reader.ReadInt32();
            result.entity = value;
        }
        else
        {
            result.entity = null;
        }
        result.displayname = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
