/// <summary>
/// Period and grouping a budget or register view shows.
/// </summary>
internal enum BudgetPeriod
{
    Payment = 0,
    Collection = 1,
    PayAndExpenditure = 2,
    Bill = 3,
    PeriodOpen = 4,
    ProfileOpen = 5,
    PeriodClosed = 6,
    ProfileClosed = 7,
    ByDate = 8,
    ByDateRange = 9,
    ByPage = 10,
    ByListing = 11,
    Batch = 12,
    Ledger = 13,
    BatchAlt = 14,
    LedgerAlt = 15,
    PageTotal = 16,
    ListingTotal = 17,
    Page = 18,
    Listing = 19,
}
