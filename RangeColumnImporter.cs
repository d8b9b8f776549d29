using System;

/// <summary>
/// Reads the line's date, which must fall in the year (Include) or month (Exclude) that starts at the given date.
/// </summary>
internal sealed class RangeColumnImporter : ColumnImporter
{
    private RangeKind kind;
    private DateTime start;

    public RangeColumnImporter(int position, DetailRecord options, RangeKind kind, DateTime start) : base(position, options)
    {
        this.kind = kind;
        this.start = start;
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        DateTime date;
        if (!DateTime.TryParse(GetField(fields), out date))
        {
            return UiText.FileLineInvalidDate();
        }
        // Include takes the dates of the year that starts at start, Exclude only those of its month.
        DateTime end = this.kind == RangeKind.Include ? this.start.AddYears(1) : this.start.AddMonths(1);
        if (date.Date < this.start || date.Date >= end)
        {
            return UiText.FileLineDateOutOfRange();
        }
        line.CreatedAt = date.Date;
        return null;
    }
}
