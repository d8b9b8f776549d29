/// <summary>
/// The running totals of one item row of EntryForm's detail tree, with the item they belong to.
/// </summary>
internal sealed class CachedCode : PeriodTotals
{
    private ItemDetails details;

    public CachedCode(ItemDetails details)
    {
        this.details = details;
    }

    /// <summary>
    /// Returns the item whose totals these are.
    /// </summary>
    public ItemDetails GetDetails()
    {
        return this.details;
    }
}
