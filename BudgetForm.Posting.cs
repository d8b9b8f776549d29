/*
 * Builds chart input and imports entries for a budget grid form. Grid rows become Node objects
 * through BuildEntry, whose sign flags back the positive and negative variants. CollectNodes
 * gathers nodes from a subtree, the picker form narrows them, and the chosen set goes to a pie or
 * series chart. Pie charts get an extra remainder slice when the chosen nodes don't add up to the
 * gathered total. The two import handlers append rows to per-row, per-column tables found through
 * GetTable, then refresh the grid, re-fit the columns and re-run the selection handler; form state
 * such as selectedYear, month, IsAdHoc, HeaderRow, FooterRow and rowsById decides which rows,
 * columns and captions are used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

public sealed partial class BudgetForm : Form
{
    /// <summary>
    /// Turns one grid row into a chart node based on the row's Tag. A ReportNode tag gives a group
    /// node and an ItemDetails tag gives a leaf node. A null row, a null tag or any other tag gives
    /// null, which the selector delegates pass on so the row is skipped. The sign flags only filter
    /// leaf rows, and a total of exactly zero passes either way.
    /// </summary>
    private Node BuildEntry(TreeGridRow row, bool includePositive, bool includeNegative)
    {
        if (row == null) { return null; }
        var tag = row.Tag;
        if (tag == null) { return null; }
        var reportNode = tag as ReportNode;
        if (reportNode != null)
        {
            // Report rows take their total from the total column, get true as the fourth argument
            // and always get a weight of 0, whatever their sign. The cast unboxes, so the cell
            // must hold a decimal; a null or another boxed type throws.
            return new Node(reportNode.GetName(), (decimal)row.GetCells()[totalColumn.Index].Value, reportNode, true, row, (decimal)0);
        }
        else
        {
            var details = tag as ItemDetails;
            if (details != null)
            {
                var total = (decimal)row.GetCells()[totalColumn.Index].Value;
                // Example: a total of -25 with includeNegative false returns null, so
                // CreatePositiveEntry drops it. A total of 40 is dropped by CreateNegativeEntry,
                // and a total of 0 is kept by both.
                if (total < (decimal)0)
                {
                    if (!includeNegative) { return null; }
                }
                else if (total > (decimal)0)
                {
                    if (!includePositive) { return null; }
                }
                decimal weight = 0;
                // The weight is looked up only when the form has a footer row. It comes from
                // CurrentResult's weights by matching a record id to the item's number, and it
                // stays 0 when there is no footer or no match. Array.Find returns the first match,
                // so with duplicate ids only the first one counts.
                if (FooterRow != null)
                {
                    var weights = CurrentResult.GetWeights();
                    var match = Array.Find(weights, (AmountRecord q) => { return q.GetId() == details.GetNumber(); });
                    if (match != null) { weight = match.GetAmount(); }
                }
                return new Node(details.GetLabel(), total, details, false, row, weight);
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Keeps leaf rows of any sign; ExportSummary uses it for the series chart.
    /// </summary>
    private Node CreateEntry(TreeGridRow row)
    {
        return BuildEntry(row, true, true);
    }

    /// <summary>
    /// Sign-filtered variant picked by PostSelectedEntries and PostDetailEntries when positive is
    /// true.
    /// </summary>
    private Node CreatePositiveEntry(TreeGridRow row)
    {
        return BuildEntry(row, true, false);
    }

    /// <summary>
    /// Sign-filtered variant picked when positive is false, including by PostNegativeClick.
    /// </summary>
    private Node CreateNegativeEntry(TreeGridRow row)
    {
        return BuildEntry(row, false, true);
    }

    /// <summary>
    /// Replaces the node's history with a fresh array that holds the given columns' values from the
    /// node's source row, so history position i matches columnIndexes[i]. The node needs a source
    /// row, and each of those cells must hold a boxed decimal.
    /// </summary>
    private void FillEntryValues(Node node, List<int> columnIndexes)
    {
        node.SetHistory(new decimal[columnIndexes.Count]);
        var position = 0;
        foreach (var columnIndex in columnIndexes)
        {
            node.GetHistory()[position] = (decimal)node.GetSource().GetCells()[columnIndex].Value;
            position++;
        }
    }

    private void StoreColumnValues(Node[] nodes)
    {
        // Only columns whose Tag is a boxed int count as value columns; untagged columns and
        // columns tagged with other types are left out. Indexes are added in the grid's column
        // order, which sets the order of each history array.
        var columnIndexes = new List<int>(treeGrid.Columns.Count);
        foreach (DataGridViewColumn column in treeGrid.Columns)
        {
            var tag = column.Tag;
            if (tag != null)
            {
                if (tag is int)
                {
                    columnIndexes.Add(column.Index);
                }
            }
        }
        // Every node gets the same column list, so all series share one length and one column
        // order.
        foreach (var node in nodes) { FillEntryValues(node, columnIndexes); }
    }

    private void ExportSummary(object sender, EventArgs e)
    {
        // Gathers each entry under the header row, with no sign filter, and hangs them under one
        // root node built from the header's id and total cells. The picker therefore shows a
        // single tree topped by the header. The root's source is the header row, so it can get a
        // history like its children.
        var nodes = new List<Node>();
        CollectNodes(HeaderRow.GetChildRows(), new NodeSelector(CreateEntry), nodes);
        var root = new Node(HeaderRow.GetCells()[IdColumn.Index].Value.ToString(), (decimal)HeaderRow.GetCells()[totalColumn.Index].Value, null, true, HeaderRow, (decimal)0);
        root.GetChildren().AddRange(nodes);
        nodes = new List<Node>(1);
        nodes.Add(root);
        var selected = ItemSelectionForm2.ShowItemPicker(UiText.ChartEntryPickerTitle(), nodes.ToArray(), true, ImageResources.PageItemImage(), true, false);
        // A null or empty pick means nothing was chosen, and no chart is shown.
        if (selected == null) { return; }
        if (selected.Length == 0) { return; }
        // Histories are filled before the chart opens, because the series chart reads the
        // per-column values from them.
        StoreColumnValues(selected);
        ChartForm.ShowSeriesChart(UiText.SeriesChartTitle(), selected, IsAdHoc, selectedYear, title, false, false);
    }

    /// <summary>
    /// Builds a pie chart from the grid's root rows. Each gathered node is first asked to Rollup,
    /// and the first non-null message is shown and ends the handler before the picker opens.
    /// </summary>
    private void PostEntries(object sender, EventArgs e)
    {
        var nodes = new List<Node>();
        // Nodes here come from CreateNode with the arguments true and false, not from the entry
        // builders above.
        CollectNodes(treeGrid.GetRootRows(), (TreeGridRow row) => { return CreateNode(row, true, false); }, nodes);
        string message = null;
        foreach (var node in nodes)
        {
            message = node.Rollup(false, true);
            if (message != null) { AppContext.ShowError(message); return; }
        }
        var selected = ItemSelectionForm2.ShowItemPicker(UiText.ChartRowPickerTitle(), nodes.ToArray(), false, ImageResources.FmaItemImage(), true, false);
        if (selected == null) { return; }
        if (selected.Length == 0) { return; }
        {
            // The remainder is the total of all gathered nodes minus the total of the chosen ones.
            // Example: gathered amounts 100, 50 and 30 with 100 and 30 chosen leave 50, which
            // becomes an extra slice so the pie still stands for 180. Decimal arithmetic throws
            // OverflowException when a sum leaves decimal's range; that case is reported and no
            // chart is shown.
            var remainder = (decimal)0;
            try
            {
                foreach (var item in nodes)
                {
                    remainder += item.GetAmount();
                }
                foreach (var chosen in selected)
                {
                    remainder -= chosen.GetAmount();
                }
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                return;
            }
            // A zero remainder, for example when all gathered nodes are chosen, adds no slice. The
            // remainder slice has no source row and no payload.
            if (remainder != (decimal)0)
            {
                var rest = new Node(UiText.RemainderSlice(), remainder, null, true, null, (decimal)0);
                var extended = new List<Node>(selected);
                extended.Add(rest);
                selected = extended.ToArray();
            }
            var caption = UiText.EntriesPieCaption();
            // Ad-hoc views caption with the year only; other views put the title and a resource
            // separator before the year.
            if (IsAdHoc)
            {
                caption += selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            else
            {
                caption += title + ResourceStore.ResolveString(-415541997) + selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            ChartForm.ShowPieChart(caption, selected);
        }
    }

    /// <summary>
    /// Same flow as PostEntries, but nodes come from CreateExpenditureNode, the picker gets true as
    /// its last argument, and the caption starts with the expenditure text.
    /// </summary>
    private void PostAlternateEntries(object sender, EventArgs e)
    {
        var nodes = new List<Node>();
        CollectNodes(treeGrid.GetRootRows(), CreateExpenditureNode, nodes);
        string message = null;
        foreach (var node in nodes)
        {
            message = node.Rollup(false, true);
            if (message != null) { AppContext.ShowError(message); return; }
        }
        var selected = ItemSelectionForm2.ShowItemPicker(UiText.ChartRowPickerTitle(), nodes.ToArray(), false, ImageResources.FmaItemImage(), true, true);
        if (selected == null) { return; }
        if (selected.Length == 0) { return; }
        {
            var remainder = (decimal)0;
            try
            {
                foreach (var item in nodes)
                {
                    remainder += item.GetAmount();
                }
                foreach (var chosen in selected)
                {
                    remainder -= chosen.GetAmount();
                }
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                return;
            }
            if (remainder != (decimal)0)
            {
                var rest = new Node(UiText.RemainderSlice(), remainder, null, true, null, (decimal)0);
                var extended = new List<Node>(selected);
                extended.Add(rest);
                selected = extended.ToArray();
            }
            var caption = UiText.ExpenditurePieCaption();
            if (IsAdHoc)
            {
                caption += selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            else
            {
                caption += title + ResourceStore.ResolveString(-415541997) + selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            ChartForm.ShowPieChart(caption, selected);
        }
    }

    /// <summary>
    /// Pie chart over the header row's children that keeps only positive or only negative leaf
    /// rows, with zero totals kept by both. The remainder and caption rules match PostEntries, with
    /// the summary caption.
    /// </summary>
    private void PostSelectedEntries(bool positive)
    {
        var nodes = new List<Node>();
        NodeSelector selector = null;
        if (positive)
        {
            selector = CreatePositiveEntry;
        }
        else
        {
            selector = CreateNegativeEntry;
        }
        CollectNodes(HeaderRow.GetChildRows(), selector, nodes);
        string message = null;
        foreach (var node in nodes)
        {
            message = node.Rollup(false, true);
            if (message != null) { AppContext.ShowError(message); return; }
        }
        var selected = ItemSelectionForm2.ShowItemPicker(UiText.ChartEntryPickerTitle(), nodes.ToArray(), false, ImageResources.FmaItemImage(), true, false);
        if (selected == null) { return; }
        if (selected.Length == 0) { return; }
        {
            var remainder = (decimal)0;
            try
            {
                foreach (var item in nodes)
                {
                    remainder += item.GetAmount();
                }
                foreach (var chosen in selected)
                {
                    remainder -= chosen.GetAmount();
                }
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                return;
            }
            if (remainder != (decimal)0)
            {
                var rest = new Node(UiText.RemainderSlice(), remainder, null, true, null, (decimal)0);
                var extended = new List<Node>(selected);
                extended.Add(rest);
                selected = extended.ToArray();
            }
            var caption = UiText.SummaryPieCaption();
            if (IsAdHoc)
            {
                caption += selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            else
            {
                caption += title + ResourceStore.ResolveString(-415541997) + selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            ChartForm.ShowPieChart(caption, selected);
        }
    }

    private void PostDetailEntries(bool positive)
    {
        // With no footer row the handler does nothing; otherwise it follows PostSelectedEntries
        // over the footer's children, with the footer caption.
        if (FooterRow == null) { return; }
        NodeSelector selector = null;
        if (positive)
        {
            selector = CreatePositiveEntry;
        }
        else
        {
            selector = CreateNegativeEntry;
        }
        var nodes = new List<Node>();
        CollectNodes(FooterRow.GetChildRows(), selector, nodes);
        string message = null;
        foreach (var node in nodes)
        {
            message = node.Rollup(false, true);
            if (message != null) { AppContext.ShowError(message); return; }
        }
        var selected = ItemSelectionForm2.ShowItemPicker(UiText.ChartEntryPickerTitle(), nodes.ToArray(), false, ImageResources.FmaItemImage(), true, false);
        if (selected == null) { return; }
        if (selected.Length == 0) { return; }
        {
            var remainder = (decimal)0;
            try
            {
                foreach (var item in nodes)
                {
                    remainder += item.GetAmount();
                }
                foreach (var chosen in selected)
                {
                    remainder -= chosen.GetAmount();
                }
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                return;
            }
            if (remainder != (decimal)0)
            {
                var rest = new Node(UiText.RemainderSlice(), remainder, null, true, null, (decimal)0);
                var extended = new List<Node>(selected);
                extended.Add(rest);
                selected = extended.ToArray();
            }
            var caption = UiText.FooterPieCaption();
            if (IsAdHoc)
            {
                caption += selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            else
            {
                caption += title + ResourceStore.ResolveString(-415541997) + selectedYear.ToString() + UiText.PieChartCaptionSuffix();
            }
            ChartForm.ShowPieChart(caption, selected);
        }
    }

    /// <summary>
    /// Negative-only pie chart of the header row's children.
    /// </summary>
    private void PostNegativeClick(object sender, System.EventArgs e)
    {
        PostSelectedEntries(false);
    }

    /// <summary>
    /// After a yes/no confirmation, fetches transaction records and appends those dated in the
    /// selected year and month to the matching rows' column-1 tables. A result whose mode isn't
    /// Success shows its description and changes nothing.
    /// </summary>
    private void ImportTransactions(object sender, EventArgs e)
    {
        if (AppContext.AskYesNo(UiText.ConfirmImportTransactions()) != System.Windows.Forms.DialogResult.Yes) { return; }
        var result = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), Profile.GetNumber(), Period.GetNumber(), (short)selectedYear, (byte)0, true, true, null));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription()); return;
        }
        foreach (ItemRecord2 record in result.GetColumns())
        {
            var timestamp = record.GetTimestamp();
            // A record is added only when its year and month match the form's, its version is a
            // key of rowsById, column id 1 is in columnsById and GetTable finds a table. Otherwise
            // it is skipped without notice.
            if (timestamp.Year == selectedYear)
            {
                if (record.GetTimestamp().Month == month)
                {
                    TreeGridRow row = null;
                    if (rowsById.TryGetValue(record.GetVersion(), out row))
                    {
                        DataGridViewColumn column = null;
                        if (columnsById.TryGetValue(1, out column))
                        {
                            var table = GetTable(record.GetVersion(), 1);
                            if (table != null)
                            {
                                var newRow = table.GetTable().NewRow();
                                newRow[ResourceStore.ResolveString(-415531255)] = record.GetVersion();
                                // Null optional fields are stored as -1 for numbers and as an
                                // empty string for text, so these columns never get a null from
                                // the record.
                                newRow[ResourceStore.ResolveString(-415531220)] = record.GetLimit() == null ? -1 : record.GetLimit().Value;
                                newRow[ResourceStore.ResolveString(-415611920)] = record.GetName() == null ? string.Empty : record.GetName();
                                newRow[ResourceStore.ResolveString(-415531057)] = record.GetGroupId() == null ? -1 : record.GetGroupId().Value;
                                newRow[ResourceStore.ResolveString(-415539141)] = record.GetKey() == null ? string.Empty : record.GetKey();
                                newRow[ResourceStore.ResolveString(-415531201)] = record.GetCount();
                                newRow[ResourceStore.ResolveString(-415602088)] = record.GetKind() == null ? string.Empty : record.GetKind();
                                newRow[ResourceStore.ResolveString(-415531041)] = record.GetAmount();
                                newRow[ResourceStore.ResolveString(-415531031)] = record.GetBalance();
                                newRow[ResourceStore.ResolveString(-415535375)] = record.GetReference();
                                // The line total is balance times amount. If the product leaves
                                // decimal's range, the matching grid cell gets an error text and a
                                // pending error names the row definition and the column. The row
                                // is still added, with a total of 0.
                                decimal total = 0;
                                try
                                {
                                    total = (record.GetBalance() * record.GetAmount());
                                }
                                catch (OverflowException)
                                {
                                    var cell = GetCell(record.GetVersion(), 1);
                                    cell.ErrorText = UiText.AmountOverflowError();
                                    var owningRow = cell.OwningRow;
                                    var definition = (TableDefinition3)owningRow.Tag;
                                    SetPendingError(string.Format(UiText.CellDayOverflowFormat(), definition.GetName(), 1), cell);
                                }
                                newRow[ResourceStore.ResolveString(-415535447)] = total;
                                newRow[ResourceStore.ResolveString(-415531013)] = record.GetStatus();
                                newRow[ResourceStore.ResolveString(-415593741)] = record.GetLabel();
                                table.GetTable().Rows.Add(newRow);
                                MarkDirty();
                            }
                        }
                    }
                }
            }
        }
        // Grid values are refreshed only after all rows are in, so the auto-resize below measures
        // the new values. Sorting is off only for the resize, and the selection handler is called
        // by hand so anything that depends on the current selection is recomputed.
        RefreshGridValues();
        IsSortEnabled = false;
        treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        IsSortEnabled = true;
        OnGridSelectionChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Imports receipt lines from a file, lets the user choose which to post, and appends each
    /// chosen line to the table of its row and date column.
    /// </summary>
    private void LoadReceiptLines(object sender, EventArgs e)
    {
        // The default date is the first day of the period: the first day of the year in ad-hoc
        // mode, and the first of the month otherwise. When ActiveSelection3 is set, the clock's
        // current year and month replace the form's selectedYear and month.
        DateTime date = DateTime.Now;
        if (IsAdHoc)
        {
            if (ActiveSelection3 != null)
            {
                date = new DateTime(date.Year, 1, 1);
            }
            else
            {
                date = new DateTime(selectedYear, 1, 1);
            }
        }
        else
        {
            if (ActiveSelection3 != null)
            {
                date = new DateTime(date.Year, date.Month, 1);
            }
            else
            {
                date = new DateTime(selectedYear, month, 1);
            }
        }
        var lines = EntryForm.ImportEntriesFromFile(IsAdHoc, date);
        // A null result from the file import ends the handler with nothing changed.
        if (lines == null) { return; }
        // The ids of rows already in the grid go to the selection form, together with a receipts
        // header built on the period date.
        HashSet<int> knownIds = new HashSet<int>(rowsById.Keys.ToArray());
        var selected = PaymentAllocationForm.SelectEntries(new DocumentHeader(true, null, -1, string.Empty, date, false, PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Receipts), null, default(int?), default(int?)), ValidationText, ValidationCode, lines.ToArray(), !IsAdHoc, date, knownIds);
        if (selected == null) { return; }
        foreach (ExtendedRecord2 line in selected)
        {
            // The column id comes from the line's own timestamp, not from the period date.
            // Example: a line stamped on the 14th of the third month goes to column 3 in ad-hoc
            // mode and to column 14 otherwise.
            int columnId = 0;
            if (IsAdHoc)
            {
                var monthStamp = line.GetTimestamp();
                columnId = monthStamp.Month;
            }
            else
            {
                var dayStamp = line.GetTimestamp();
                columnId = dayStamp.Day;
            }
            // Lines whose row and column have no table are skipped.
            var table = GetTable(line.GetVersion(), columnId);
            if (table != null)
            {
                var newRow = table.GetTable().NewRow();
                newRow[ResourceStore.ResolveString(-415531255)] = line.GetVersion();
                newRow[ResourceStore.ResolveString(-415531220)] = line.GetLimit() == null ? -1 : line.GetLimit().Value;
                newRow[ResourceStore.ResolveString(-415611920)] = line.GetName() == null ? string.Empty : line.GetName();
                newRow[ResourceStore.ResolveString(-415531057)] = line.GetGroupId() == null ? -1 : line.GetGroupId().Value;
                newRow[ResourceStore.ResolveString(-415539141)] = line.GetKey() == null ? string.Empty : line.GetKey();
                newRow[ResourceStore.ResolveString(-415531201)] = line.GetCount();
                newRow[ResourceStore.ResolveString(-415602088)] = line.GetKind() == null ? string.Empty : line.GetKind();
                newRow[ResourceStore.ResolveString(-415531041)] = line.GetAmount();
                newRow[ResourceStore.ResolveString(-415531031)] = line.GetBalance();
                newRow[ResourceStore.ResolveString(-415535375)] = line.GetReference();
                // Same overflow handling as ImportTransactions, but the error names the computed
                // column id instead of 1.
                decimal total = 0;
                try
                {
                    total = (line.GetBalance() * line.GetAmount());
                }
                catch (OverflowException)
                {
                    var cell = GetCell(line.GetVersion(), columnId);
                    cell.ErrorText = UiText.AmountOverflowError();
                    var owningRow = cell.OwningRow;
                    var definition = (TableDefinition3)owningRow.Tag;
                    SetPendingError(string.Format(UiText.CellDayOverflowFormat(), definition.GetName(), columnId), cell);
                }
                newRow[ResourceStore.ResolveString(-415535447)] = total;
                newRow[ResourceStore.ResolveString(-415531013)] = line.GetStatus();
                newRow[ResourceStore.ResolveString(-415593741)] = line.GetLabel();
                table.GetTable().Rows.Add(newRow);
                MarkDirty();
            }
        }
        RefreshGridValues();
        IsSortEnabled = false;
        treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        IsSortEnabled = true;
        OnGridSelectionChanged(this, EventArgs.Empty);
        // The completion notice is shown even when no line was added.
        AppContext.ShowInfo(UiText.ImportCompleted());
    }

    /// <summary>
    /// Opens the summary form with the entry grid, the column category and the current status text.
    /// </summary>
    private void FilterGrid(object sender, EventArgs e)
    {
        SummaryForm.ShowSummary(EntryGrid, ColumnCategory, statusLabel.Text);
    }

    /// <summary>
    /// Managed components are released only on an explicit dispose, and the base form then does its
    /// own cleanup.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && Components != null)
        {
            Components.Dispose();
        }
        base.Dispose(disposing);
    }
}
