/// <summary>
/// Fixed rows of the budget grid, by row id.
/// </summary>
internal enum RowSlot
{
    Header = -1,
    Footer = -2,
}
