using System.Windows.Forms;

/// <summary>
/// Check box column of a tree grid; its cells (BorderedCheckBoxCell) paint only their borders on
/// marked rows.
/// </summary>
internal sealed class CheckColumn : DataGridViewCheckBoxColumn
{
    public CheckColumn()
    {
        this.CellTemplate = new BorderedCheckBoxCell();
    }
}
