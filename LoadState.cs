using System.Collections.Generic;

/// <summary>
/// The detail tree's state that EntryForm keeps across a reload: the ids of the expanded node rows
/// and the row and column role of the current cell.
/// </summary>
internal struct LoadState
{
    public Dictionary<int, string> ExpandedKeys;
    public int SelectedId;
    public SelectionKind Kind;
    public SelectionColumn Column;
}
