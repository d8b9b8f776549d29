/// <summary>
/// The search criteria.
/// </summary>
public sealed class SearchCriteria2
{
    /// <summary>
    /// Public fields, with no checks on what is assigned to them.
    /// </summary>
    public Listing Context;
    public EditMode2 Filter;

    public SearchCriteria2()
    {
    }
}
