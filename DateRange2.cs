using System;
using System.IO;

/// <summary>
/// Record carried inside the messages: a period from Start to End of a period type.
/// </summary>
public sealed class DateRange2
{
    internal System.DateTime Start;
    internal System.DateTime End;
    internal TortaRo.Common.PeriodType Period;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DateRange2()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DateRange2(System.DateTime start, System.DateTime end, TortaRo.Common.PeriodType periodType)
    {
        this.Start = start;
        this.End = end;
        this.Period = periodType;
    }

    /// <summary>
    /// Returns the start.
    /// </summary>
    public System.DateTime GetStart()
    {
        return this.Start;
    }

    /// <summary>
    /// Returns the end.
    /// </summary>
    public System.DateTime GetEnd()
    {
        return this.End;
    }

    /// <summary>
    /// Returns the period type.
    /// </summary>
    public TortaRo.Common.PeriodType GetPeriodType()
    {
        return this.Period;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Start.ToBinary());
        writer.Write(this.End.ToBinary());
        writer.Write((int)this.Period);
    }

    /// <summary>
    /// Reads a DateRange2 written by WriteTo.
    /// </summary>
    public static DateRange2 ReadFrom(BinaryReader reader)
    {
        DateRange2 result = new DateRange2();
        result.Start = System.DateTime.FromBinary(reader.ReadInt64());
        result.End = System.DateTime.FromBinary(reader.ReadInt64());
        result.Period = (TortaRo.Common.PeriodType)reader.ReadInt32();
        return result;
    }
}
