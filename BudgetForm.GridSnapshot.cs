using System.Collections.Generic;

public sealed partial class BudgetForm
{
    /// <summary>
    /// Which rows of the budget grid were expanded, by the identifiers of their objects, under the
    /// root, the header and the footer branch.
    /// </summary>
    private struct GridSnapshot
    {
        public Dictionary<int, string> RootTags;
        public Dictionary<int, string> HeaderTags;
        public Dictionary<int, string> FooterTags;
        public bool HeaderExpanded;
        public bool FooterExpanded;
    }
}
