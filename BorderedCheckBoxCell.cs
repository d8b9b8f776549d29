/*
 * Paints a grid check box cell normally unless its row is marked. A marked row gets only the
 * background and grid lines, with no check box. The row is found through the TreeIndentCell in
 * column 0 of the same row.
 */
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A check box cell that paints only its grid borders on marked tree rows.
/// </summary>
public sealed class BorderedCheckBoxCell : DataGridViewCheckBoxCell
{
	public BorderedCheckBoxCell()
	{
	}

	protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates cellState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
	{
		// Rows without a TreeIndentCell in the first column, or whose owning row is not marked,
		// fall back to base painting.
		TreeIndentCell indentCell = DataGridView[0, RowIndex] as TreeIndentCell;
		TreeGridRow row = indentCell == null ? null : indentCell.GetOwningRow();
		if (row == null || !row.IsMarked())
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			return;
		}

		Rectangle bounds = DataGridView.GetCellDisplayRectangle(ColumnIndex, RowIndex, false);
		using (SolidBrush background = new SolidBrush(DataGridView.DefaultCellStyle.BackColor))
		{
			graphics.FillRectangle(background, bounds);
		}

		Rectangle borders = BorderWidths(advancedBorderStyle);
		int bottomWidth = borders.Height;
		int rightWidth = borders.Width;

		// Only the last column draws its right border, and the line stops above the bottom border.
		// With 1-pixel borders and a bottom of 40, it ends at 38.
		if (ColumnIndex == DataGridView.Columns.Count - 1)
		{
			using (SolidBrush gridBrush = new SolidBrush(DataGridView.GridColor))
			using (Pen rightPen = new Pen(gridBrush, rightWidth))
			{
				graphics.DrawLine(rightPen, bounds.Right - rightWidth, bounds.Top, bounds.Right - rightWidth, bounds.Bottom - bottomWidth - rightWidth);
			}
		}

		using (SolidBrush gridBrush = new SolidBrush(DataGridView.GridColor))
		using (Pen bottomPen = new Pen(gridBrush, bottomWidth))
		{
			graphics.DrawLine(bottomPen, bounds.Left, bounds.Bottom - bottomWidth, bounds.Right, bounds.Bottom - bottomWidth);
		}
	}

	protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
	{
		if (e.KeyCode == Keys.F2)
			e.Handled = true;
		base.OnKeyDown(e, rowIndex);
	}
}
