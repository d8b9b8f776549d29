using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class StatusResponse : ItemBase
{
    internal DefaultBlob defaultblob;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public StatusResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public StatusResponse(ResultCode mode, string description, DefaultBlob defaultblob) : base(mode, description)
    {
        this.defaultblob = defaultblob;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.defaultblob; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.defaultblob != null);
        if (this.defaultblob != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a StatusResponse written by WriteTo.
    /// </summary>
    public static StatusResponse ReadFrom(BinaryReader reader)
    {
        StatusResponse result = new StatusResponse();
        if (reader.ReadBoolean())
        {
            DefaultBlob value = new DefaultBlob();
            result.defaultblob = value;
        }
        else
        {
            result.defaultblob = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
