using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Find in a grid: a small modeless window that looks for a text in the grid's cells, going on
/// from the current cell, and makes the cell found current.
/// </summary>
internal static class GridFinder
{
    /// <summary>
    /// Opens the find window for a grid.
    /// </summary>
    public static void Show(DataGridView grid)
    {
        FinderWindow finder = new FinderWindow(grid);
        finder.Show(grid.FindForm());
    }

    /// <summary>
    /// Selects every row of a grid.
    /// </summary>
    public static void SelectAllRows(DataGridView grid)
    {
        grid.SelectAll();
    }

    /// <summary>
    /// Returns the first visible cell after the current cell (row by row, wrapping round) whose
    /// formatted text contains the text, ignoring case; null when there is none.
    /// </summary>
    public static DataGridViewCell FindNext(DataGridView grid, string text)
    {
        if (string.IsNullOrEmpty(text) || grid.Rows.Count == 0 || grid.Columns.Count == 0)
        {
            return null;
        }
        int columns = grid.Columns.Count;
        int total = grid.Rows.Count * columns;
        int start = grid.CurrentCell == null ? -1 : grid.CurrentCell.RowIndex * columns + grid.CurrentCell.ColumnIndex;
        for (int step = 1; step <= total; step++)
        {
            int position = (start + step + total) % total;
            DataGridViewCell cell = grid.Rows[position / columns].Cells[position % columns];
            if (!cell.Visible)
            {
                continue;
            }
            object value = cell.FormattedValue;
            if (value != null && value.ToString().IndexOf(text, StringComparison.CurrentCultureIgnoreCase) >= 0)
            {
                return cell;
            }
        }
        return null;
    }

    /// <summary>
    /// The find window: a text box and a find-next button.
    /// </summary>
    private sealed class FinderWindow : Form
    {
        private readonly DataGridView grid;
        private readonly TextBox findTextBox;
        private readonly Button findButton;

        public FinderWindow(DataGridView grid)
        {
            this.grid = grid;
            this.Text = UiText.Find();
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.ClientSize = new Size(300, 36);
            findTextBox = new TextBox();
            findTextBox.Location = new Point(8, 8);
            findTextBox.Width = 190;
            findButton = new Button();
            findButton.Location = new Point(206, 6);
            findButton.Width = 86;
            findButton.Text = UiText.GetFindText();
            findButton.Click += (sender, e) => FindNextClick();
            this.AcceptButton = findButton;
            this.Controls.Add(findTextBox);
            this.Controls.Add(findButton);
        }

        private void FindNextClick()
        {
            DataGridViewCell cell = FindNext(grid, findTextBox.Text);
            if (cell == null)
            {
                MessageBox.Show(this, UiText.GetNotFoundMessage(), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            grid.CurrentCell = cell;
        }
    }
}
