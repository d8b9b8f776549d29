using System;

/// <summary>
/// Grid cell that draws a themed push button at its right edge over the normal text content; the
/// button state follows the mouse.
/// </summary>
public sealed class VisualStyleButtonCell :  System.Windows.Forms.DataGridViewTextBoxCell
{
	/// <summary>
	/// Current visual state of the button; only the mouse handlers change it, and Paint reads it.
	/// </summary>
	private System.Windows.Forms.VisualStyles.VisualStyleElement buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Normal;

	public VisualStyleButtonCell() : base()
	{
	}

	protected override void  OnMouseDown(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Pressed;
		// The state change shows only after a repaint, so the cell is invalidated before the base
		// handler runs.
		this.DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
		base.OnMouseDown(e);
	}

	protected override void  OnMouseUp(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Normal;
		this.DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
		base.OnMouseUp(e);
	}

	protected override void  OnMouseLeave(int rowIndex)
	{
		buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Normal;
		this.DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
		base.OnMouseLeave(rowIndex);
	}

	protected override void  OnMouseEnter(int rowIndex)
	{
		buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Hot;
		this.DataGridView.InvalidateCell(this.ColumnIndex, rowIndex);
		base.OnMouseEnter(rowIndex);
	}

	protected override void  OnMouseMove(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		buttonElement = System.Windows.Forms.VisualStyles.VisualStyleElement.Button.PushButton.Hot;
		this.DataGridView.InvalidateCell(e.ColumnIndex, e.RowIndex);
		base.OnMouseMove(e);
	}

	/// <summary>
	/// Every mouse override returns true so the row is unshared; a shared row has one cell instance
	/// for many rows, and the per-cell button state would otherwise leak across rows.
	/// </summary>
	protected override bool MouseEnterUnsharesRow(int rowIndex)
	{
		return true;
	}

	protected override bool MouseMoveUnsharesRow(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		return true;
	}

	protected override bool MouseLeaveUnsharesRow(int rowIndex)
	{
		return true;
	}

	protected override bool MouseDownUnsharesRow(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		return true;
	}

	protected override bool MouseClickUnsharesRow(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		return true;
	}

	protected override bool MouseDoubleClickUnsharesRow(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		return true;
	}

	protected override bool MouseUpUnsharesRow(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
		return true;
	}

	protected override void  Paint(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipBounds, System.Drawing.Rectangle cellBounds, int rowIndex, System.Windows.Forms.DataGridViewElementStates cellState, object value, object formattedValue, System.String errorText, System.Windows.Forms.DataGridViewCellStyle cellStyle, System.Windows.Forms.DataGridViewAdvancedBorderStyle advancedBorderStyle, System.Windows.Forms.DataGridViewPaintParts paintParts)
	{
		// Without visual styles the cell paints as plain text with no button.
		if (!System.Windows.Forms.Application.RenderWithVisualStyles)
		{
			base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
			return ;
		}
		base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, formattedValue, errorText, cellStyle, advancedBorderStyle, paintParts);
		System.Windows.Forms.VisualStyles.VisualStyleRenderer renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(buttonElement);
		// Assumes the owning column is an AutoSizeTextColumn; in any other column type this cast
		// throws.
		AutoSizeTextColumn column = (AutoSizeTextColumn) (this.DataGridView.Columns[this.ColumnIndex]);
		// The button is inset by one pixel top, bottom and right. For example, a cell at X 100,
		// width 80 and button width 20 gives a button from X 159 that is 18 wide.
		System.Drawing.Rectangle buttonrect = new System.Drawing.Rectangle(cellBounds.X + cellBounds.Width - 1 - column.GetButtonWidth(), cellBounds.Y + 1, column.GetButtonWidth() - 2, cellBounds.Height - 2);
		renderer.DrawBackground(graphics, buttonrect, clipBounds);
	}

	protected override System.Drawing.Size GetPreferredSize(System.Drawing.Graphics graphics, System.Windows.Forms.DataGridViewCellStyle cellStyle, int rowIndex, System.Drawing.Size constraintSize)
	{
		System.Drawing.Size s = base.GetPreferredSize(graphics, cellStyle, rowIndex, constraintSize);
		// The preferred width adds the button width so auto-sizing leaves room for text beside the
		// button.
		s.Width += ((AutoSizeTextColumn) (this.DataGridView.Columns[this.ColumnIndex])).GetButtonWidth();
		return s;
	}

	/// <summary>
	/// Left empty, so clicking the cell does not raise the base click behaviour.
	/// </summary>
	protected override void  OnMouseClick(System.Windows.Forms.DataGridViewCellMouseEventArgs e)
	{
	}
}
