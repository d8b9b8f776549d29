using System.Globalization;
using System.Windows.Forms;

/// <summary>
/// Row header cell that shows the row's number, counted from 1.
/// </summary>
internal sealed class RowHeaderCell : DataGridViewRowHeaderCell
{
    protected override object GetValue(int rowIndex)
    {
        if (rowIndex < 0)
        {
            return base.GetValue(rowIndex);
        }
        return (rowIndex + 1).ToString(CultureInfo.CurrentCulture);
    }
}
