/// <summary>
/// Fixed rows of the budget grid, by row id.
/// </summary>
internal enum RowSlot
{
    Header = 0,
    Footer = 1,
}
