/// <summary>
/// Kind of editor a catalog import column uses.
/// </summary>
internal enum ColumnKind
{
    String = 0,
    Bool = 1,
    ComboBoxColumn = 2,
    BoolList = 3,
}
