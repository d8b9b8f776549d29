using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class SensorReport : ItemBase
{
    internal Record record;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SensorReport()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SensorReport(ResultCode mode, string description, Record record) : base(mode, description)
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
            this.record.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a SensorReport written by WriteTo.
    /// </summary>
    public static SensorReport ReadFrom(BinaryReader reader)
    {
        SensorReport result = new SensorReport();
        result.record = reader.ReadBoolean() ? Record.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
