/// <summary>
/// What a picker row holds: nothing, a group node or an item.
/// </summary>
internal enum SelectionKind
{
    None = 0,
    Node = 1,
    Item = 2,
}
