using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class DateRange2
{
    internal System.DateTime start;
    internal System.DateTime end;
    internal TortaRo.Common.PeriodType periodType;
    internal TortaRo.Common.PeriodType hosValue;
    internal System.DateTime hoqValue;
    internal System.DateTime horValue;
    internal System.DateTime from;
    internal System.DateTime to;
    internal System.DateTime Start;
    internal System.DateTime End;
    internal TortaRo.Common.PeriodType Period;
    internal System.DateTime Date1;
    internal System.DateTime Date2;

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
        this.start = start;
        this.end = end;
        this.periodType = periodType;
    }

    /// <summary>
    /// Returns the start.
    /// </summary>
    public System.DateTime GetStart()
    {
        return this.start;
    }

    /// <summary>
    /// Returns the end.
    /// </summary>
    public System.DateTime GetEnd()
    {
        return this.end;
    }

    /// <summary>
    /// Returns the period type.
    /// </summary>
    public TortaRo.Common.PeriodType GetPeriodType()
    {
        return this.periodType;
    }

    /// <summary>
    /// Returns the hos value.
    /// </summary>
    public TortaRo.Common.PeriodType hos()
    {
        return this.hosValue;
    }

    /// <summary>
    /// Returns the hoq value.
    /// </summary>
    public System.DateTime hoq()
    {
        return this.hoqValue;
    }

    /// <summary>
    /// Returns the hor value.
    /// </summary>
    public System.DateTime hor()
    {
        return this.horValue;
    }

    /// <summary>
    /// Returns the from.
    /// </summary>
    public System.DateTime GetFrom()
    {
        return this.from;
    }

    /// <summary>
    /// Returns the to.
    /// </summary>
    public System.DateTime GetTo()
    {
        return this.to;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.start.ToBinary());
        writer.Write(this.end.ToBinary());
        writer.Write((int)this.periodType);
        writer.Write((int)this.hosValue);
        writer.Write(this.hoqValue.ToBinary());
        writer.Write(this.horValue.ToBinary());
        writer.Write(this.from.ToBinary());
        writer.Write(this.to.ToBinary());
        writer.Write(this.Start.ToBinary());
        writer.Write(this.End.ToBinary());
        writer.Write((int)this.Period);
        writer.Write(this.Date1.ToBinary());
        writer.Write(this.Date2.ToBinary());
    }

    /// <summary>
    /// Reads a DateRange2 written by WriteTo.
    /// </summary>
    public static DateRange2 ReadFrom(BinaryReader reader)
    {
        DateRange2 result = new DateRange2();
        result.start = System.DateTime.FromBinary(reader.ReadInt64());
        result.end = System.DateTime.FromBinary(reader.ReadInt64());
        result.periodType = (TortaRo.Common.PeriodType)reader.ReadInt32();
        result.hosValue = (TortaRo.Common.PeriodType)reader.ReadInt32();
        result.hoqValue = System.DateTime.FromBinary(reader.ReadInt64());
        result.horValue = System.DateTime.FromBinary(reader.ReadInt64());
        result.from = System.DateTime.FromBinary(reader.ReadInt64());
        result.to = System.DateTime.FromBinary(reader.ReadInt64());
        result.Start = System.DateTime.FromBinary(reader.ReadInt64());
        result.End = System.DateTime.FromBinary(reader.ReadInt64());
        result.Period = (TortaRo.Common.PeriodType)reader.ReadInt32();
        result.Date1 = System.DateTime.FromBinary(reader.ReadInt64());
        result.Date2 = System.DateTime.FromBinary(reader.ReadInt64());
        return result;
    }
}
