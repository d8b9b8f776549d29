using System;
using System.IO;

/// <summary>
/// A period block of a report: its id (the order the report's columns refer to), its name and
/// the stored value of its period type.
/// </summary>
public sealed class ColumnInfo
{
    internal int Id;
    internal string Name;
    internal int PeriodTypeValue;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnInfo()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnInfo(int id, string name, int periodTypeValue)
    {
        this.Id = id;
        this.Name = name;
        this.PeriodTypeValue = periodTypeValue;
    }

    /// <summary>
    /// Returns the stored period type value.
    /// </summary>
    public int GetKind()
    {
        return this.PeriodTypeValue;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.Name;
    }

    /// <summary>
    /// Returns the id, by which the report's columns refer to the block.
    /// </summary>
    public int GetOrder()
    {
        return this.Id;
    }

    /// <summary>
    /// Returns the period type.
    /// </summary>
    public TortaRo.Common.PeriodType GetPeriodType()
    {
        return (TortaRo.Common.PeriodType)this.PeriodTypeValue;
    }

    /// <summary>
    /// Returns the period type value.
    /// </summary>
    public int GetPeriodTypeValue()
    {
        return this.PeriodTypeValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.Id;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Id);
        BinaryFieldIO.WriteString(writer, this.Name);
        writer.Write(this.PeriodTypeValue);
    }

    /// <summary>
    /// Reads a ColumnInfo written by WriteTo.
    /// </summary>
    public static ColumnInfo ReadFrom(BinaryReader reader)
    {
        ColumnInfo result = new ColumnInfo();
        result.Id = reader.ReadInt32();
        result.Name = BinaryFieldIO.ReadString(reader);
        result.PeriodTypeValue = reader.ReadInt32();
        return result;
    }

    /// <summary>
    /// Returns the stored value of a period type.
    /// </summary>
    public static int ToPeriodValue(TortaRo.Common.PeriodType periodType)
    {
        return (int)periodType;
    }

    /// <summary>
    /// True when the value names a period type.
    /// </summary>
    public static bool IsValidPeriodType(int value)
    {
        return Enum.IsDefined(typeof(TortaRo.Common.PeriodType), value);
    }

    /// <summary>
    /// True when the value names a report tier.
    /// </summary>
    public static bool IsValidKind(int kind)
    {
        return Enum.IsDefined(typeof(DataTier), kind);
    }
}
