public sealed partial class BudgetForm
{
    /// <summary>
    /// Which kind of window a BudgetForm is: a period record (OpenRecord), a batch or ledger
    /// summary (ShowBatch, ShowLedger and their Alt forms) or a budget / detail document
    /// (OpenOrActivate, ShowDocument).
    /// </summary>
    private enum ViewMode
    {
        Period,
        Summary,
        Budget,
    }
}
