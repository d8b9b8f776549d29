using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class CalibrationResponse : ItemBase
{
    internal PlaceholderItem contractorrecord;
    internal string contractornote;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CalibrationResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CalibrationResponse(ResultCode mode, string description, PlaceholderItem contractorrecord) : base(mode, description)
    {
        this.contractorrecord = contractorrecord;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CalibrationResponse(ResultCode mode, string description, PlaceholderItem contractorrecord, string contractornote) : base(mode, description)
    {
        this.contractorrecord = contractorrecord;
        this.contractornote = contractornote;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.contractorrecord; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.contractorrecord != null);
        if (this.contractorrecord != null)
        {
        }
        BinaryFieldIO.WriteString(writer, this.contractornote);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a CalibrationResponse written by WriteTo.
    /// </summary>
    public static CalibrationResponse ReadFrom(BinaryReader reader)
    {
        CalibrationResponse result = new CalibrationResponse();
        if (reader.ReadBoolean())
        {
            PlaceholderItem value = new PlaceholderItem();
            result.contractorrecord = value;
        }
        else
        {
            result.contractorrecord = null;
        }
        result.contractornote = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
