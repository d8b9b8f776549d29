/// <summary>
/// Kind of a grid row.
/// </summary>
internal enum RowKind
{
    None = 0,
    Balance = 1,
    Header = 2,
    Footer = 3,
    Group = 4,
}
