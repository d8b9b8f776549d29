/*
 * Loads the form's current view, refreshes and copies budget amounts, manages copy and paste of
 * entries, and feeds a chart and a node tree from the tree grid. ShowCurrentView is the shared
 * entry point: it builds a request object from the form's period, profile, title, month, year and
 * ad-hoc flag, then hands it to the show or open method for the active view mode. Tree grid rows
 * are tagged with a CategoryNode3 or TableDefinition3, and columns with an int day or month
 * number. Each row id and column number pair resolves through GetTable to an AmountTable whose
 * DataTable rows back the entry grid. Every writer here adds DataRows to those tables and then
 * calls MarkDirty, and then recalculates or refreshes the grid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TortaRo.Common;
using System.Threading;
using System.Runtime.InteropServices;
using System.Linq;
using TortaRo.Presentation.Properties;
using VENetStream;

public sealed partial class BudgetForm
{

    /// <summary>
    /// Records the data version seen at this refresh, then rebuilds the view for the current
    /// viewMode and Status. A mode or status outside the listed cases does nothing beyond updating
    /// LastRefreshTicks.
    /// </summary>
    private void ShowCurrentView()
    {
        // The version is stored before any view is shown, so it is updated even when no branch
        // below opens anything.
        this.LastRefreshTicks = AppContext.GetDataVersion();
        switch (this.viewMode)
        {
            case ViewMode.Summary:
                // In the summary mode, Status selects one of four displays. The batch variants
                // take a BatchKey2 keyed by Period, and the ledger variants take a CacheKey keyed
                // by Profile. Both get the same title, month, year and ad-hoc values.
                switch (this.Status)
                {
                    // The Alt cases build the same key types and fields as their plain
                    // counterparts and differ only in the show method they call.
                    case BudgetPeriod.BatchAlt:
                        BatchKey2 operation3 = new BatchKey2();
                        operation3.SetPage(this.Period);
                        operation3.SetIsAdHoc(this.IsAdHoc);
                        operation3.SetMonth(this.month);
                        operation3.SetTitle(this.title);
                        operation3.SetYear(this.selectedYear);
                        ShowBatchAlt(operation3, false);
                        break;

                    case BudgetPeriod.LedgerAlt:
                        CacheKey operation4 = new CacheKey();
                        operation4.SetKey(this.Profile);
                        operation4.SetPartial(this.IsAdHoc);
                        operation4.SetLabel(this.title);
                        operation4.SetRevision(this.month);
                        operation4.SetPartition(this.selectedYear);
                        ShowLedgerAlt(operation4, false);
                        break;

                    case BudgetPeriod.Batch:
                        BatchKey2 operation = new BatchKey2();
                        operation.SetPage(this.Period);
                        operation.SetTitle(this.title);
                        operation.SetMonth(this.month);
                        operation.SetYear(this.selectedYear);
                        operation.SetIsAdHoc(this.IsAdHoc);
                        ShowBatch(operation, false);
                        break;

                    case BudgetPeriod.Ledger:
                        CacheKey operation2 = new CacheKey();
                        operation2.SetKey(this.Profile);
                        operation2.SetLabel(this.title);
                        operation2.SetRevision(this.month);
                        operation2.SetPartition(this.selectedYear);
                        operation2.SetPartial(this.IsAdHoc);
                        ShowLedger(operation2, false);
                        break;

                    default:
                        break;
                }
                break;

            // Period mode opens a record only while the form is not busy; when IsBusy is set, the
            // refresh is a no-op for this mode.
            case ViewMode.Period:
                if (!this.IsBusy)
                {
                    RowKey operation5 = new RowKey();
                    operation5.SetLabel(this.title);
                    operation5.SetVersion(this.month);
                    operation5.SetItemId(this.selectedYear);
                    operation5.SetIsTemporary(this.IsAdHoc);
                    // The form's dirty, locked, session and busy state are passed through, so the
                    // record opener sees the same state as this form.
                    OpenRecord(operation5, this.IsDirty, false, this.IsLocked, this.CurrentSession, this.IsBusy);
                }
                break;

            case ViewMode.Budget:
                // Budget mode acts only after the budget has been loaded; before that the refresh
                // leaves the view as it is.
                if (this.isLoaded)
                {
                    BudgetLoadRequest operation2;
                    // With no active selection the whole budget is opened or re-activated; with a
                    // selection, the detail document for that entry is shown instead.
                    if (this.ActiveSelection3 == null)
                    {
                        operation2 = new BudgetLoadRequest();
                        operation2.SetPage(this.Period);
                        operation2.SetListing(this.Profile);
                        operation2.SetTitle(this.title);
                        operation2.SetMonth(this.month);
                        operation2.SetYear(this.selectedYear);
                        // isLoaded is true at this point because of the enclosing check, so the
                        // correction flag is always set on this path.
                        operation2.SetIsCorrection(this.isLoaded);
                        operation2.SetIsAdHoc(this.IsAdHoc);
                        OpenOrActivate(operation2, false);
                    }
                    else
                    {
                        // The detail request carries the selected entry itself rather than title,
                        // month and year, since the entry identifies what to show.
                        BudgetDetailRequest operation = new BudgetDetailRequest();
                        operation.SetPage(this.Period);
                        operation.SetListing(this.Profile);
                        operation.SetIsAdHoc(this.IsAdHoc);
                        operation.SetEntry(this.ActiveSelection3);
                        operation.SetIsCorrection(this.isLoaded);
                        ShowDocument(operation, false);
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Same budget-mode dispatch as the Budget branch of ShowCurrentView, but it does not require
    /// isLoaded and always passes false as the correction flag. Other view modes do nothing.
    /// </summary>
    private void LoadBudget()
    {
        if (this.viewMode == ViewMode.Budget)
        {
            BudgetLoadRequest operation2;
            if (this.ActiveSelection3 == null)
            {
                operation2 = new BudgetLoadRequest();
                operation2.SetPage(this.Period);
                operation2.SetListing(this.Profile);
                operation2.SetTitle(this.title);
                operation2.SetMonth(this.month);
                operation2.SetYear(this.selectedYear);
                operation2.SetIsCorrection(false);
                OpenOrActivate(operation2, false);
            }
            else
            {
                BudgetDetailRequest operation = new BudgetDetailRequest();
                operation.SetPage(this.Period);
                operation.SetListing(this.Profile);
                operation.SetIsAdHoc(this.IsAdHoc);
                operation.SetEntry(this.ActiveSelection3);
                operation.SetIsCorrection(false);
                ShowDocument(operation, false);
            }
        }
    }

    /// <summary>
    /// Refresh button handler; it simply reruns the full view dispatch.
    /// </summary>
    private void OnRefreshClick(object sender, EventArgs e)
    {
        this.ShowCurrentView();
    }

    /// <summary>
    /// When budgets are configured not to open expanded, the tree is collapsed and its columns
    /// resized; otherwise the tree is left in whatever state it was built in.
    /// </summary>
    private void ExpandOnOpen()
    {
        if (!Settings.Default.OpenBudgetsExpanded)
        {
            this.ResizeRowsAndColumns(null, null);
        }
    }

    /// <summary>
    /// Expands every tree node and resizes the columns to fit, keeping the user on the same cell.
    /// </summary>
    private void PreserveCellAndResize(object sender, EventArgs e)
    {
        // The current cell is captured first because expanding rows can move the grid's current
        // cell; it is restored at the end.
        DataGridViewCell dataGridCurrentCell = this.treeGrid.GetCurrentCell();
        // Sorting is switched off around the resize and back on afterwards, the same bracket used
        // by every column resize in this file.
        this.IsSortEnabled = false;
        this.treeGrid.ExpandAll();
        this.treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        this.IsSortEnabled = true;
        this.treeGrid.SetCurrentCell(dataGridCurrentCell);
    }

    /// <summary>
    /// Collapses every tree node and resizes the columns to fit the visible cells. ExpandOnOpen
    /// also calls it directly with null arguments.
    /// </summary>
    private void ResizeRowsAndColumns(object sender, EventArgs e)
    {
        this.IsSortEnabled = false;
        this.treeGrid.CollapseAll();
        this.treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        this.IsSortEnabled = true;
    }

    /// <summary>
    /// Gives each newly added entry grid row a fresh RowHeaderCell, unless CanSaveChanges reports
    /// true, in which case the rows are left untouched.
    /// </summary>
    private void OnRowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
    {
        if (this.CanSaveChanges())
        {
            return;
        }

        // The added block runs from RowIndex for RowCount rows; for example, RowIndex 3 and
        // RowCount 2 give rows 3 and 4.
        for (int index = e.RowIndex; index < e.RowIndex + e.RowCount; index++)
        {
            this.EntryGrid.Rows[index].HeaderCell = new RowHeaderCell();
        }
    }

    /// <summary>
    /// Row colouring is reapplied only when the grid is bound to EntryTable; binding any other
    /// source skips it.
    /// </summary>
    private void OnGridDataSourceChanged(object sender, EventArgs e)
    {
        if (this.EntryGrid.DataSource == this.EntryTable)
        {
            this.ColorRowsByDirection();
        }
    }

    /// <summary>
    /// Asks for confirmation, then asks the server to flip the budget between loading and stopped
    /// for the current year, month and ad-hoc flag.
    /// </summary>
    private void StartOrStopBudget(object sender, EventArgs e)
    {
        // The question depends on the current state: stop when loading, start otherwise. Any
        // answer but Yes leaves everything unchanged.
        if (this.IsLoading)
        {
            if (AppContext.AskYesNo(UiText.BudgetStopQuestion()) != System.Windows.Forms.DialogResult.Yes)
                return;
        }
        else
        {
            if (AppContext.AskYesNo(UiText.BudgetStartQuestion()) != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
        }

        // The last argument is the requested new state, the inverse of IsLoading. The year is
        // narrowed to short and the month to byte, so a year such as 2024 and a month from 1 to 12
        // both fit.
        SaveResponse operation = DelegateBridge.ConvertStatusRecord2ToSaveResponse(new StatusRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), (short)this.selectedYear, (byte)this.month, this.IsAdHoc, !this.IsLoading));
        if (operation.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(operation.GetDescription());
            return;
        }
        else if (operation.IsBlocked() && operation.GetKeys() != null)
        {
            var payPreferences = new RowKey();
            payPreferences.SetIsTemporary(this.IsAdHoc);
            payPreferences.SetLabel(this.title);
            payPreferences.SetVersion(this.month);
            payPreferences.SetItemId(this.selectedYear);

            AllocationWriter.ShowRecords(operation.GetKeys(), payPreferences, true);

            // The message names only the year for ad-hoc budgets, and the title plus the year
            // otherwise.
            string mode = string.Empty;
            if (this.IsAdHoc)
            {
                mode = string.Format(UiText.AdHocYearFormat(), this.selectedYear.ToString());
            }
            else
            {
                mode = string.Format(UiText.PeriodYearFormat(), this.title, this.selectedYear.ToString());
            }

            AppContext.ShowInfo(string.Format(UiText.BudgetStartStopRecordsFormat(), mode));
            return;
        }
        else
        {
            // IsLoading still holds the state from before the request here, so a form that was
            // loading reports that it has stopped.
            if (this.IsLoading)
            {
                AppContext.ShowInfo(UiText.BudgetStoppedMessage());
            }
            else
            {
                AppContext.ShowInfo(UiText.BudgetStartedMessage());
            }
        }

        // Only a plain success reaches this refresh, which reloads the view so that it shows the
        // new state.
        this.ShowCurrentView();
    }

    /// <summary>
    /// Marks the form as changed when the edit boxes differ from the active selection, and enables
    /// the save button from IsSaveAllowed.
    /// </summary>
    private void UpdateSaveState()
    {
        // Nothing is compared, and the save button is left as it is, when there is no selection or
        // totals are being shown.
        if (this.ActiveSelection3 == null)
        {
            return;
        }

        if (this.ShowTotals)
        {
            return;
        }

        // The three checks run in order and stop at the first difference: From box against the
        // name, To box against the tag, then the amount box id against the limit.
        if (this.FromBox.Text != this.ActiveSelection3.GetName())
        {
            this.IsPrinting = true;
        }
        else if (this.ToBox.Text != this.ActiveSelection3.GetTag())
        {
            this.IsPrinting = true;
        }
        else
        {
            int? year = this.AmountBox.GetSelectedId();
            int? other_year = this.ActiveSelection3.GetLimit();
            // Both values are nullable ints, so two nulls count as equal, while null against any
            // number counts as a difference.
            if (year != other_year)
            {
                this.IsPrinting = true;
            }
            else
            {
                this.IsPrinting = false;
            }
        }

        // The button state is derived after IsPrinting has been set, so IsSaveAllowed sees the
        // result of the comparison above.
        if (this.IsSaveAllowed())
        {
            this.saveButton.Enabled = true;
        }
        else
        {
            this.saveButton.Enabled = false;
        }
    }

    /// <summary>
    /// Fetches the server's item list for the selected entry and appends each item as a new DataRow
    /// in the amount table of its row and day or month column.
    /// </summary>
    private void RebuildFromServer(object sender, EventArgs e)
    {
        // Runs only in budget mode with both a profile and a period; the lookup may also produce
        // no request, which ends the method quietly.
        if (this.viewMode != ViewMode.Budget)
        {
            return;
        }

        if (this.Profile == null || this.Period == null)
        {
            return;
        }

        BudgetDetailRequest detailRequest = BudgetLookup.SelectEntry(this.Profile, this.Period, this.IsAdHoc);
        if (detailRequest == null)
        {
            return;
        }

        // The request carries the session's limit and owner id, plus the entry id and ad-hoc flag.
        // A failed result is shown as an error and nothing is added.
        var op =
            DelegateBridge.ConvertLookupRequestToDetailTable(new LookupRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), detailRequest.GetEntry().GetId(), detailRequest.GetIsAdHoc()));
        if (op.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(op.GetDescription());
            return;
        }

        // lastDay is the highest column number: 12 months for ad-hoc budgets, the real length of
        // the selected month when no entry is selected, and 31 otherwise.
        int lastDay = 0;
        if (this.IsAdHoc)
        {
            lastDay = 12;
        }
        else if (this.ActiveSelection3 == null)
        {
            lastDay = DateTime.DaysInMonth(this.selectedYear, this.month);
        }
        else
        {
            lastDay = 31;
        }

        Dictionary<AmountTable, string> table2Dates = new Dictionary<AmountTable, string>();
        // Items whose row id has no tree row, or whose day has no column, are skipped without
        // notice.
        foreach (ItemRecord2 item in op.GetItems())
        {
            TreeGridRow treeNode = null;
            if (this.rowsById.TryGetValue(item.GetVersion(), out treeNode))
            {
                int day = 0;
                // Ad-hoc budgets place items by the month of their timestamp, and other budgets by
                // the day of the month.
                if (this.IsAdHoc)
                {
                    day = item.GetTimestamp().Month;
                }
                else
                {
                    day = item.GetTimestamp().Day;
                    // Late days are folded into the last column; for example, an item dated the
                    // 31st in a 30-day month lands in column 30.
                    if (day > lastDay)
                    {
                        day = lastDay;
                    }
                }

                DataGridViewColumn column = null;
                if (this.columnsById.TryGetValue(day, out column))
                {
                    AmountTable queryHelper = this.GetTable(item.GetVersion(), day);
                    // If no amount table exists for that cell, the method returns at once, and the
                    // grid refresh at the end does not run.
                    if (queryHelper == null)
                    {
                        return;
                    }

                    DataTable table = queryHelper.GetTable();
                    DataRow dataRow = table.NewRow();
                    dataRow[ResourceStore.ResolveString(-415531255)] = item.GetVersion();
                    dataRow[ResourceStore.ResolveString(-415531220)] = item.GetLimit() == null ? -1 : item.GetLimit().Value;
                    dataRow[ResourceStore.ResolveString(-415611920)] = item.GetName() == null ? string.Empty : item.GetName();
                    dataRow[ResourceStore.ResolveString(-415531057)] = item.GetGroupId() == null ? -1 : item.GetGroupId().Value;
                    dataRow[ResourceStore.ResolveString(-415539141)] = item.GetKey() == null ? string.Empty : item.GetKey();
                    dataRow[ResourceStore.ResolveString(-415531201)] = item.GetCount();
                    dataRow[ResourceStore.ResolveString(-415602088)] = item.GetKind() == null ? string.Empty : item.GetKind();
                    dataRow[ResourceStore.ResolveString(-415531041)] = item.GetAmount();
                    dataRow[ResourceStore.ResolveString(-415531031)] = item.GetBalance();
                    dataRow[ResourceStore.ResolveString(-415535375)] = item.GetReference();
                    // The line total starts at zero and keeps that value when the multiplication
                    // overflows.
                    decimal total = decimal.Zero;
                    try
                    {
                        // Decimal multiplication throws OverflowException when the product exceeds
                        // the decimal range, so huge balance and amount values end up in the
                        // handler below.
                        total = item.GetBalance() * item.GetAmount();
                    }
                    catch (OverflowException)
                    {
                        // On overflow the cell shows an error, and a pending error names the row
                        // and either the day or the month name, depending on the budget type.
                        DataGridViewCell cell = this.GetCell(item.GetVersion(), day);
                        cell.ErrorText = UiText.AmountOverflowError();

                        DataGridViewRow row = cell.OwningRow;
                        TableDefinition3 tagV = (TableDefinition3)row.Tag;
                        if (this.IsAdHoc == false)
                        {
                            this.SetPendingError(string.Format(UiText.CellDayOverflowFormat(), tagV.GetName(), day), cell);
                        }
                        else
                        {
                            this.SetPendingError(string.Format(UiText.CellMonthOverflowFormat(), tagV.GetName(), DateComboHelper.GetMonthName(item.GetTimestamp().Month)), cell);
                        }
                    }

                    dataRow[ResourceStore.ResolveString(-415535447)] = total;
                    dataRow[ResourceStore.ResolveString(-415531013)] = item.GetStatus();
                    dataRow[ResourceStore.ResolveString(-415593741)] = item.GetLabel();
                    table.Rows.Add(dataRow);

                    // Each added row marks the form dirty, so the new amounts count as unsaved
                    // changes.
                    this.MarkDirty();
                    table2Dates[queryHelper] = null;
                }
            }
        }

        // After all items are in, grid values are recomputed, the columns resized, and the
        // selection handler raised so that dependent controls match the new data.
        this.RefreshGridValues();
        this.IsSortEnabled = false;
        this.treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        this.IsSortEnabled = true;
        this.OnGridSelectionChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// Opens another budget form for a year picked in a dialog and copies every live entry row of
    /// this form into the matching amount tables there.
    /// </summary>
    private void CopyFromPrevious(object sender, EventArgs e)
    {
        if (this.Profile == null || this.Period == null)
        {
            return;
        }

        int newFiscalYear = -1;
        // Cancelling the dialog ends the method; otherwise newFiscalYear holds the chosen year.
        if (!RecordEditForm.ShowAddDialog(out newFiscalYear, this.Profile, this.Period, this.IsAdHoc))
        {
            return;
        }

        // The target entry is a new LookupEntry for that year with its other fields null;
        // ShowDocument with true returns the form it shows, or null.
        BudgetDetailRequest detailRequest = new BudgetDetailRequest();
        detailRequest.SetPage(this.Period);
        detailRequest.SetListing(this.Profile);
        detailRequest.SetIsAdHoc(this.IsAdHoc);
        detailRequest.SetEntry(new LookupEntry(newFiscalYear, null, null, null, null, true));
        BudgetForm otherForm = ShowDocument(detailRequest, true);
        if (otherForm == null)
        {
            return;
        }

        // Every pair of a tree row id and a column number is visited; pairs with no table, or with
        // a table that does not yet exist, are skipped.
        foreach (int day in this.rowsById.Keys)
        {
            foreach (int rowCode in this.columnsById.Keys)
            {
                AmountTable helper = this.GetTable(day, rowCode);
                if (helper == null)
                {
                    continue;
                }

                if (!helper.HasTable())
                {
                    continue;
                }

                if (this.rowsById.ContainsKey(day) && this.columnsById.ContainsKey(rowCode))
                {
                    AmountTable otherHelper = otherForm.GetTable(day, rowCode);
                    foreach (DataRow row in helper.GetTable().Rows)
                    {
                        // Deleted and detached rows are left out, so only rows that are still part
                        // of the source table are copied.
                        if (row.RowState == DataRowState.Deleted || row.RowState == DataRowState.Detached)
                        {
                            continue;
                        }

                        // All thirteen fields are copied unchanged, including the stored line
                        // total, so the copy does not recompute amounts.
                        DataRow newRow = otherHelper.GetTable().NewRow();
                        newRow[ResourceStore.ResolveString(-415531255)] = row[ResourceStore.ResolveString(-415531255)];
                        newRow[ResourceStore.ResolveString(-415531220)] = row[ResourceStore.ResolveString(-415531220)];
                        newRow[ResourceStore.ResolveString(-415611920)] = row[ResourceStore.ResolveString(-415611920)];
                        newRow[ResourceStore.ResolveString(-415531057)] = row[ResourceStore.ResolveString(-415531057)];
                        newRow[ResourceStore.ResolveString(-415539141)] = row[ResourceStore.ResolveString(-415539141)];
                        newRow[ResourceStore.ResolveString(-415531201)] = row[ResourceStore.ResolveString(-415531201)];
                        newRow[ResourceStore.ResolveString(-415602088)] = row[ResourceStore.ResolveString(-415602088)];
                        newRow[ResourceStore.ResolveString(-415531041)] = row[ResourceStore.ResolveString(-415531041)];
                        newRow[ResourceStore.ResolveString(-415531031)] = row[ResourceStore.ResolveString(-415531031)];
                        newRow[ResourceStore.ResolveString(-415535375)] = row[ResourceStore.ResolveString(-415535375)];
                        newRow[ResourceStore.ResolveString(-415535447)] = row[ResourceStore.ResolveString(-415535447)];
                        newRow[ResourceStore.ResolveString(-415531013)] = row[ResourceStore.ResolveString(-415531013)];
                        newRow[ResourceStore.ResolveString(-415593741)] = row[ResourceStore.ResolveString(-415593741)];
                        otherHelper.GetTable().Rows.Add(newRow);
                    }

                    // The target form is marked dirty once for each copied cell, so the copied
                    // data shows as unsaved there.
                    otherForm.MarkDirty();
                }
            }
        }

        // After copying, the target form recomputes its values and resizes its columns with
        // sorting switched off.
        otherForm.RefreshGridValues();
        otherForm.IsSortEnabled = false;
        otherForm.treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        otherForm.IsSortEnabled = true;
    }

    /// <summary>
    /// Depth-first search for an item with the given identifier: a node's own items are checked
    /// before any child node is searched. Returns the first match, or null when the subtree holds
    /// none.
    /// </summary>
    private ItemDetails FindNodeById(ReportNode itemData, int codeChapter)
    {
        foreach (ItemDetails child in itemData.GetItems())
        {
            if (child.GetIdentifier() == codeChapter)
            {
                return child;
            }
        }

        foreach (ReportNode child in itemData.GetChildren11())
        {
            ItemDetails result = this.FindNodeById(child, codeChapter);
            if (result != null)
            {
                return result;
            }
        }

        return null;
    }

    /// <summary>
    /// Verifica si hay alguien seleccionado en el <see cref="treeGrid"/>
    /// </summary>
    private bool CanEditCurrentCell()
    {
        // Returns true only when CanSaveChanges is false, a current cell exists, and its row is
        // tagged with a TableDefinition3. The entry grid must also be editable, the column tag
        // must be an int, and the state must be Editing. Any failed check gives false.
        if (this.CanSaveChanges())
        {
            return false;
        }

        if (this.treeGrid.GetCurrentCell() == null)
        {
            return false;
        }

        DataGridViewRow row = this.treeGrid.GetCurrentCell().OwningRow;
        if (row == null)
        {
            return false;
        }

        object tagV = row.Tag;
        if (tagV == null)
        {
            return false;
        }

        TableDefinition3 queryHelper = tagV as TableDefinition3;
        if (queryHelper == null)
        {
            return false;
        }

        if (this.EntryGrid.ReadOnly)
        {
            return false;
        }

        DataGridViewColumn column = this.treeGrid.GetCurrentCell().OwningColumn;
        if (column == null)
        {
            return false;
        }

        tagV = column.Tag;
        if (tagV == null)
        {
            return false;
        }

        if (!(tagV is int))
        {
            return false;
        }

        if (this.State != EditState.Editing)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Returns the distinct DataRows behind the entry grid's selected cells, or null rather than an
    /// empty list when nothing usable is selected.
    /// </summary>
    private List<DataRow> GetSelectedRows()
    {
        if (this.EntryGrid.DataSource == null)
        {
            return null;
        }

        var selectedCells = this.EntryGrid.SelectedCells;
        if (selectedCells == null)
        {
            return null;
        }

        if (selectedCells.Count == 0)
        {
            return null;
        }

        // Selection is cell based, so one row can appear many times; for example, cells in rows 2,
        // 2 and 5 reduce to rows 2 and 5 after Distinct.
        List<int> rowIndexes = new List<int>();
        foreach (DataGridViewCell cell in selectedCells)
        {
            rowIndexes.Add(cell.RowIndex);
        }
        rowIndexes = rowIndexes.Distinct().ToList();

        List<DataRow> dataRows = new List<DataRow>();
        foreach (int rowIndex in rowIndexes)
        {
            DataGridViewRow dataGridRow = this.EntryGrid.Rows[rowIndex];
            // The placeholder new row and rows not bound to a DataRowView are skipped, because
            // they have no DataRow to return.
            if (dataGridRow.IsNewRow)
            {
                continue;
            }

            object boundItem = dataGridRow.DataBoundItem;
            if (boundItem == null)
            {
                continue;
            }

            DataRowView dataRowView = boundItem as DataRowView;
            if (dataRowView == null || dataRowView.Row == null)
            {
                continue;
            }

            dataRows.Add(dataRowView.Row);
        }

        // Null stands for an empty result, so callers only need a null check.
        if (dataRows.Count == 0)
        {
            return null;
        }

        return dataRows;
    }

    /// <summary>
    /// True when at least one bound data row is selected.
    /// </summary>
    private bool HasSelectedRows()
    {
        List<DataRow> dataRows = this.GetSelectedRows();
        if (dataRows == null)
        {
            return false;
        }

        if (dataRows.Count == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Turns a cell value into text, mapping both null and DBNull to an empty string.
    /// </summary>
    private string ToDisplayString(object val)
    {
        if (val == null)
        {
            return string.Empty;
        }

        if (val == DBNull.Value)
        {
            return string.Empty;
        }

        return val.ToString();
    }

    /// <summary>
    /// Builds one EntryResult per selected data row, for the typed clipboard; returns null when no
    /// rows are selected.
    /// </summary>
    private EntryResult[] GetSelectedEntries()
    {
        List<DataRow> dataRows = this.GetSelectedRows();
        if (dataRows == null || dataRows.Count == 0)
        {
            return null;
        }

        // Every entry in one call shares the same timestamp, and each gets an id of -1.
        DateTime now = DateTime.Now;
        List<EntryResult> list = new List<EntryResult>();
        foreach (DataRow dataRow in dataRows)
        {
            // The int and decimal columns are unboxed directly, so they must hold exactly those
            // types; the text columns pass through ToDisplayString.
            EntryResult item = new EntryResult(-1, null, now, (int)dataRow[ResourceStore.ResolveString(-415531220)], this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415611920)]), (decimal)dataRow[ResourceStore.ResolveString(-415531041)], (decimal)dataRow[ResourceStore.ResolveString(-415531031)], 0, this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415593741)]), this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415535375)]), this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415531013)]), (int)dataRow[ResourceStore.ResolveString(-415531057)], this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415539141)]), (int)dataRow[ResourceStore.ResolveString(-415531201)], this.ToDisplayString(dataRow[ResourceStore.ResolveString(-415602088)]));
            list.Add(item);
        }

        return list.ToArray();
    }

    /// <summary>
    /// Verifica si el <see cref="treeGrid"/> tiene alguien seleccionado
    /// y si el portapapeles tiene copia de los elementos
    /// </summary>
    private bool CanPasteEntries()
    {
        // Paste needs an editable target cell and a non-empty EntryResult array in the application
        // clipboard, which is separate from the system clipboard.
        if (this.CanEditCurrentCell() == false)
        {
            return false;
        }

        if (AppContext.GetClipboard() == null) // Nada en el portapapeles?
        {
            return false;
        }

        EntryResult[] newItems = AppContext.GetClipboard() as EntryResult[];
        if (newItems == null)
        {
            return false;
        }

        if (newItems.Length == 0)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Enables the paste tool exactly when CanPasteEntries allows a paste.
    /// </summary>
    private void UpdatePasteState()
    {
        this.ExtraToolTwo.Enabled = this.CanPasteEntries();
    }

    /// <summary>
    /// Enables the copy tool only when at least one bound data row is selected.
    /// </summary>
    private void UpdateCopyState()
    {
        if (this.HasSelectedRows() == false)
        {
            this.ExtraToolOne.Enabled = false;
            return;
        }

        this.ExtraToolOne.Enabled = true;
    }
    /// <summary>
    /// Copies the selection twice: as grid content on the system clipboard, and as typed entries in
    /// the application clipboard that paste reads.
    /// </summary>
    private void CopySelectedToClipboard()
    {
        DataObject dataObj = this.EntryGrid.GetClipboardContent();
        if (dataObj != null)
        {
            // A failure to reach the system clipboard is ignored, so the typed copy below still
            // takes place.
            try
            {
                Clipboard.SetDataObject(dataObj);
            }
            catch (ExternalException)
            {
            }
            catch (ThreadStateException)
            {
            }
            catch (ArgumentNullException)
            {
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        // Without selected data rows, only the system clipboard copy happens and the application
        // clipboard keeps its previous content.
        if (this.HasSelectedRows() == false)
        {
            return;
        }

        AppContext.SetClipboard(this.GetSelectedEntries());
    }

    /// <summary>
    /// Reads the entries from the application clipboard and inserts them into the current cell's
    /// amount table, once CanPasteEntries agrees.
    /// </summary>
    private void PasteEntries()
    {
        if (this.CanPasteEntries() == false)
        {
            return;
        }

        EntryResult[] newItems = AppContext.GetClipboard() as EntryResult[];
        this.InsertPastedEntries(newItems);
    }

    /// <summary>
    /// Adds each entry as a new row in the amount table of the current tree cell, then recalculates
    /// the line amount of each grid row bound to a new row.
    /// </summary>
    private void InsertPastedEntries(EntryResult[] newItems)
    {
        if (newItems == null)
        {
            return;
        }

        if (newItems.Length == 0)
        {
            return;
        }

        if (this.CanEditCurrentCell() == false)
        {
            return;
        }

        // The target table comes from the current row's definition id and the column's int tag;
        // CanEditCurrentCell has just confirmed both.
        TableDefinition3 tableDefinition = this.treeGrid.GetCurrentCell().OwningRow.Tag as TableDefinition3;
        int codeChapter = (int)this.treeGrid.GetCurrentCell().OwningColumn.Tag;
        // If the entry grid had focus, focus moves to the cancel button while rows are added and
        // is given back at the end.
        bool hasFocus = false;
        if (this.EntryGrid.Focused)
        {
            this.CancelButton.Focus();
            hasFocus = true;
        }

        List<DataRow> addedRows = new List<DataRow>();
        foreach (EntryResult newItem in newItems)
        {
            int addressingCode = newItem.GetPayerId();
            string address = newItem.GetPayerName();

            // A payer id that has no row in RowsByYear is replaced by ValidationCode and
            // ValidationText, so every pasted row names a payer this form knows.
            if (this.RowsByYear.ContainsKey(newItem.GetPayerId()) == false)
            {
                addressingCode = this.ValidationCode;
                address = this.ValidationText;
            }

            AmountTable queryHelper = this.GetTable(tableDefinition.GetId(), codeChapter);

            DataTable table = queryHelper.GetTable();
            DataRow dataRow = table.NewRow();
            dataRow[ResourceStore.ResolveString(-415535375)] = newItem.GetName();
            dataRow[ResourceStore.ResolveString(-415531013)] = newItem.GetSummary();
            dataRow[ResourceStore.ResolveString(-415531220)] = newItem.GetContractorId() ?? -1;
            dataRow[ResourceStore.ResolveString(-415611920)] = newItem.GetContractorName();
            dataRow[ResourceStore.ResolveString(-415531041)] = newItem.GetUnitPrice();
            dataRow[ResourceStore.ResolveString(-415531031)] = newItem.GetQuantity();
            dataRow[ResourceStore.ResolveString(-415531201)] = addressingCode;
            dataRow[ResourceStore.ResolveString(-415602088)] = address;
            dataRow[ResourceStore.ResolveString(-415531057)] = newItem.GetProjectId() ?? -1;
            dataRow[ResourceStore.ResolveString(-415539141)] = newItem.GetProjectName();
            dataRow[ResourceStore.ResolveString(-415593741)] = newItem.GetNote();
            table.Rows.Add(dataRow);

            addedRows.Add(dataRow);
        }
        // The form is marked dirty once, after all entries have been added.
        this.MarkDirty();

        // The grid is scanned for rows bound to the added DataRows so that their indexes can be
        // passed to RecalculateLineAmount.
        var dataGridRows = new List<int>();
        foreach (DataGridViewRow row in this.EntryGrid.Rows)
        {
            if (row.IsNewRow)
            {
                continue;
            }

            object boundItem = row.DataBoundItem;
            if (boundItem == null)
            {
                continue;
            }

            DataRowView view = boundItem as DataRowView;
            if (view == null || addedRows.Contains(view.Row) == false)
            {
                continue;
            }

            dataGridRows.Add(row.Index);
        }

        foreach (int dataGridRow in dataGridRows)
        {
            this.RecalculateLineAmount(dataGridRow);
        }

        if (hasFocus)
        {
            this.EntryGrid.Focus();
        }
    }

    /// <summary>
    /// Asks the user for a new entry for the current tree cell and adds it to that cell's amount
    /// table. It runs the same checks as CanEditCurrentCell, except for the Editing state.
    /// </summary>
    private void AddEntryFromCell(object sender, EventArgs e)
    {
        if (this.CanSaveChanges())
        {
            return;
        }

        if (this.treeGrid.GetCurrentCell() == null)
        {
            return;
        }

        DataGridViewRow row = this.treeGrid.GetCurrentCell().OwningRow;
        if (row == null)
        {
            return;
        }

        object tagV = row.Tag;
        if (tagV == null)
        {
            return;
        }

        TableDefinition3 queryHelper = tagV as TableDefinition3;
        if (queryHelper == null)
        {
            return;
        }

        if (this.EntryGrid.ReadOnly)
        {
            return;
        }

        DataGridViewColumn column = this.treeGrid.GetCurrentCell().OwningColumn;
        if (column == null)
        {
            return;
        }

        tagV = column.Tag;
        if (tagV == null)
        {
            return;
        }

        if (!(tagV is int))
        {
            return;
        }

        bool hasFocus = false;
        if (this.EntryGrid.Focused)
        {
            this.CancelButton.Focus();
            hasFocus = true;
        }

        // The column tag is the day or month number that selects the amount table along with the
        // row definition id.
        int chapter = (int)tagV;

        // The dialog gets the validation payer and a default DateTime; a null result means the
        // user cancelled, and nothing is added.
        var newItem = EntryEditDialog.ShowExistingEntry(queryHelper, this.ValidationCode, this.ValidationText, new DateTime());

        if (newItem == null)
        {
            return;
        }

        AmountTable table1Helper = this.GetTable(queryHelper.GetId(), chapter);
        DataTable table = table1Helper.GetTable();
        DataRow dataRow = table.NewRow();
        dataRow[ResourceStore.ResolveString(-415535375)] = newItem.GetName();
        dataRow[ResourceStore.ResolveString(-415531013)] = newItem.GetSummary();
        dataRow[ResourceStore.ResolveString(-415531220)] = newItem.GetContractorId() ?? -1;
        dataRow[ResourceStore.ResolveString(-415611920)] = newItem.GetContractorName();
        dataRow[ResourceStore.ResolveString(-415531041)] = newItem.GetUnitPrice();
        dataRow[ResourceStore.ResolveString(-415531031)] = newItem.GetQuantity();
        dataRow[ResourceStore.ResolveString(-415531201)] = newItem.GetPayerId();
        dataRow[ResourceStore.ResolveString(-415602088)] = newItem.GetPayerName();
        dataRow[ResourceStore.ResolveString(-415531057)] = newItem.GetProjectId() ?? -1;
        dataRow[ResourceStore.ResolveString(-415539141)] = newItem.GetProjectName();
        dataRow[ResourceStore.ResolveString(-415593741)] = newItem.GetNote();
        table.Rows.Add(dataRow);

        // Unlike paste, an unknown payer is not replaced: the schema is fetched and a row for that
        // payer is added to the form.
        if (this.RowsByYear.ContainsKey(newItem.GetPayerId()) == false)
        {
            var schemaResponse = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            // If the schema request fails, the error is shown and the method returns, after the
            // new row has already been added but before MarkDirty runs.
            if (schemaResponse.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(schemaResponse.GetDescription());
                return;
            }

            ItemDetails gpidata = null;
            // The payer is looked up among top-level columns first, then depth-first through each
            // table with FindNodeById; if it is not found, no row is added.
            foreach (ItemDetails item in schemaResponse.GetColumns())
            {
                if (item.GetIdentifier() == newItem.GetPayerId())
                {
                    gpidata = item;
                    break;
                }
            }

            if (gpidata == null)
            {
                foreach (ReportNode item in schemaResponse.GetTables())
                {
                    ItemDetails result = this.FindNodeById(item, newItem.GetPayerId());
                    if (result != null)
                    {
                        gpidata = result;
                        break;
                    }
                }
            }

            if (gpidata != null)
            {
                this.EnsureEntryRows(gpidata);
            }
        }

        this.MarkDirty();

        // Finds the grid row bound to the new DataRow; if none is found, -1 is passed to
        // RecalculateLineAmount.
        int dataGridRow = -1;
        foreach (DataGridViewRow row1 in this.EntryGrid.Rows)
        {
            if (row1.IsNewRow)
            {
                continue;
            }

            object boundItem = row1.DataBoundItem;
            if (boundItem == null)
            {
                continue;
            }

            DataRowView view = boundItem as DataRowView;
            if (view == null || (object)view.Row != dataRow)
            {
                continue;
            }

            dataGridRow = row1.Index;
            break;
        }

        this.RecalculateLineAmount(dataGridRow);
        if (hasFocus)
        {
            this.EntryGrid.Focus();
        }
    }

    /// <summary>
    /// Adds the values in column col of the leaves under node to the payment or collection sum,
    /// depending on each leaf's pay direction.
    /// </summary>
    private void AccumulateTotals(TreeGridRow node, int col, ref decimal paySum, ref decimal collectSum)
    {
        var tagV = node.Tag;
        if (tagV == null)
        {
            return;
        }

        // Category rows hold no amount of their own and only recurse into their children; rows
        // with any other tag add nothing.
        CategoryNode3 item = tagV as CategoryNode3;
        if (item != null)
        {
            foreach (TreeGridRow child in node.GetChildRows())
            {
                this.AccumulateTotals(child, col, ref paySum, ref collectSum);
            }
        }
        else
        {
            var queryHelper = tagV as TableDefinition3;
            if (queryHelper != null)
            {
                // The cell value is unboxed as decimal, so leaf cells must hold decimals. A sum
                // beyond the decimal range throws OverflowException, which ShowChart catches.
                decimal budget = (decimal)node.GetCells()[col].Value;
                // Expenditure goes to paySum, and every other direction goes to collectSum.
                if (PayDirectionConverter.ToPayDirection(queryHelper) == FMAPayDirection.Expenditure)
                {
                    paySum += budget;
                }
                else
                {
                    collectSum += budget;
                }
            }
        }
    }

    /// <summary>
    /// Builds one chart entry per day or month column, with payment and collection sums, header
    /// total and footer balance, and shows them in a modal chart dialog.
    /// </summary>
    private void ShowChart(object sender, EventArgs e)
    {
        // The list capacity is only an initial size; 20 and 40 leave room for 12 months or 31
        // days.
        List<ChartEntry> charDataList = null;
        if (this.IsAdHoc)
        {
            charDataList = new List<ChartEntry>(20);
        }
        else
        {
            charDataList = new List<ChartEntry>(40);
        }

        // The total column and any column without an int tag are left out, so only day or month
        // columns are charted.
        foreach (DataGridViewColumn column in this.treeGrid.Columns)
        {
            if (column == this.totalColumn)
            {
                continue;
            }

            object columnTag = column.Tag;
            if (columnTag == null || !(columnTag is int))
            {
                continue;
            }

            int dayV = (int)columnTag;
            string day = null;
            if (this.IsAdHoc)
            {
                day = DateComboHelper.GetMonthName(dayV);
            }
            else
            {
                day = dayV.ToString();
            }

            ChartEntry item = new ChartEntry();
            item.Label = day;
            decimal paySum = 0;
            decimal collectSum = 0;

            // An overflow while summing any column shows an error and ends the method before the
            // chart is shown.
            try
            {
                foreach (TreeGridRow node in this.treeGrid.GetRootRows())
                {
                    this.AccumulateTotals(node, column.Index, ref paySum, ref collectSum);
                }
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                return;
            }

            item.Payments = paySum;
            item.Collections = collectSum;
            // The header row's cell is taken as the column total; the balance is read only when a
            // footer row exists.
            item.Total = (decimal)this.HeaderRow.GetCells()[column.Index].Value;
            if (this.FooterRow != null)
            {
                item.Balance = (decimal)this.FooterRow.GetCells()[column.Index].Value;
            }
            charDataList.Add(item);
        }

        using (ChartForm chartForm = new ChartForm())
        {
            chartForm.Width = 1200;
            chartForm.Text = this.Text;

            ChartArea area = chartForm.GetChart().ChartAreas[0];
            Axis xAxis = area.AxisX;
            if (this.IsAdHoc)
            {
                xAxis.Title = string.Format(UiText.AdHocAxisTitleFormat(), this.selectedYear.ToString());
            }
            else
            {
                xAxis.Title = string.Format(UiText.DayAxisTitleFormat(), this.title, this.selectedYear.ToString());
            }
            xAxis.IsStartedFromZero = true;

            // The number format comes from DateComboHelper with false, the same format used for
            // every tooltip below.
            area.AxisY.LabelStyle.Format = DateComboHelper.GetNumberFormat(false);

            Legend legend = chartForm.GetChart().Legends.Add(ResourceStore.ResolveString(-415531410));
            legend.Docking = Docking.Bottom;

            Series paySeries = chartForm.GetChart().Series.Add(ResourceStore.ResolveString(-415541925));
            paySeries.Color = Color.Yellow;
            paySeries.Legend = legend.Name;
            paySeries.LegendText = UiText.PaySeriesLegend();

            Series collectSeries = chartForm.GetChart().Series.Add(ResourceStore.ResolveString(-415541917));
            collectSeries.Color = Color.Green;
            collectSeries.Legend = legend.Name;
            collectSeries.LegendText = UiText.CollectionsLegend();

            // The balance line series exists only when there is a footer row; without one the
            // chart shows just the payment and collection series.
            Series lineSeries = null;
            if (this.FooterRow != null)
            {
                lineSeries = chartForm.GetChart().Series.Add(ResourceStore.ResolveString(-415542003));
                lineSeries.ChartType = SeriesChartType.Line;
                lineSeries.Color = Color.Blue;
                lineSeries.Legend = legend.Name;
                lineSeries.LegendText = UiText.BudgetHeader();
                lineSeries.BorderWidth = 4;
                lineSeries.BorderDashStyle = ChartDashStyle.Solid;
            }

            // Each entry k occupies the axis from k to k+1: bars at k+0.5, its label across k to
            // k+1, and its balance point at k+1. For example, the first entry puts bars at 0.5 and
            // its balance at 1.
            int num = 0;
            decimal previousBalance = 0;
            foreach (ChartEntry item in charDataList)
            {
                double startPosition = num;
                double position = startPosition + 2;
                double midPos = startPosition + 0.5;
                double startPosition2 = num;
                double position2 = num + 1;

                // An empty label spanning two units adds grid ticks between columns, and a second
                // label row carries the day or month text.
                CustomLabel noLabel = xAxis.CustomLabels.Add(startPosition, position, string.Empty);
                noLabel.GridTicks = GridTickTypes.All;
                xAxis.CustomLabels.Add(startPosition2, position2, item.Label, 1, LabelMarkStyle.None, GridTickTypes.None);
                // Bars and tooltips use absolute values, so negative sums are drawn upward.
                DataPoint paySPoint = new DataPoint(midPos, (double)Math.Abs(item.Payments))
                {
                    ToolTip = Math.Abs(item.Payments).ToString(DateComboHelper.GetNumberFormat(false))
                };
                paySeries.Points.Add(paySPoint);

                DataPoint collectSPoint = new DataPoint(midPos, (double)Math.Abs(item.Collections))
                {
                    ToolTip = Math.Abs(item.Collections).ToString(DateComboHelper.GetNumberFormat(false))
                };
                collectSeries.Points.Add(collectSPoint);

                if (this.FooterRow != null)
                {
                    // Before the first entry, a starting point at x = 0 is drawn from the current
                    // result's threshold; it is also the base for the first change.
                    if (num == 0)
                    {
                        decimal prevSBudget = this.CurrentResult.GetThreshold();
                        var prevPoint = new DataPoint(0, (double)prevSBudget)
                        {
                            ToolTip = prevSBudget.ToString(DateComboHelper.GetNumberFormat(false))
                        };
                        lineSeries.Points.Add(prevPoint);
                        previousBalance = prevSBudget;
                    }

                    // The change is measured from the previous balance; for example, a threshold
                    // of 1000 and balances of 1200 and 900 give changes of 200 and -300.
                    decimal balanceChange = 0;
                    try
                    {
                        balanceChange = item.Balance - previousBalance;
                    }
                    catch (OverflowException)
                    {
                        AppContext.ShowError(UiText.AmountOverflowError());
                        return;
                    }

                    previousBalance = item.Balance;

                    var lineSPoint = new DataPoint(position2, (double)item.Balance);
                    string balanceChangeSign = string.Empty;
                    // Only positive changes get an explicit sign prefix, since the number format
                    // already prints the minus of a negative change.
                    if (balanceChange > 0)
                    {
                        balanceChangeSign = ResourceStore.ResolveString(-415541989);
                    }
                    lineSPoint.ToolTip = item.Balance.ToString(DateComboHelper.GetNumberFormat(false)) + ResourceStore.ResolveString(-415602871) + balanceChangeSign + balanceChange.ToString(DateComboHelper.GetNumberFormat(false)) + ResourceStore.ResolveString(-415602878);
                    lineSeries.Points.Add(lineSPoint);
                }

                num++;
            }

            chartForm.ShowDialog();
        }
    }

    /// <summary>
    /// Walks the rows depth-first and turns each into a Node with the selector; when the selector
    /// returns null, that row and all its descendants are left out.
    /// </summary>
    private void CollectNodes(DataRowCollection rootNodes, NodeSelector getTreeData, List<Node> items)
    {
        if (rootNodes == null)
        {
            return;
        }

        foreach (TreeGridRow node in rootNodes)
        {
            Node data = getTreeData(node);
            if (data != null)
            {
                items.Add(data);
                // Children are collected into the new node's own child list, so the Node tree
                // mirrors the grid's nesting.
                this.CollectNodes(node.GetChildRows(), getTreeData, data.GetChildren());
            }
        }
    }

    /// <summary>
    /// Builds a Node from a tree row with the value of its total column. Category rows always
    /// qualify. Table rows qualify only when their pay direction is selected: receipts by
    /// selectObjectives, expenditure by selectPrograms.
    /// </summary>
    private Node CreateNode(TreeGridRow nodeTree, bool selectObjectives, bool selectPrograms)
    {
        if (nodeTree == null)
        {
            return null;
        }

        object nodeTagV = nodeTree.Tag;
        if (nodeTagV == null)
        {
            return null;
        }

        CategoryNode3 objective = nodeTagV as CategoryNode3;
        if (objective != null)
        {
            // The true flag marks category nodes, and the table nodes below pass false.
            return new Node(objective.GetName(), (decimal)nodeTree.GetCells()[this.totalColumn.Index].Value, objective, true, nodeTree, 0);
        }

        TableDefinition3 queryHelper = nodeTagV as TableDefinition3;
        if (queryHelper != null)
        {
            FMAPayDirection payDirection = PayDirectionConverter.ToPayDirection(queryHelper);
            bool selectData = false;
            if (selectObjectives && payDirection == FMAPayDirection.Receipts)
            {
                selectData = true;
            }
            if (selectPrograms && payDirection == FMAPayDirection.Expenditure)
            {
                selectData = true;
            }

            if (selectData)
            {
                return new Node(queryHelper.GetName(), (decimal)nodeTree.GetCells()[this.totalColumn.Index].Value, queryHelper, false, nodeTree, 0);
            }
        }

        // Null is returned for untagged rows, unknown tags and unselected directions, which makes
        // CollectNodes skip their whole subtree.
        return null;
    }

    /// <summary>
    /// Selector for categories plus expenditure table rows only.
    /// </summary>
    private Node CreateExpenditureNode(TreeGridRow nodeTree)
    {
        return this.CreateNode(nodeTree, false, true);
    }

    /// <summary>
    /// Selector for categories plus both receipt and expenditure table rows.
    /// </summary>
    private Node CreateNodeWithCategories(TreeGridRow nodeTree)
    {
        return this.CreateNode(nodeTree, true, true);
    }
}
