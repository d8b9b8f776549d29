/// <summary>
/// Which window a main-window balloon message comes from.
/// </summary>
internal enum BalloonKind
{
    MonthlyReport
}
