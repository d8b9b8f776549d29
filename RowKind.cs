/// <summary>
/// Kind of a grid row.
/// </summary>
internal enum RowKind
{
    None = 0,
    Header = 1,
    Footer = 2,
}
