using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Copies a grid to the clipboard or to a text file: a title line, the header line and the
/// selected rows (all rows when no more than one is selected), the cells of a row separated by
/// tabs.
/// </summary>
internal static class ClipboardHelper
{
    /// <summary>
    /// Copies the grid as plain text.
    /// </summary>
    public static void CopyGrid(DataGridView grid, string title)
    {
        CopyGrid(grid, title, false);
    }

    /// <summary>
    /// Copies the grid as plain text and, with format, also as an HTML table that keeps the cells'
    /// fonts and colours.
    /// </summary>
    public static void CopyGrid(DataGridView grid, string title, bool withFormat)
    {
        DataObject data = new DataObject();
        data.SetData(DataFormats.UnicodeText, GetGridText(grid, title));
        if (withFormat)
        {
            data.SetData(DataFormats.Html, ToClipboardHtml(GetGridHtml(grid, title)));
        }
        Clipboard.SetDataObject(data, true);
    }

    /// <summary>
    /// Writes the grid's text into a file chosen by the user and shows where it went.
    /// </summary>
    public static void CopyToFile(DataGridView grid, string title)
    {
        string path;
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.AddExtension = true;
            dialog.DefaultExt = "txt";
            dialog.FileName = DateComboHelper.MakeSafeFileName(title, ".txt");
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            path = dialog.FileName;
        }
        File.WriteAllText(path, GetGridText(grid, title), Encoding.UTF8);
        FilePathDialog.ShowPath(path);
    }

    /// <summary>
    /// The visible columns in display order.
    /// </summary>
    private static List<DataGridViewColumn> GetColumns(DataGridView grid)
    {
        List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
        foreach (DataGridViewColumn column in grid.Columns)
        {
            if (column.Visible)
            {
                columns.Add(column);
            }
        }
        columns.Sort((first, second) => first.DisplayIndex.CompareTo(second.DisplayIndex));
        return columns;
    }

    /// <summary>
    /// The selected rows (rows holding a selected cell) in grid order, or every row when none is.
    /// </summary>
    private static List<DataGridViewRow> GetRows(DataGridView grid)
    {
        List<DataGridViewRow> rows = new List<DataGridViewRow>();
        foreach (DataGridViewRow row in grid.Rows)
        {
            if (row.Visible && !row.IsNewRow)
            {
                rows.Add(row);
            }
        }
        List<DataGridViewRow> selected = rows.FindAll(row => row.Selected || HasSelectedCell(row));
        return selected.Count > 1 ? selected : rows;
    }

    private static bool HasSelectedCell(DataGridViewRow row)
    {
        foreach (DataGridViewCell cell in row.Cells)
        {
            if (cell.Selected)
            {
                return true;
            }
        }
        return false;
    }

    internal static string GetGridText(DataGridView grid, string title)
    {
        List<DataGridViewColumn> columns = GetColumns(grid);
        StringBuilder text = new StringBuilder();
        if (!string.IsNullOrEmpty(title))
        {
            text.AppendLine(title);
        }
        List<string> header = columns.ConvertAll(column => column.HeaderText);
        text.AppendLine(string.Join("\t", header.ToArray()));
        foreach (DataGridViewRow row in GetRows(grid))
        {
            List<string> cells = columns.ConvertAll(column => CellText(row.Cells[column.Index]));
            text.AppendLine(string.Join("\t", cells.ToArray()));
        }
        return text.ToString();
    }

    private static string CellText(DataGridViewCell cell)
    {
        object value = cell.FormattedValue;
        return value == null ? string.Empty : value.ToString().Replace('\t', ' ').Replace("\r", " ").Replace("\n", " ");
    }

    private static string GetGridHtml(DataGridView grid, string title)
    {
        List<DataGridViewColumn> columns = GetColumns(grid);
        StringBuilder html = new StringBuilder();
        if (!string.IsNullOrEmpty(title))
        {
            html.Append("<p>").Append(WebUtility.HtmlEncode(title)).Append("</p>");
        }
        html.Append("<table border=\"1\" cellspacing=\"0\"><tr>");
        foreach (DataGridViewColumn column in columns)
        {
            html.Append("<th>").Append(WebUtility.HtmlEncode(column.HeaderText)).Append("</th>");
        }
        html.Append("</tr>");
        foreach (DataGridViewRow row in GetRows(grid))
        {
            html.Append("<tr>");
            foreach (DataGridViewColumn column in columns)
            {
                DataGridViewCell cell = row.Cells[column.Index];
                DataGridViewCellStyle style = cell.InheritedStyle;
                html.Append("<td style=\"");
                if (style.Font != null)
                {
                    html.Append("font-family:").Append(style.Font.FontFamily.Name).Append(";font-size:").Append(style.Font.SizeInPoints.ToString(System.Globalization.CultureInfo.InvariantCulture)).Append("pt;");
                    if (style.Font.Bold)
                    {
                        html.Append("font-weight:bold;");
                    }
                }
                html.Append("color:").Append(System.Drawing.ColorTranslator.ToHtml(style.ForeColor)).Append(";background-color:").Append(System.Drawing.ColorTranslator.ToHtml(style.BackColor)).Append(";\">");
                html.Append(WebUtility.HtmlEncode(CellText(cell))).Append("</td>");
            }
            html.Append("</tr>");
        }
        html.Append("</table>");
        return html.ToString();
    }

    /// <summary>
    /// Wraps an HTML fragment in the header of the clipboard's HTML format (byte offsets of the
    /// document and of the fragment).
    /// </summary>
    private static string ToClipboardHtml(string fragment)
    {
        const string header = "Version:0.9\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
        const string start = "<html><body><!--StartFragment-->";
        const string end = "<!--EndFragment--></body></html>";
        int headerLength = string.Format(header, 0, 0, 0, 0).Length;
        int startHtml = headerLength;
        int startFragment = startHtml + Encoding.UTF8.GetByteCount(start);
        int endFragment = startFragment + Encoding.UTF8.GetByteCount(fragment);
        int endHtml = endFragment + Encoding.UTF8.GetByteCount(end);
        return string.Format(header, startHtml, endHtml, startFragment, endFragment) + start + fragment + end;
    }
}
