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
        // this.reportfilter cannot be written: no writer for ReportFilter
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a FetchResult written by Serialize.
    /// </summary>
    public static FetchResult Deserialize(BinaryReader reader)
    {
        FetchResult result = new FetchResult();
        // result.reportfilter cannot be read: no reader for ReportFilter
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
