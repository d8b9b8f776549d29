/*
 * Combo-box grid column that builds its cells from a BorderedComboCell template.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

public sealed class ComboBoxColumn : DataGridViewComboBoxColumn
{
  public ComboBoxColumn()
  {
    this.CellTemplate = new BorderedComboCell();
  }
}
