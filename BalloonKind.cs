/// <summary>
/// Which window a main-window balloon message comes from.
/// </summary>
public enum BalloonKind
{
    MonthlyReport
}
