using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class FetchResult : ItemBase
{
    internal ReportFilter reportfilter;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FetchResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public FetchResult(ResultCode mode, string description, ReportFilter reportfilter) : base(mode, description)
    {
        this.reportfilter = reportfilter;
    }

    /// <summary>
    /// Returns the report filter.
    /// </summary>
    public ReportFilter GetFilter()
    {
        return this.reportfilter;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.reportfilter; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.reportfilter != null);
        if (this.reportfilter != null)
        {
            writer.Write(this.reportfilter.IsEnabled);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Name);
            writer.Write(this.reportfilter.Priority);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Description);
            BinaryFieldIO.WriteNullableInt(writer, this.reportfilter.Limit);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Prefix);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Suffix);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Title);
            BinaryFieldIO.WriteString(writer, this.reportfilter.Notes);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a FetchResult written by Serialize.
    /// </summary>
    public static FetchResult Deserialize(BinaryReader reader)
    {
        FetchResult result = new FetchResult();
        if (reader.ReadBoolean())
        {
            ReportFilter value = new ReportFilter();
            value.IsEnabled = reader.ReadBoolean();
            value.Name = BinaryFieldIO.ReadString(reader);
            value.Priority = reader.ReadInt32();
            value.Description = BinaryFieldIO.ReadString(reader);
            value.Limit = BinaryFieldIO.ReadNullableInt(reader);
            value.Prefix = BinaryFieldIO.ReadString(reader);
            value.Suffix = BinaryFieldIO.ReadString(reader);
            value.Title = BinaryFieldIO.ReadString(reader);
            value.Notes = BinaryFieldIO.ReadString(reader);
            result.reportfilter = value;
        }
        else
        {
            result.reportfilter = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
