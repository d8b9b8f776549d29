/// <summary>
/// The running totals of one report node row of EntryForm's detail tree.
/// </summary>
internal sealed class DataWrapper : PeriodTotals
{
    private ReportNode node;

    public DataWrapper(ReportNode node)
    {
        this.node = node;
    }
}
