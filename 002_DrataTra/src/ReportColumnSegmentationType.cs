namespace TortaRo.Common
{
    /// <summary>
    /// How a report column is split into sub-columns; stored as Int32.
    /// </summary>
    public enum ReportColumnSegmentationType : int
    {
        NoSegmentation = 0,
        ByDays = 1,
        ByDaysWithTotalColumn = 2,
        ByMonths = 3,
        ByMonthsWithTotalColumn = 4,
    }
}
