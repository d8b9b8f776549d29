using System.Windows.Forms;

/// <summary>
/// Text column whose cells (VisualStyleButtonCell) draw a push button at their right edge; the
/// button width is added to the width the column sizes itself to.
/// </summary>
public sealed class AutoSizeTextColumn : DataGridViewTextBoxColumn
{
    private int buttonWidth;

    public AutoSizeTextColumn()
    {
        this.CellTemplate = new VisualStyleButtonCell();
    }

    /// <summary>
    /// DataGridView clones columns, so the width is copied by hand.
    /// </summary>
    public override object Clone()
    {
        AutoSizeTextColumn column = (AutoSizeTextColumn)base.Clone();
        column.buttonWidth = this.buttonWidth;
        return column;
    }

    public int GetButtonWidth()
    {
        return buttonWidth;
    }

    public void SetButtonWidth(int value)
    {
        buttonWidth = value;
    }
}
