/*
 * Text box column whose new cells are copied from BorderedTextCell.
 */
using System.Windows.Forms;
using TortaRo.Common;

public sealed class CustomTextColumn : DataGridViewTextBoxColumn
{
	public CustomTextColumn()
	{
		base.CellTemplate = new BorderedTextCell();
	}
}
