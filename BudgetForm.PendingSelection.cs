public sealed partial class BudgetForm
{
    /// <summary>
    /// The selected cell of the budget grid, recorded by the ids of its row's object and column so
    /// it can be selected again after a reload. -5 means unset; AccountId -1 and -2 name the header
    /// and footer rows, ColumnId -1 to -3 the id, name and total columns. IsGroup marks a row under
    /// the footer branch.
    /// </summary>
    private struct PendingSelection
    {
        public int AccountId;
        public int CategoryId;
        public int ReportId;
        public int ItemNumber;
        public int ColumnId;
        public bool IsGroup;
    }
}
