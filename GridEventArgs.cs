using DrataTra;

/// <summary>
/// Names the row a tree grid has just collapsed (RecordGrid.AddCollapsedHandler).
/// </summary>
internal sealed class GridEventArgs : NodeHolder {
    public GridEventArgs(TreeGridRow row) : base(row) {
    }
}
