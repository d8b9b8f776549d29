/*
 * Opens budget windows of several kinds and refreshes ones that are already open. Each public
 * entry point gets a key from a picker or lookup and asks DelegateBridge for a DataModel. It then
 * either reuses the window stored under that key in a static registry for that kind, or builds,
 * registers and shows a new MDI child. A reused window is refreshed in a fixed order: capture its
 * selection and grid state, replace CurrentResult, rebuild the grid, then restore the state and
 * reselect through SelectCurrentRow. PopulateTree fills the grid rows, a matching TreeNode
 * hierarchy, and the rowsById and RowsByWeek maps that SelectCurrentRow later searches.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using TortaRo.Common;

public sealed partial class BudgetForm : System.Windows.Forms.Form
{
    #region Events

    #region Initialize

    /// <summary>
    /// Moves the grid's current cell back to the row and column described by a PendingSelection
    /// captured before a rebuild. The column comes from ColumnId: a positive value is looked up in
    /// columnsById, 0 or anything below -3 means the first column, and -1 to -3 are read as a
    /// ColumnSlot. The row is resolved from the first id that is set, in the order AccountId
    /// (non-negative), CategoryId, ReportId, ItemNumber, and finally AccountId as a RowSlot.
    /// </summary>
    private void SelectCurrentRow(BudgetForm.PendingSelection e)
    {
        TreeGridRow dataGridViewRow = null;
        int num = -1;
        // Example: ColumnId 5 takes the index of the column registered under 5, while ColumnId -7
        // falls through to column 0.
        if (e.ColumnId > 0)
        {
            num = this.columnsById[e.ColumnId].Index;
        }
        else if (e.ColumnId == 0 || e.ColumnId < -3)
        {
            num = 0;
        }
        else
        {
            // Only -1, -2 and -3 reach this switch; a value that matches none of the named slots
            // falls back to the Id column.
            switch ((ColumnSlot)e.ColumnId)
            {
                case ColumnSlot.Id:
                    num = this.IdColumn.Index;
                    break;
                case ColumnSlot.Name:
                    num = this.NameColumn.Index;
                    break;
                case ColumnSlot.Total:
                    num = this.totalColumn.Index;
                    break;
                default:
                    num = this.IdColumn.Index;
                    break;
            }
        }
        // Clamps a negative column index to 0 so the cell lookup at the end never uses a negative
        // position.
        if (num < 0)
            num = 0;
        // A non-negative AccountId is a data row id and is resolved through rowsById in the final
        // else branch; negative values mean another id identifies the row.
        if (e.AccountId < 0)
        {
            // Category rows are registered in RowsByWeek by PopulateTree, keyed by category id.
            if (e.CategoryId >= 0)
            {
                if (!this.RowsByWeek.TryGetValue(e.CategoryId, out dataGridViewRow))
                    dataGridViewRow = null;
            }
            else if (e.ReportId >= 0)
            {
                // IsGroup switches the same ReportId between the RowsByGroup and RowsByMonth maps.
                if (e.IsGroup)
                {
                    if (!this.RowsByGroup.TryGetValue(e.ReportId, out dataGridViewRow))
                        dataGridViewRow = null;
                }
                else if (!this.RowsByMonth.TryGetValue(e.ReportId, out dataGridViewRow))
                    dataGridViewRow = null;
            }
            else if (e.ItemNumber >= 0)
            {
                // ItemNumber is split the same way: RowsByAccount when grouped, RowsByYear
                // otherwise. RowsByYear is also the map TryAutoPrint scans.
                if (e.IsGroup)
                {
                    if (!this.RowsByAccount.TryGetValue(e.ItemNumber, out dataGridViewRow))
                        dataGridViewRow = null;
                }
                else if (!this.RowsByYear.TryGetValue(e.ItemNumber, out dataGridViewRow))
                    dataGridViewRow = null;
            }
            else
            {
                // Reached only when every other id is negative; AccountId itself then names a
                // fixed row slot.
                switch ((RowSlot)e.AccountId)
                {
                    case RowSlot.Header:
                        dataGridViewRow = this.HeaderRow;
                        break;
                    case RowSlot.Footer:
                        dataGridViewRow = this.FooterRow;
                        break;
                    default:
                        dataGridViewRow = null;
                        break;
                }
            }
        }
        else if (!this.rowsById.TryGetValue(e.AccountId, out dataGridViewRow))
            dataGridViewRow = null;
        // A missing key or an unknown slot leaves the current cell as it was instead of throwing.
        if (dataGridViewRow == null)
            return;
        // num indexes this row's cells, so it must be below the number of cells in the row.
        this.treeGrid.SetCurrentCell(dataGridViewRow.GetCells()[num]);
    }

    /// <summary>
    /// Opens or refreshes a record window in one of three modes. show takes priority over edit, and
    /// edit takes priority over the default list mode. Each mode has its own registry:
    /// OpenProfilesB for show, OpenSessions keyed by displayDate for edit, and OpenProfilesA
    /// otherwise. In edit mode with correct set, no registry is read or written, so every
    /// correction call builds a fresh window. displayDate is read only in edit mode; the list and
    /// show callers pass null.
    /// </summary>
    public static void OpenRecord(RowKey row, bool show, bool activate, bool edit,
        PeriodKey displayDate, bool correct)
    {
        // A null key ends the call with no message.
        if (row == null)
            return;
        BudgetForm openedForm = null;
        DataModel collection = null;
        if (show)
        {
            // If the key is absent, openedForm stays null, which leads to the new-window path
            // below.
            OpenProfilesB.TryGetValue(row, out openedForm);
        }
        else if (edit)
        {
            if (!correct)
                OpenSessions.TryGetValue(displayDate, out openedForm);
        }
        else
        {
            OpenProfilesA.TryGetValue(row, out openedForm);
        }
        if (openedForm != null)
        {
            if (show)
            {
                // The item id and version are narrowed to short and byte for the request. Show
                // mode is the only one that passes true here and the only one that uses the Alt
                // converter.
                collection = DelegateBridge.ConvertPrioritizedRecordToDataModelAlt(new PrioritizedRecord(
                        AppContext.GetSession().GetLimit(),
                        AppContext.GetSession().GetOwnerId(),
                        (short)row.GetItemId(),
                        (byte)row.GetVersion(),
                        true,
                        row.GetIsTemporary()));
            }
            else if (edit)
            {
                // Edit requests carry the period date instead of the item id and version.
                collection = DelegateBridge.ConvertDateRecordToDataModel(new DateRecord(
                        AppContext.GetSession().GetLimit(),
                        AppContext.GetSession().GetOwnerId(),
                        displayDate.GetPeriodDate(),
                        row.GetIsTemporary()));
            }
            else
            {
                collection = DelegateBridge.ConvertPrioritizedRecordToDataModel(new PrioritizedRecord(
                        AppContext.GetSession().GetLimit(),
                        AppContext.GetSession().GetOwnerId(),
                        (short)row.GetItemId(),
                        (byte)row.GetVersion(),
                        false,
                        row.GetIsTemporary()));
            }
            // On failure the open window keeps its previous data and is still activated when
            // asked.
            if (collection.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(collection.GetDescription());
                if (activate)
                    openedForm.Activate();
                return;
            }
            // Both states are read from the grid as it currently is, so they must be captured
            // before CurrentResult is replaced and RebuildGridView runs.
            PendingSelection varSelection = openedForm.BuildSelectionState();
            GridSnapshot varSnapshot = openedForm.CaptureGridState();
            openedForm.CurrentResult = collection;
            if (edit)
            {
                // Only edit windows take the correction flag and the validation code and label
                // from the reloaded result.
                openedForm.IsBusy = correct;
                openedForm.ValidationCode = collection.GetRevision();
                openedForm.ValidationText = collection.GetLabel();
            }
            // IsLoading follows the result's header flag on every refresh, in all three modes.
            openedForm.IsLoading = collection.GetHasHeader();
            // A refresh passes true; a newly built window passes false.
            openedForm.RebuildGridView(true);
            openedForm.RestoreGridState(varSnapshot);
            openedForm.SelectCurrentRow(varSelection);
            if (activate)
            {
                openedForm.Activate();
            }
            return;
        }
        // No open window was found, so the same request is built again for a new form.
        if (show)
        {
            collection = DelegateBridge.ConvertPrioritizedRecordToDataModelAlt(new PrioritizedRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)row.GetItemId(),
                    (byte)row.GetVersion(),
                    true,
                    row.GetIsTemporary()));
        }
        else if (edit)
        {
            collection = DelegateBridge.ConvertDateRecordToDataModel(new DateRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    displayDate.GetPeriodDate(),
                    row.GetIsTemporary()));
        }
        else
        {
            collection = DelegateBridge.ConvertPrioritizedRecordToDataModel(new PrioritizedRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)row.GetItemId(),
                    (byte)row.GetVersion(),
                    false,
                    row.GetIsTemporary()));
        }
        // A failed first load shows the error and creates no window.
        if (collection.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(collection.GetDescription());
            return;
        }
        openedForm = new BudgetForm();
        // IsDirty records show mode and IsLocked records edit mode; TryAutoPrint reads both.
        openedForm.IsDirty = show;
        openedForm.IsLocked = edit;
        if (edit)
        {
            openedForm.IsBusy = correct;
            // LastDate and CurrentSession are set only here, when the window is created in edit
            // mode; a later refresh leaves them unchanged.
            openedForm.LastDate = new DateTime?(displayDate.GetPeriodDate());
            openedForm.CurrentSession = displayDate;
            openedForm.ValidationCode = collection.GetRevision();
            openedForm.ValidationText = collection.GetLabel();
        }
        openedForm.CurrentResult = collection;
        // Record windows use the Period view, batch and ledger windows use Summary, and document
        // windows use Budget.
        openedForm.viewMode = ViewMode.Period;
        openedForm.isNew = true;
        openedForm.IsLoading = collection.GetHasHeader();
        // selectedYear and month come from the key's item id and version; TryAutoPrint builds a
        // date from them.
        openedForm.selectedYear = row.GetItemId();
        openedForm.title = row.GetLabel();
        openedForm.month = row.GetVersion();
        // Record windows have neither a Profile nor a Period, unlike ledger and batch windows.
        openedForm.Profile = null;
        openedForm.Period = null;
        openedForm.IsAdHoc = row.GetIsTemporary();
        openedForm.RebuildGridView(false);
        // WinForms requires the main form to be an MDI container for this assignment to succeed.
        openedForm.MdiParent = (Form)AppContext.GetMainForm();
        // Registering before Show means the next call with an equal key refreshes this window
        // instead of opening another. Correction windows in edit mode are never registered.
        if (show)
        {
            OpenProfilesB[row] = openedForm;
        }
        else if (edit)
        {
            if (!correct)
                OpenSessions[displayDate] = openedForm;
        }
        else
        {
            OpenProfilesA[row] = openedForm;
        }
        // ExpandOnOpen runs before the window is shown; TryAutoPrint runs after.
        openedForm.ExpandOnOpen();
        openedForm.Show();
        openedForm.TryAutoPrint();
    }

    /// <summary>
    /// Opens the monthly entries window for this record when any year row has data. Edit windows
    /// (IsLocked) never do this, and AccountButton must be both visible and enabled.
    /// </summary>
    private void TryAutoPrint()
    {
        if (IsLocked)
            return;
        if (!AccountButton.Visible || !AccountButton.Enabled)
            return;
        // Any stops at the first year row whose total cell holds a non-zero decimal; with no year
        // rows the result is false. It is computed before the date check.
        bool varCanExecute = this.RowsByYear.Keys.Any(HasYearData);
        if (IsDirty)
        {
            // In show mode the period must already have begun. The date starts at the first of
            // January of selectedYear and, unless IsAdHoc, moves to the first of the window's
            // month; for example, month 3 gives the first of March of that year.
            DateTime _NowDate = new DateTime(selectedYear, 1, 1);
            if (!IsAdHoc)
                _NowDate = _NowDate.AddMonths(month - 1);
            // A period whose first day is still ahead is skipped; the current month passes because
            // its first day is not after now.
            if (_NowDate > DateTime.Now)
                return;
        }
        // The entries window receives every year row id, not only the ones with data.
        if (varCanExecute)
            MonthlyEntriesForm.ShowForPeriod(selectedYear, month, IsAdHoc, IsDirty, this, true, this.RowsByYear.Keys.ToArray());
    }

    /// <summary>
    /// True when the year row with this id shows a non-zero total.
    /// </summary>
    private bool HasYearData(int id)
    {
        // When called from TryAutoPrint, the id comes from RowsByYear.Keys, so the indexer finds
        // the row. A null or non-decimal cell value counts as no data.
        object value = this.RowsByYear[id].GetCells()[this.totalColumn.Index].Value;
        return value is decimal && (decimal)value != 0m;
    }

    /// <summary>
    /// Opens an edit-mode record window for a month. With current set, a record is picked and the
    /// period date is the last day of its month. Otherwise a date is picked and used as it is, and
    /// the month and year are taken from it. Both paths pass activate and edit as true and pass
    /// correct through, so correction windows are never reused.
    /// </summary>
    public static void OpenPeriod(bool current, bool correct)
    {
        RowKey packetFilter;
        PeriodKey periodKey;
        DateTime varEndDate;
        if (current)
        {
            packetFilter = RecordLookup.SelectRecord(false);
            if (packetFilter == null)
                return;
            // The picked record is marked temporary, so the requests OpenRecord builds carry that
            // flag and the new window's IsAdHoc is set.
            packetFilter.SetIsTemporary(true);
            periodKey = new PeriodKey();
            periodKey.SetMonthPeriod(true);
            periodKey.SetLabel(packetFilter.GetLabel());
            // The item id serves as the year and the version as the month; a version outside 1 to
            // 12 makes this constructor throw. Example: year Y, month 2 gives the first of
            // February, one month later the first of March, and one day back the last day of
            // February (28 or 29).
            varEndDate = new DateTime(packetFilter.GetItemId(), packetFilter.GetVersion(), 1);
            varEndDate = varEndDate.AddMonths(1);
            varEndDate = varEndDate.AddDays(-1);
            periodKey.SetPeriodDate(varEndDate);
            OpenRecord(packetFilter, false, true, true, periodKey, correct);
            return;
        }
        // A picker result without a value ends the call.
        DateTime? varManualDate = DatePickerDialog.PickDate();
        if (!varManualDate.HasValue)
            return;
        // The key is built from the picked date: version is the month, item id is the year, the
        // label is the month name, and the key is not temporary.
        RowKey objRowKey = new RowKey();
        objRowKey.SetIsTemporary(false);
        DateTime varPickedDate = varManualDate.Value;
        objRowKey.SetVersion(varPickedDate.Month);
        objRowKey.SetLabel(DateComboHelper.GetMonthName(objRowKey.GetVersion()));
        objRowKey.SetItemId(varPickedDate.Year);
        PeriodKey varPeriodKey = new PeriodKey();
        varPeriodKey.SetMonthPeriod(false);
        varPeriodKey.SetLabel(objRowKey.GetLabel());
        // Unlike the current path, the picked date itself is stored rather than the month end, and
        // the key is not marked as a month period.
        varPeriodKey.SetPeriodDate(varManualDate.Value);
        OpenRecord(objRowKey, false, true, true, varPeriodKey, correct);
    }

    /// <summary>
    /// Opens a list-mode record window (show and edit both false), registered in OpenProfilesA.
    /// pick chooses the number picker over the record lookup, and a null result ends the call. No
    /// period key is needed outside edit mode.
    /// </summary>
    public static void OpenCurrentRecord(bool pick)
    {
        RowKey packetFilter;
        if (pick)
        {
            packetFilter = NumberPickerDialog.ShowAndCreate();
        }
        else
        {
            packetFilter = RecordLookup.SelectRecord(false);
        }
        if (packetFilter == null)
            return;
        OpenRecord(packetFilter, false, true, false, null, false);
    }

    /// <summary>
    /// Works like OpenCurrentRecord but in show mode. The window goes into OpenProfilesB, loads
    /// through the Alt converter and gets IsDirty, which makes TryAutoPrint check that the period
    /// has begun.
    /// </summary>
    public static void OpenCurrentRecordAlt(bool pick)
    {
        RowKey packetFilter;
        if (pick)
        {
            packetFilter = NumberPickerDialog.ShowAndCreate();
        }
        else
        {
            packetFilter = RecordLookup.SelectRecord(false);
        }
        if (packetFilter == null)
            return;
        OpenRecord(packetFilter, true, true, false, null, false);
    }

    /// <summary>
    /// The picker result goes straight to ShowBatch, which ignores null.
    /// </summary>
    public static void OpenBatch(bool pick)
    {
        BatchKey2 batchKey = YearPickerDialog.ShowYearPicker(pick);
        ShowBatch(batchKey, true);
    }

    /// <summary>
    /// Opens or refreshes a batch window tracked in OpenKeysA, loading through a ScheduleRecord
    /// request. A refresh follows the same capture, replace, rebuild, restore and reselect order as
    /// OpenRecord. A new window gets Status Batch, the Summary view and the batch's page as its
    /// Period.
    /// </summary>
    public static void ShowBatch(BatchKey2 batchKey, bool activate)
    {
        if (batchKey == null)
            return;
        BudgetForm _Form = null;
        DataModel collection = null;
        // An open window for this key is reloaded in place rather than duplicated.
        if (OpenKeysA.TryGetValue(batchKey, out _Form))
        {
            collection = DelegateBridge.ConvertScheduleRecordToDataModel(new ScheduleRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)batchKey.GetYear(),
                    (byte)batchKey.GetMonth(),
                    batchKey.GetPage().GetNumber(),
                    batchKey.GetIsAdHoc()));
            // On failure the open window keeps its old result and is only activated.
            if (collection.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(collection.GetDescription());
                if (activate)
                    _Form.Activate();
                return;
            }
            PendingSelection varSelection = _Form.BuildSelectionState();
            GridSnapshot varSnapshot = _Form.CaptureGridState();
            _Form.CurrentResult = collection;
            _Form.RebuildGridView(true);
            _Form.RestoreGridState(varSnapshot);
            _Form.SelectCurrentRow(varSelection);
            if (activate)
                _Form.Activate();
            return;
        }
        collection = DelegateBridge.ConvertScheduleRecordToDataModel(new ScheduleRecord(
                AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(),
                (short)batchKey.GetYear(),
                (byte)batchKey.GetMonth(),
                batchKey.GetPage().GetNumber(),
                batchKey.GetIsAdHoc()));
        if (collection.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(collection.GetDescription());
            return;
        }
        _Form = new BudgetForm();
        _Form.CurrentResult = collection;
        // Status marks the kind of window; each batch and ledger opener sets its own value.
        _Form.Status = BudgetPeriod.Batch;
        _Form.viewMode = ViewMode.Summary;
        _Form.isNew = true;
        _Form.selectedYear = batchKey.GetYear();
        _Form.title = batchKey.GetTitle();
        _Form.month = batchKey.GetMonth();
        _Form.Profile = null;
        _Form.Period = batchKey.GetPage();
        _Form.IsAdHoc = batchKey.GetIsAdHoc();
        _Form.RebuildGridView(false);
        _Form.MdiParent = (Form)AppContext.GetMainForm();
        // Registered before Show, so a repeat call with an equal key takes the refresh path.
        OpenKeysA[batchKey] = _Form;
        _Form.ExpandOnOpen();
        _Form.Show();
    }

    /// <summary>
    /// SelectLedger receives pick and true; OpenLedgerAlt passes false in the second argument
    /// instead.
    /// </summary>
    public static void OpenLedger(bool pick)
    {
        CacheKey ledgerKey = LedgerLookup.SelectLedger(pick, true);
        ShowLedger(ledgerKey, true);
    }

    /// <summary>
    /// Ledger counterpart of ShowBatch. Windows live in OpenKeysB and load through an IndexedRecord
    /// built from the partition, revision, key number and partial flag. The ledger's key becomes
    /// Profile and Period stays null; partition and revision fill selectedYear and month.
    /// </summary>
    public static void ShowLedger(CacheKey ledgerKey, bool activate)
    {
        if (ledgerKey == null)
            return;
        BudgetForm _Form = null;
        DataModel collection = null;
        // An open window for this ledger key is reloaded in place.
        if (OpenKeysB.TryGetValue(ledgerKey, out _Form))
        {
            collection = DelegateBridge.ConvertIndexedRecordToDataModel(new IndexedRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)ledgerKey.GetPartition(),
                    (byte)ledgerKey.GetRevision(),
                    ledgerKey.GetKey().GetNumber(),
                    ledgerKey.IsPartial()));
            if (collection.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(collection.GetDescription());
                if (activate)
                    _Form.Activate();
                return;
            }
            PendingSelection varSelection = _Form.BuildSelectionState();
            GridSnapshot varSnapshot = _Form.CaptureGridState();
            _Form.CurrentResult = collection;
            _Form.RebuildGridView(true);
            _Form.RestoreGridState(varSnapshot);
            _Form.SelectCurrentRow(varSelection);
            if (activate)
                _Form.Activate();
            return;
        }
        collection = DelegateBridge.ConvertIndexedRecordToDataModel(new IndexedRecord(
                AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(),
                (short)ledgerKey.GetPartition(),
                (byte)ledgerKey.GetRevision(),
                ledgerKey.GetKey().GetNumber(),
                ledgerKey.IsPartial()));
        if (collection.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(collection.GetDescription());
            return;
        }
        _Form = new BudgetForm();
        _Form.CurrentResult = collection;
        _Form.Status = BudgetPeriod.Ledger;
        _Form.viewMode = ViewMode.Summary;
        _Form.isNew = true;
        _Form.selectedYear = ledgerKey.GetPartition();
        _Form.title = ledgerKey.GetLabel();
        _Form.month = ledgerKey.GetRevision();
        // Ledger windows carry their key as Profile, whereas batch windows carry a page as Period.
        _Form.Profile = ledgerKey.GetKey();
        _Form.Period = null;
        _Form.IsAdHoc = ledgerKey.IsPartial();
        _Form.RebuildGridView(false);
        _Form.MdiParent = (Form)AppContext.GetMainForm();
        OpenKeysB[ledgerKey] = _Form;
        _Form.ExpandOnOpen();
        _Form.Show();
    }

    /// <summary>
    /// Uses the same picker as OpenBatch, but the result goes to ShowBatchAlt, which keeps its own
    /// registry.
    /// </summary>
    public static void OpenBatchAlt(bool pick)
    {
        BatchKey2 batchKey = YearPickerDialog.ShowYearPicker(pick);
        ShowBatchAlt(batchKey, true);
    }

    /// <summary>
    /// Variant of ShowBatch with a separate registry, OpenKeysC, and a BatchAltRequest load. An
    /// equal batch key can therefore have one window here and another in ShowBatch.
    /// </summary>
    public static void ShowBatchAlt(BatchKey2 batchKey, bool activate)
    {
        if (batchKey == null)
            return;
        BudgetForm openedForm = null;
        DataModel response = null;
        if (OpenKeysC.TryGetValue(batchKey, out openedForm))
        {
            response = DelegateBridge.ConvertBatchAltRequestToDataModel(new BatchAltRequest(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)batchKey.GetYear(),
                    (byte)batchKey.GetMonth(),
                    batchKey.GetPage().GetNumber(),
                    batchKey.GetIsAdHoc()));
            if (response.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(response.GetDescription());
                if (activate)
                    openedForm.Activate();
                return;
            }
            PendingSelection selection = openedForm.BuildSelectionState();
            GridSnapshot snapshot = openedForm.CaptureGridState();
            openedForm.CurrentResult = response;
            openedForm.RebuildGridView(true);
            openedForm.RestoreGridState(snapshot);
            openedForm.SelectCurrentRow(selection);
            if (activate)
                openedForm.Activate();
            return;
        }
        response = DelegateBridge.ConvertBatchAltRequestToDataModel(new BatchAltRequest(
                AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(),
                (short)batchKey.GetYear(),
                (byte)batchKey.GetMonth(),
                batchKey.GetPage().GetNumber(),
                batchKey.GetIsAdHoc()));
        if (response.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(response.GetDescription());
            return;
        }
        openedForm = new BudgetForm();
        openedForm.CurrentResult = response;
        // BatchAlt distinguishes these windows from the ones ShowBatch creates for the same key.
        openedForm.Status = BudgetPeriod.BatchAlt;
        openedForm.viewMode = ViewMode.Summary;
        openedForm.isNew = true;
        openedForm.selectedYear = batchKey.GetYear();
        openedForm.title = batchKey.GetTitle();
        openedForm.month = batchKey.GetMonth();
        openedForm.Profile = null;
        openedForm.Period = batchKey.GetPage();
        openedForm.IsAdHoc = batchKey.GetIsAdHoc();
        openedForm.RebuildGridView(false);
        openedForm.MdiParent = (Form)AppContext.GetMainForm();
        OpenKeysC[batchKey] = openedForm;
        openedForm.ExpandOnOpen();
        openedForm.Show();
    }

    /// <summary>
    /// Passes false as the second SelectLedger argument, where OpenLedger passes true.
    /// </summary>
    public static void OpenLedgerAlt(bool pick)
    {
        CacheKey ledgerKey = LedgerLookup.SelectLedger(pick, false);
        ShowLedgerAlt(ledgerKey, true);
    }

    /// <summary>
    /// Variant of ShowLedger with the registry OpenKeysD, an ExtendedDataRecord load and Status
    /// LedgerAlt; otherwise the steps match ShowLedger.
    /// </summary>
    public static void ShowLedgerAlt(CacheKey ledgerKey, bool activate)
    {
        if (ledgerKey == null)
            return;
        BudgetForm _Form = null;
        DataModel collection = null;
        if (OpenKeysD.TryGetValue(ledgerKey, out _Form))
        {
            collection = DelegateBridge.ConvertExtendedDataRecordToDataModel(new ExtendedDataRecord(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    (short)ledgerKey.GetPartition(),
                    (byte)ledgerKey.GetRevision(),
                    ledgerKey.GetKey().GetNumber(),
                    ledgerKey.IsPartial()));
            if (collection.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(collection.GetDescription());
                if (activate)
                    _Form.Activate();
                return;
            }
            PendingSelection _Selection = _Form.BuildSelectionState();
            GridSnapshot varSnapshot = _Form.CaptureGridState();
            _Form.CurrentResult = collection;
            _Form.RebuildGridView(true);
            _Form.RestoreGridState(varSnapshot);
            _Form.SelectCurrentRow(_Selection);
            if (activate)
                _Form.Activate();
            return;
        }
        collection = DelegateBridge.ConvertExtendedDataRecordToDataModel(new ExtendedDataRecord(
                AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(),
                (short)ledgerKey.GetPartition(),
                (byte)ledgerKey.GetRevision(),
                ledgerKey.GetKey().GetNumber(),
                ledgerKey.IsPartial()));
        if (collection.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(collection.GetDescription());
            return;
        }
        _Form = new BudgetForm();
        _Form.CurrentResult = collection;
        _Form.Status = BudgetPeriod.LedgerAlt;
        _Form.viewMode = ViewMode.Summary;
        _Form.isNew = true;
        _Form.selectedYear = ledgerKey.GetPartition();
        _Form.title = ledgerKey.GetLabel();
        _Form.month = ledgerKey.GetRevision();
        _Form.Profile = ledgerKey.GetKey();
        _Form.Period = null;
        _Form.IsAdHoc = ledgerKey.IsPartial();
        _Form.RebuildGridView(false);
        _Form.MdiParent = (Form)AppContext.GetMainForm();
        OpenKeysD[ledgerKey] = _Form;
        _Form.ExpandOnOpen();
        _Form.Show();
    }

    /// <summary>
    /// Picks a document and opens it with activation; the window that ShowDocument returns is not
    /// used here.
    /// </summary>
    internal static void OpenDocument(bool pick)
    {
        BudgetDetailRequest detailRequest = BudgetLookup.SelectDetail(pick);
        if (detailRequest == null)
            return;
        ShowDocument(detailRequest, true);
    }

    /// <summary>
    /// Opens or refreshes a budget document window and returns it. It returns null only when no
    /// window was open and the first load failed. When the load for an open window fails, that
    /// window is returned unchanged. Rights are worked out first: an administrator gets
    /// EditAndReady, anyone else gets the rights for the listing's number.
    /// </summary>
    internal static BudgetForm ShowDocument(BudgetDetailRequest filter, bool activate)
    {
        EditMode2 varFactRightLevel = EditMode2.None;
        if (AppContext.GetSession().IsAdministrator())
        {
            varFactRightLevel = EditMode2.EditAndReady;
        }
        else
        {
            varFactRightLevel = AppContext.GetSession().GetDirectionRights(filter.GetListing().GetNumber());
        }
        DataModel response = null;
        BudgetForm openedWindow = null;
        if (OpenEntryKeys.TryGetValue(filter, out openedWindow))
        {
            // An open window is returned without reloading when isLoaded is false and
            // IsSaveAllowed returns true. For a correction request the user is also told that it
            // is already open.
            if (!openedWindow.isLoaded && openedWindow.IsSaveAllowed())
            {
                if (filter.GetIsCorrection())
                    AppContext.ShowInfo(UiText.AlreadyOpened());
                if (activate)
                    openedWindow.Activate();
                return openedWindow;
            }
            // The request names the listing, page and entry id. The refresh and new paths pass the
            // same two zero arguments.
            response = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(
                    AppContext.GetSession().GetLimit(),
                    AppContext.GetSession().GetOwnerId(),
                    filter.GetListing().GetNumber(),
                    filter.GetPage().GetNumber(),
                    0,
                    0,
                    filter.GetIsCorrection(),
                    filter.GetIsAdHoc(),
                    new int?(filter.GetEntry().GetId())));
            if (response.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(response.GetDescription());
                if (activate)
                    openedWindow.Activate();
                return openedWindow;
            }
            PendingSelection varSelection = openedWindow.BuildSelectionState();
            GridSnapshot varSnapshot = openedWindow.CaptureGridState();
            openedWindow.CurrentResult = response;
            // A reloaded window is never treated as new, while a new window takes isNew from the
            // result's filtered flag.
            openedWindow.isNew = false;
            openedWindow.ValidationCode = response.GetRevision();
            openedWindow.ValidationText = response.GetLabel();
            // ActiveSelection3 is rebuilt from the result's options on every load; SaveChanges
            // checks it to choose which request to send.
            openedWindow.ActiveSelection3 = new LookupEntry(response.GetOptions().GetRank(), response.GetOptions().GetCaption(),
                response.GetOptions().GetLimit(), response.GetOptions().GetNote(), response.GetOptions().GetTag(), true);
            // Access is reapplied from the rights computed at the top together with the result's
            // visible and filtered flags, before the grid is rebuilt.
            ApplyAccess(openedWindow, varFactRightLevel, response.GetIsVisible(), response.GetIsFiltered());
            openedWindow.ClearDirty();
            openedWindow.RebuildGridView(true);
            openedWindow.RestoreGridState(varSnapshot);
            openedWindow.SelectCurrentRow(varSelection);
            if (activate)
                openedWindow.Activate();
            // A non-null title in the result is formatted into the OpenedOnOtherWorkstation
            // message, shown after the window is activated.
            if (response.GetTitle() != null)
            {
                AppContext.ShowInfo(string.Format(UiText.OpenedOnOtherWorkstation(), response.GetTitle()));
            }
            return openedWindow;
        }
        response = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(
                AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(),
                filter.GetListing().GetNumber(),
                filter.GetPage().GetNumber(),
                0,
                0,
                filter.GetIsCorrection(),
                filter.GetIsAdHoc(),
                new int?(filter.GetEntry().GetId())));
        if (response.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(response.GetDescription());
            // openedWindow is still null at this point, so the caller receives null.
            return openedWindow;
        }
        openedWindow = new BudgetForm();
        // Document windows have no year, month or title; the filter's listing and page identify
        // them instead.
        openedWindow.viewMode = ViewMode.Budget;
        openedWindow.CurrentResult = response;
        openedWindow.isNew = response.GetIsFiltered();
        openedWindow.selectedYear = 0;
        openedWindow.month = 0;
        openedWindow.title = string.Empty;
        openedWindow.ValidationCode = response.GetRevision();
        openedWindow.ValidationText = response.GetLabel();
        openedWindow.Profile = filter.GetListing();
        openedWindow.Period = filter.GetPage();
        openedWindow.IsAdHoc = filter.GetIsAdHoc();
        openedWindow.ActiveSelection3 = new LookupEntry(response.GetOptions().GetRank(), response.GetOptions().GetCaption(),
            response.GetOptions().GetLimit(), response.GetOptions().GetNote(), response.GetOptions().GetTag(), true);
        ApplyAccess(openedWindow, varFactRightLevel, response.GetIsVisible(), response.GetIsFiltered());
        openedWindow.RebuildGridView(false);
        openedWindow.MdiParent = (Form)AppContext.GetMainForm();
        // Registered under the request object itself, so a later ShowDocument with an equal
        // request refreshes this window.
        OpenEntryKeys[filter] = openedWindow;
        openedWindow.ExpandOnOpen();
        openedWindow.Show();
        if (response.GetTitle() != null)
        {
            AppContext.ShowInfo(string.Format(UiText.OpenedOnOtherWorkstation(), response.GetTitle()));
        }
        return openedWindow;
    }

    /// <summary>
    /// Sends this window's keys back through an opener, clearing the dirty state first. Without an
    /// ActiveSelection3 it passes a BudgetLoadRequest built from the page, listing, title, month,
    /// year and ad hoc flag to OpenOrActivate. With one, it passes a BudgetDetailRequest for that
    /// entry to ShowDocument. Both requests have the correction flag off.
    /// </summary>
    private void SaveChanges()
    {
        ClearDirty();
        BudgetLoadRequest loadRequest;
        if (ActiveSelection3 == null)
        {
            loadRequest = new BudgetLoadRequest();
            loadRequest.SetPage(Period);
            loadRequest.SetListing(Profile);
            loadRequest.SetTitle(title);
            loadRequest.SetMonth(month);
            loadRequest.SetYear(selectedYear);
            loadRequest.SetIsCorrection(false);
            loadRequest.SetIsAdHoc(IsAdHoc);
            OpenOrActivate(loadRequest, true);
            return;
        }
        BudgetDetailRequest detailRequest = new BudgetDetailRequest();
        detailRequest.SetPage(Period);
        detailRequest.SetListing(Profile);
        detailRequest.SetIsAdHoc(IsAdHoc);
        detailRequest.SetIsCorrection(false);
        detailRequest.SetEntry(ActiveSelection3);
        ShowDocument(detailRequest, true);
    }

    /// <summary>
    /// Adds the children of idt under parent in the grid and under ParentNode in the tree. All
    /// visible categories come first, each with its full subtree, followed by idt's visible items.
    /// A hidden category is skipped together with everything beneath it. The grid row and the tree
    /// node for the same entry share one Tag object.
    /// </summary>
    private void PopulateTree(TreeGridRow parent, System.Windows.Forms.TreeNode ParentNode, CategoryNode3 idt)
    {
        // With no child list, idt's items are skipped as well, because this return comes before
        // the item loop.
        if (idt.GetChildren10() == null)
            return;
        foreach (CategoryNode3 varChildNode in idt.GetChildren10())
        {
            if (varChildNode.GetIsHidden())
                continue;
            TreeGridRow varInsertedDataGridViewRow = parent.GetChildRows().AddTextRow(varChildNode.GetName());
            varInsertedDataGridViewRow.Tag = varChildNode;
            varInsertedDataGridViewRow.SetImageIndex(0);
            varInsertedDataGridViewRow.DefaultCellStyle.BackColor = ColorGrey;
            System.Windows.Forms.TreeNode varAddedNode = ParentNode.Nodes.Add(varChildNode.GetName());
            varAddedNode.ImageIndex = 0;
            varAddedNode.SelectedImageIndex = 0;
            varAddedNode.Tag = varChildNode;
            // A later category with the same id replaces the earlier one in RowsByWeek;
            // SelectCurrentRow finds category rows through this map.
            RowsByWeek[varChildNode.GetId()] = varInsertedDataGridViewRow;
            // Depth-first: a category's subtree is complete before its next sibling is added.
            PopulateTree(varInsertedDataGridViewRow, varAddedNode, varChildNode);
        }
        foreach (TableDefinition3 varItem in idt.GetItems())
        {
            if (varItem.GetIsHidden())
                continue;
            // The values row holds the item's name in the first cell and the result of
            // varItem.GetType() in the second.
            TreeGridRow varInsertedDataGridViewRow = parent.GetChildRows().AddValuesRow(
                new object[] {
                    varItem.GetName(),
                    varItem.GetType(), });
            varInsertedDataGridViewRow.Tag = varItem;

            System.Windows.Forms.TreeNode varAddedNode = ParentNode.Nodes.Add(varItem.GetName());
            varAddedNode.ImageIndex = 2;
            varAddedNode.SelectedImageIndex = 2;
            varAddedNode.Tag = varItem;
            // In the Budget view every item row gets image 2, matching the tree node; other views
            // choose image 3 or 4 from DateRangeState.Contains on the item's width and order.
            if (viewMode == ViewMode.Budget)
            {
                varInsertedDataGridViewRow.SetImageIndex(2);
            }
            else
            {
                if (DateRangeState.Contains(varItem.GetWidth(), varItem.GetOrder()))
                {
                    varInsertedDataGridViewRow.SetImageIndex(3);
                }
                else
                {
                    varInsertedDataGridViewRow.SetImageIndex(4);
                }
            }
            DataGridViewCell cell = varInsertedDataGridViewRow.GetCells()[0];
            // The tooltip has two lines: the format caption, the resolved resource string and the
            // format, then the prefix caption, the same resource string and the prefix.
            string[] array = new string[7];
            array[0] = UiText.FormatCaption();
            array[1] = ResourceStore.ResolveString(-415544822);
            array[2] = varItem.GetFormat();
            array[3] = Environment.NewLine;
            array[4] = UiText.PrefixCaption();
            array[5] = ResourceStore.ResolveString(-415544822);
            array[6] = varItem.GetPrefix();
            cell.ToolTipText = string.Concat(array);
            FMAPayDirection varFMAPayDirection = PayDirectionConverter.ToPayDirection(varItem);
            // Items whose pay direction converts to the enum's default value are coloured green;
            // all others are yellow.
            if (varFMAPayDirection == default(FMAPayDirection))
            {
                varInsertedDataGridViewRow.DefaultCellStyle.BackColor = ColorGreen;
            }
            else
            {
                varInsertedDataGridViewRow.DefaultCellStyle.BackColor = ColorYellow;
            }
            // rowsById maps the item id to its row; SelectCurrentRow uses it for any non-negative
            // AccountId, and a later item with the same id replaces the earlier entry.
            rowsById[varItem.GetId()] = varInsertedDataGridViewRow;
        }
    }
    #endregion
    #endregion
}
