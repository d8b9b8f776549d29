/// <summary>
/// A group's row under the header branch of the budget grid and its twin under the footer branch
/// (null when the grid has no footer).
/// </summary>
internal struct RowPair
{
    public TreeGridRow HeaderBranch;
    public TreeGridRow FooterBranch;
}
