/// <summary>
/// The column of the detail tree whose cell was current when EntryForm saved its selection.
/// </summary>
internal enum SelectionColumn
{
    None,
    Group,
    Inflow,
    Date,
    Amount,
    Balance
}
