using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Text cell that, on rows marked through the column 0 tree cell, replaces its border with a
/// grid-coloured bottom line and a side line.
/// </summary>
public class BorderedTextCell : DataGridViewTextBoxCell
{
    public BorderedTextCell()
    {
    }

    protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        // Guard: if neither the current cell nor the cell in column 0 of this
        // row is a tree indent cell, fall back to the default paint.
        TreeIndentCell cellAtCol0 = null;
        if (this is TreeIndentCell)
        {
            cellAtCol0 = this as TreeIndentCell;
        }
        if (cellAtCol0 == null)
        {
            // Cells in other columns find the row's tree cell in column 0; if that cell is not a
            // TreeIndentCell, default painting is used.
            var tmp = this.DataGridView[0, this.RowIndex];
            cellAtCol0 = tmp as TreeIndentCell;
        }
        if (cellAtCol0 == null)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }

        // A tree cell without an owning row cannot say whether the row is marked, so default
        // painting applies.
        TreeGridRow rowData = cellAtCol0.GetOwningRow();
        if (rowData == null)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }

        // Draw the custom border for marked rows; fall back otherwise.
        if (!rowData.IsMarked())
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }

        // Last column gets the default rendering (no synthetic bottom line).
        if (this.ColumnIndex == this.DataGridView.Columns.Count - 1)
        {
            // The last column keeps its normal border.
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }

        // Suppress the cell's own border and draw our synthetic bottom line,
        // plus a side border tinted by the current selection state.
        paintParts &= ~DataGridViewPaintParts.Border;
        // Content is painted first with the border part removed, so the lines drawn next are not
        // painted over by the default border.
        base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);

        // Lines use the cell's display rectangle, not cellBounds, so they follow the visible part
        // of the cell.
        Rectangle displayRect = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
        Rectangle wi = this.BorderWidths(advancedBorderStyle);
        // Pen widths come from this cell's border widths; with a 1-pixel border the bottom line
        // sits 1 pixel above the bottom edge.
        int borderH = wi.Height;
        int borderW = wi.Width;

        using (SolidBrush gridBrush = new SolidBrush(this.DataGridView.GridColor))
        using (Pen bottomPen = new Pen(gridBrush, borderH))
        {
            graphics.DrawLine(bottomPen,
                displayRect.Left, displayRect.Bottom - borderH,
                displayRect.Right, displayRect.Bottom - borderH);
        }

        // Only the first selected row is checked, so with several rows selected only that one gets
        // the selection tint.
        if (this.DataGridView.SelectedRows.Count > 0 &&
            this.DataGridView.SelectedRows[0].Index == this.RowIndex)
        {
            // Selected row: tint side border with selection back colour.
            using (SolidBrush selBrush = new SolidBrush(this.DataGridView.DefaultCellStyle.SelectionBackColor))
            using (Pen sidePen = new Pen(selBrush, borderW))
            {
                // The side line stops above the bottom line so it does not cover it.
                graphics.DrawLine(sidePen,
                    displayRect.Right - borderW, displayRect.Top,
                    displayRect.Right - borderW, displayRect.Bottom - borderH - borderW);
            }
        }
        else
        {
            // Unselected row: tint side border with default back colour so it
            // visually disappears.
            using (SolidBrush defBrush = new SolidBrush(this.DataGridView.DefaultCellStyle.BackColor))
            using (Pen sidePen = new Pen(defBrush, borderW))
            {
                graphics.DrawLine(sidePen,
                    displayRect.Right - borderW, displayRect.Top,
                    displayRect.Right - borderW, displayRect.Bottom - borderH - borderW);
            }
        }
    }
}
