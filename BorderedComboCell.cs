/*
 * Paints a combo box cell normally unless its row is marked, in which case it draws only a
 * background and grid lines. Paint finds the row's TreeIndentCell in column 0, asks it for the
 * owning TreeGridRow and checks IsMarked; any missing link falls back to the base painting.
 */
using System.Windows.Forms;

public sealed class BorderedComboCell : DataGridViewComboBoxCell
{
    public BorderedComboCell()
    {
    }

    protected override void Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
    {
        TreeIndentCell dataRow = this.DataGridView[0, this.RowIndex] as TreeIndentCell;
        if (dataRow == null)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }
        TreeGridRow employee = dataRow.GetOwningRow();
        if (employee == null)
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }
        if (!employee.IsMarked())
        {
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, elementState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
            return;
        }
        // For a marked row the value, dropdown button and error icon are not drawn; the display
        // rectangle is filled with the grid's default back color, hiding the cell content.
        System.Drawing.Rectangle cellDisplayRectangle = this.DataGridView.GetCellDisplayRectangle(this.ColumnIndex, this.RowIndex, false);
        using (var solidBrush = new System.Drawing.SolidBrush(this.DataGridView.DefaultCellStyle.BackColor))
        {
            graphics.FillRectangle(solidBrush, cellDisplayRectangle);
        }
        // BorderWidths returns the border thickness as a rectangle whose Width is the right border
        // and Height the bottom border, and each line below is drawn that many pixels thick.
        System.Drawing.Rectangle borderWidth = this.BorderWidths(advancedBorderStyle);
        int bottomBorder = borderWidth.Height;
        int rightBorder = borderWidth.Width;
        // Only the last column gets a right-hand line; with 1-pixel borders it runs at Right - 1
        // from Top down to Bottom - 2, stopping short of the bottom line.
        if (this.ColumnIndex == (this.DataGridView.Columns.Count - 1))
        {
            using (var solidBrush1 = new System.Drawing.SolidBrush(this.DataGridView.GridColor))
            {
                using (var pen = new System.Drawing.Pen(solidBrush1, rightBorder))
                    graphics.DrawLine(pen,
                        cellDisplayRectangle.Right - rightBorder, cellDisplayRectangle.Top, cellDisplayRectangle.Right - rightBorder,
                        cellDisplayRectangle.Bottom - bottomBorder - rightBorder);
            }
        }

        // Every marked cell gets a bottom line across its full width at Bottom minus the bottom
        // border width.
        using (var solidBrush2 = new System.Drawing.SolidBrush(this.DataGridView.GridColor))
        {
            using (var pen2 = new System.Drawing.Pen(solidBrush2, bottomBorder))
                graphics.DrawLine(pen2, cellDisplayRectangle.Left, cellDisplayRectangle.Bottom - bottomBorder,
                    cellDisplayRectangle.Right, cellDisplayRectangle.Bottom - bottomBorder);
        }
    }

    protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
    {
        // F2 is flagged as handled before the base cell sees the event, so handlers that check
        // Handled treat the key as already used.
        if (e.KeyCode == Keys.F2)
        {
            e.Handled = true;
        }
        base.OnKeyDown(e, rowIndex);
    }
}
