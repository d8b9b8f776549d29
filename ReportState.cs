/// <summary>
/// What the dashboard's status line shows for the month's report.
/// </summary>
internal enum ReportState
{
    Hidden,
    Enabled,
    Published,
    Locked,
    Default,
}
