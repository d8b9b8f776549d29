/// <summary>
/// Which summary a budget summary window shows: a template page (batch) or a listing (ledger),
/// each in its plain and its alternative (Alt) view.
/// </summary>
internal enum BudgetPeriod
{
    Batch = 0,
    Ledger = 1,
    BatchAlt = 2,
    LedgerAlt = 3,
}
