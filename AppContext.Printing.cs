using System;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Printing, print preview, export and copying of grids.
/// </summary>
internal static partial class AppContext
{
    /// <summary>
    /// A print document of the grid, laid out by GridImageRenderer with the print settings; each
    /// print run (also from the preview) starts on page one.
    /// </summary>
    private static PrintDocument CreateGridDocument(DataGridView grid, string title)
    {
        PrintDocument document = new PrintDocument();
        document.DocumentName = title;
        GridImageRenderer[] renderer = new GridImageRenderer[1];
        document.BeginPrint += (sender, e) =>
        {
            renderer[0] = new GridImageRenderer(grid, title,
                TortaRo.Presentation.Properties.Settings.Default.PrintRowHeaderOnEveryPage,
                TortaRo.Presentation.Properties.Settings.Default.ColoredPrint);
        };
        document.PrintPage += (sender, e) =>
        {
            e.HasMorePages = renderer[0].RenderPage(e.Graphics, e.MarginBounds, grid.Font);
        };
        return document;
    }

    /// <summary>
    /// Prints the grid after the print dialog. Printer problems are shown to the user rather than
    /// thrown.
    /// </summary>
    public static void PrintGrid(DataGridView grid, string title)
    {
        using (PrintDocument document = CreateGridDocument(grid, title))
        using (PrintDialog dialog = new PrintDialog())
        {
            dialog.Document = document;
            dialog.UseEXDialog = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    document.Print();
                }
                catch (InvalidPrinterException ex)
                {
                    ShowError(string.Format(UiText.PrinterErrorFormat(), ex.Message));
                }
            }
        }
    }

    /// <summary>
    /// Shows the print preview of the grid.
    /// </summary>
    public static void PrintGridPreview(DataGridView grid, string title)
    {
        using (PrintDocument document = CreateGridDocument(grid, title))
        using (PrintPreviewDialog dialog = new PrintPreviewDialog())
        {
            dialog.Document = document;
            dialog.Text = title;
            dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Saves the visible cells of the grid, with the column headers, as a CSV file that Excel
    /// opens.
    /// </summary>
    public static void ExportGrid(DataGridView grid, string title)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Filter = MessageResources3.GetMessage25();
            dialog.FileName = title;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            bool first = true;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (!column.Visible) continue;
                text.Append(first ? string.Empty : separator).Append(ToCsv(column.HeaderText));
                first = false;
            }
            text.AppendLine();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!row.Visible || row.IsNewRow) continue;
                first = true;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (!column.Visible) continue;
                    object value = row.Cells[column.Index].FormattedValue;
                    text.Append(first ? string.Empty : separator).Append(ToCsv(Convert.ToString(value)));
                    first = false;
                }
                text.AppendLine();
            }
            try
            {
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
            catch (IOException ex)
            {
                ShowError(FileHelpers.ToErrorMessage(ex));
            }
            catch (UnauthorizedAccessException ex)
            {
                ShowError(FileHelpers.ToErrorMessage(ex));
            }
        }
    }

    private static string ToCsv(string value)
    {
        return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Copies the headers and the selected rows as plain text.
    /// </summary>
    public static void CopyGridToClipboard(DataGridView grid, string title)
    {
        DataObject content = GetGridContent(grid);
        if (content != null)
        {
            Clipboard.SetText(content.GetText());
        }
    }

    /// <summary>
    /// Copies the headers and the selected rows with their formatting (HTML, CSV and text).
    /// </summary>
    public static void CopyGridToClipboardWithFormat(DataGridView grid, string title)
    {
        DataObject content = GetGridContent(grid);
        if (content != null)
        {
            Clipboard.SetDataObject(content, true);
        }
    }

    private static DataObject GetGridContent(DataGridView grid)
    {
        DataGridViewClipboardCopyMode mode = grid.ClipboardCopyMode;
        grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        try
        {
            return grid.GetClipboardContent();
        }
        finally
        {
            grid.ClipboardCopyMode = mode;
        }
    }
}
