/*
 * Modal grid editor for a list of StatusRecord entries. ShowEditor requests a TableTypeDefinition
 * through DelegateBridge, and LoadFromDef copies each record into a row: message, severity and two
 * flags go into cells, and the code goes into the row Tag. The user then picks codes, types
 * severities and toggles flags, and each edit sets the shared changed flag through MakeDirty
 * unless suppressDirty is on. SaveChanges runs CheckData, rebuilds StatusRecord objects from the
 * rows and sends them back through DelegateBridge. Closing with unsaved edits asks whether to
 * save, and FormClosed sends one more session request after every close.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class EntryListForm : Form {

    /// <summary>
    /// Definition last loaded by LoadFromDef; its fields seed the grid rows.
    /// </summary>
    private TableTypeDefinition budgetDef;
    /// <summary>
    /// Set once by MakeDirty and cleared only after a successful save; FormClosing asks about
    /// saving only while it is true.
    /// </summary>
    private bool changed = false;

    /// <summary>
    /// True while LoadFromDef fills the grid, so the CellValueChanged events raised by that filling
    /// don't mark the form as edited.
    /// </summary>
    private bool suppressDirty = false;
    /// <summary>
    /// Set by budgetDefGrid_KeyDown for each key pressed in the severity editor; while it is true,
    /// budgetDefGrid_KeyPress lets the character through without the decimal check.
    /// </summary>
    private bool canBeBack = true;

    /// <summary>
    /// Flag given to ShowEditor; it is passed unchanged into the save request and into the request
    /// sent on FormClosed.
    /// </summary>
    private bool mEnableAllocatable;

    private IContainer components;
    private TableLayoutPanel layoutPanel;
    private Panel buttonPanel;
    private Button backButton;
    private Button closeButton;
    private Panel gridPanel;
    private DataGridView acGrid;
    private ToolStrip toolStrip;
    private ToolStripButton addButton;
    private ToolStripButton deleteButton;
    private ToolStripSeparator toolStripSeparator;
    private ToolStripButton selectAllButton;
    private ToolStripButton copyButton;
    private ToolStripSplitButton printButton;
    private ToolStripMenuItem exportMenuItem;
    private AutoSizeTextColumn acol;
    private DataGridViewTextBoxColumn aname;
    private DataGridViewCheckBoxColumn abegbalance;
    private DataGridViewCheckBoxColumn ballocatable;

    /// <summary>
    /// Initialize builds the controls and wires the events; the code column's button width set
    /// there to 10 is then replaced with 20.
    /// </summary>
    public EntryListForm() {
        this.Initialize();
        this.acol.SetButtonWidth(20);
    }

    /// <summary>
    /// Each StatusRecord becomes one row, and its code is kept in the row Tag because the code
    /// column shows only a caption. The rows are then sorted by severity in ascending order; for
    /// example, severities 5, 1, 3 end up as 1, 3, 5.
    /// </summary>
    private void LoadFromDef(TableTypeDefinition def, bool enable) {
        budgetDef = def;
        this.mEnableAllocatable = enable;

        // Filling cells raises CellValueChanged; suppressing dirty marking here keeps a freshly
        // loaded form from asking to save.
        this.suppressDirty = true;
        acGrid.Rows.Clear();
        foreach (StatusRecord bdf in budgetDef.GetFields()) {
            int iRow = acGrid.Rows.Add();
            DataGridViewRow gridRow = acGrid.Rows[iRow];
            gridRow.Cells[this.acol.Index].Value = bdf.GetMessage();
            gridRow.Cells[this.aname.Index].Value = bdf.GetSeverity();
            gridRow.Cells[this.abegbalance.Index].Value = bdf.GetIsEnabled();
            gridRow.Cells[this.ballocatable.Index].Value = bdf.GetIsHidden();
            gridRow.Tag = bdf.GetCode();
        }

        acGrid.Sort(this.aname, System.ComponentModel.ListSortDirection.Ascending);
        this.suppressDirty = false;

        // Rows.Clear and the refill may change the selection, so the delete button state is
        // recomputed.
        this.UpdateControlStates();
    }

    private void SelectAll() {
        GridFinder.SelectAllRows(acGrid);
    }

    private void CopyRow() {
        ClipboardHelper.CopyGrid(acGrid, this.Text);
    }

    private void PrintGrid() {
        AppContext.PrintGrid(acGrid, this.Text);
    }

    private void ExportGrid() {
        AppContext.ExportGrid(acGrid, this.Text);
    }

    /// <summary>
    /// Asks for confirmation, then removes the row that owns the first selected cell. Under
    /// full-row selection only that one row is removed, even if several rows are selected.
    /// </summary>
    private void deleteAccount() {
        if (acGrid.SelectedCells.Count == 0) {
            return;
        }

        if (AppContext.AskYesNo(UiText.AccDefDeleteConfirm()) != DialogResult.Yes) {
            return;
        }
        DataGridViewRow row = acGrid.SelectedCells[0].OwningRow;
        acGrid.Rows.Remove(row);

        // The selection changes after the removal, so the delete button state and the dirty flag
        // are both refreshed.
        this.UpdateControlStates();
        this.MakeDirty();
    }

    /// <summary>
    /// Appends a blank row with an empty caption, severity 0, both flags off and a null Tag.
    /// CheckData rejects the row until a code is picked in the code column, so a new row cannot be
    /// saved as it is.
    /// </summary>
    private void addAccount() {
        int iRow = acGrid.Rows.Add();
        DataGridViewRow gridRow = acGrid.Rows[iRow];
        gridRow.Cells[this.acol.Index].Value = string.Empty;
        gridRow.Cells[this.aname.Index].Value = 0;
        gridRow.Cells[this.abegbalance.Index].Value = false;
        gridRow.Cells[this.ballocatable.Index].Value = false;

        gridRow.Tag = null;
        // Writing the cells above already raises CellValueChanged, which calls MakeDirty and
        // re-sorts on the severity change. MakeDirty returns early once the form is dirty, so
        // repeating the call changes nothing.
        this.MakeDirty();
    }

    /// <summary>
    /// Delete is enabled only while at least one cell is selected; the other tool buttons keep
    /// their state.
    /// </summary>
    private void UpdateControlStates() {
        if (acGrid.SelectedCells.Count == 0) {
            deleteButton.Enabled = false;
            return;
        }

        deleteButton.Enabled = true;
    }

    /// <summary>
    /// Grid shortcuts: Delete removes a row, Insert adds one, Ctrl+F selects all, Ctrl+P prints and
    /// Ctrl+X copies. Each key is matched by its own independent check.
    /// </summary>
    private void acGrid_KeyDown(object sender, KeyEventArgs e) {
        if (e.KeyCode == Keys.Delete) {
            this.deleteAccount();
        }
        if (e.KeyCode == Keys.Insert) {
            this.addAccount();
        }
        if (e.Control && e.KeyCode == Keys.F) {
           this.SelectAll();
        }
        if (e.Control && e.KeyCode == Keys.P) {
            this.PrintGrid();
        }
        if (e.Control && e.KeyCode == Keys.X) {
            this.CopyRow();
        }
    }

    private void EntryListForm_Load(object sender, EventArgs e) {
        this.UpdateControlStates();
    }

    private void acGrid_SelectionChanged(object sender, EventArgs e) {
        this.UpdateControlStates();
    }

    /* returns true of success */
    private bool CheckData() {
        // Checks every row in grid order and stops at the first problem, showing an error and
        // moving the current cell to the offending column. A code must be chosen (non-null Tag),
        // codes must be unique, severity must be a non-negative int, and the two flags must not
        // both be set. The dictionary serves only as a set of codes seen so far; for example,
        // codes 7, 3, 7 fail on the third row.
        Dictionary<int, string> codes = new Dictionary<int, string>();

        foreach (DataGridViewRow row in acGrid.Rows) {
            if (row.Tag == null) {
                AppContext.ShowError(UiText.AccDefInvalidCode());
                acGrid.CurrentCell = row.Cells[acol.Index];
                return false;
            }

            int codeID = (int)row.Tag;

            /* Unique code ID checks */
            if (codes.ContainsKey(codeID)) {
                AppContext.ShowError(UiText.AccDefDupCode());
                acGrid.CurrentCell = row.Cells[acol.Index];
                return false;
            }
            codes[codeID] = null;

            object ent = row.Cells[aname.Index].Value;
            if (ent == null) {
                AppContext.ShowError(UiText.AccDefInvalidAccount());
                acGrid.CurrentCell = row.Cells[aname.Index];
                return false;
            }

            // CellParsing stores typed severities as int, so a value still held as a string or
            // another type fails here.
            if (!(ent is int)) {
                AppContext.ShowError(UiText.AccDefInvalidAccount());
                acGrid.CurrentCell = row.Cells[aname.Index];
                return false;
            }

            int n = (int)ent;
            if (n < 0) {
                AppContext.ShowError(UiText.AccDefInvalidAccount());
                acGrid.CurrentCell = row.Cells[aname.Index];
                return false;
            }

            // Both flag cells get a bool when the row is created in LoadFromDef or addAccount, and
            // budgetDefGrid_CellClick only flips that bool, so these casts read a bool.
            bool ballow = (bool)row.Cells[abegbalance.Index].Value;
            bool bsub = (bool)row.Cells[ballocatable.Index].Value;

            /* can't be allocatable/initial */
            if (ballow) {
                if (bsub) {
                    AppContext.ShowError(UiText.AccDefAllocateInitial());
                    acGrid.CurrentCell = row.Cells[abegbalance.Index];
                    return false;
                }
            }
        }

        return true;
    }

    /* returns true if success */
    private bool SaveChanges() {
        // Validation runs first, so the casts below read only checked values: a non-null int Tag
        // and an int severity.
        if (!this.CheckData()) {
            return false;
        }
        List<StatusRecord> defs = new List<StatusRecord>(acGrid.Rows.Count);
        foreach (DataGridViewRow row in acGrid.Rows) {
            int codeID = (int)row.Tag;
            int name = (int)row.Cells[this.aname.Index].Value;

            bool balance = (bool)row.Cells[this.abegbalance.Index].Value;
            bool allocate = (bool)row.Cells[this.ballocatable.Index].Value;
            // The second constructor argument is passed as null; each record is rebuilt only from
            // the code, severity and flag cells.
            defs.Add(new StatusRecord(codeID, null, name, balance, allocate));
        }

        // The request carries the session limit and owner id, the rows as an array, and the flag
        // given to ShowEditor.
        FlaggedItemsRecord input = new FlaggedItemsRecord(
            AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(),
            defs.ToArray(), this.mEnableAllocatable);
        ValueRecord result = DelegateBridge.ConvertFlaggedItemsRecordToValueRecord(input);
        // On failure the service's description is shown and changed stays true, so closing still
        // asks whether to save.
        if (result.GetMode() != ResultCode.Success) {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        // Clearing changed here lets backButton_Click close the form without FormClosing asking
        // again.
        this.changed = false;
        AppContext.ShowInfo(UiText.AccDefSuccess());
        AppContext.NotifyDataChanged();
        return true;
    }

    /* Call this when dirty */
    private void MakeDirty() {
        // Marks the form as edited: enables the save button and appends the edited marker to the
        // title. The suppressDirty check skips changes caused by LoadFromDef, and the changed
        // check keeps the marker from being appended a second time.
        if (suppressDirty) {
            return;
        }

        if (changed) {
            return;
        }

        changed = true;
        backButton.Enabled = true;
        this.Text += UiText.AccDefRewriteIndicate();
    }

    /// <summary>
    /// Attached only to the severity editor. It swallows every character that
    /// AppContext.IsDecimalChar rejects, unless the KeyDown for the same key reported a control
    /// key.
    /// </summary>
    private void budgetDefGrid_KeyPress(object sender, KeyPressEventArgs e) {
        if (canBeBack) {
            return;
        }
        if (!AppContext.IsDecimalChar(e.KeyChar)) {
            e.Handled = true;
        }
    }

    /// <summary>
    /// KeyDown fires before KeyPress for the same key, so canBeBack always describes the key whose
    /// character is about to be filtered.
    /// </summary>
    private void budgetDefGrid_KeyDown(object sender, KeyEventArgs e) {
        canBeBack = AppContext.IsControlKey(e);
    }

    /// <summary>
    /// Header clicks report -1 for the row or the column and are ignored.
    /// </summary>
    private void budgetDefGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
        if (e.RowIndex < 0) {
            return;
        }

        if (e.ColumnIndex < 0) {
            return;
        }

        DataGridViewRow row = acGrid.Rows[e.RowIndex];
        // The code column is read-only, so clicking it opens SegmentListForm.SelectItem with the
        // current code, or null for a new row. If done comes back false nothing changes. A null
        // item clears both the Tag and the caption; otherwise the Tag gets the item's identifier
        // and the cell gets its caption. Only the caption write raises CellValueChanged and so
        // marks the form dirty.
        if (e.ColumnIndex == acol.Index) {
            int? codeID = null;
            object rCode = row.Tag;
            if (rCode != null) {
                codeID = (int)rCode;
            }

            bool done = false;
            ExportOptions t = SegmentListForm.SelectItem(codeID, null, out done);
            if (!done) {
                return;
            }

            if (t == null) {
                row.Tag = null;
                row.Cells[acol.Index].Value = string.Empty;
                return;
            }
            else {
                row.Tag = t.GetIdentifier3();
                row.Cells[acol.Index].Value = t.GetCaption();
            }
        }
        else if (e.ColumnIndex == abegbalance.Index) {
            // Both flag columns are read-only, so each click flips the value here; writing the
            // cell raises CellValueChanged, which marks the form dirty.
            bool current = (bool)row.Cells[this.abegbalance.Index].Value;
            current = !current;
            row.Cells[this.abegbalance.Index].Value = current;
        }
        else if (e.ColumnIndex == ballocatable.Index) {
            bool current = (bool)row.Cells[this.ballocatable.Index].Value;
            current = !current;
            row.Cells[this.ballocatable.Index].Value = current;
        }
    }

    /// <summary>
    /// Checks only the severity column; other columns always pass, and so does a null edited value.
    /// Otherwise the text must parse as an int of zero or more. For example, 'abc' fails TryParse
    /// and leaves nv at 0, so only one error is shown; '-5' parses but fails the second check.
    /// </summary>
    private void acGrid_CellValidating(object sender, DataGridViewCellValidatingEventArgs e) {
        if (e.ColumnIndex != this.aname.Index) {
            e.Cancel = false;
            return;
        }

        DataGridViewCell cell = acGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
        object editedForMattedValue = cell.EditedFormattedValue;
        if (editedForMattedValue == null) {
            return;
        }

        string v = editedForMattedValue.ToString();
        int nv = 0;
        if (!int.TryParse(v, out nv)) {
            e.Cancel = true;
            AppContext.ShowError(UiText.AccDefInvalidAccount());
        }
        if (nv < 0) {
            e.Cancel = true;
            AppContext.ShowError(UiText.AccDefInvalidAccount());
        }
    }

    /// <summary>
    /// Turns typed text into an int before it is stored, so the cell holds an int rather than a
    /// string and passes CheckData's type check. Text that does not parse is left unchanged.
    /// </summary>
    private void acGrid_CellParsing(object sender, DataGridViewCellParsingEventArgs e) {
        if (e.ColumnIndex != this.aname.Index) {
            return;
        }
        if (e.Value == null) {
            return;
        }
        if (!(e.Value is string)) {
            return;
        }

        int parsed = 0;
        if (int.TryParse(e.Value.ToString(), out parsed)) {
            e.Value = parsed;
            e.ParsingApplied = true;
        }
    }

    /// <summary>
    /// Any cell change marks the form dirty. A severity change also re-sorts the grid and moves the
    /// current cell back to the row that moved.
    /// </summary>
    private void acGrid_CellValueChanged(object sender, DataGridViewCellEventArgs e) {
        if (e.ColumnIndex < 0) {
            return;
        }
        if (e.RowIndex < 0) {
            return;
        }

        if (e.ColumnIndex == this.aname.Index) {
            DataGridViewRow row = acGrid.Rows[e.RowIndex];
            // The row is captured before the sort because sorting changes row indexes. If the row
            // has been removed from the grid by the time this runs, its DataGridView no longer
            // matches and nothing is done.
            MethodInvoker reorder = delegate {
                if (row.DataGridView != acGrid) {
                    return;
                }
                acGrid.Sort(this.aname, System.ComponentModel.ListSortDirection.Ascending);
                acGrid.CurrentCell = row.Cells[this.aname.Index];
            };
            // BeginInvoke needs the grid's window handle, so the reorder is queued to run after
            // the current event only once the handle exists. Before that, for example while
            // LoadFromDef fills the grid before the dialog is shown, it runs at once.
            if (acGrid.IsHandleCreated) {
                acGrid.BeginInvoke(reorder);
            }
            else {
                reorder();
            }
        }
        this.MakeDirty();
    }

    /// <summary>
    /// Editing controls can be reused across cells, so the digit filter is always detached first.
    /// It is attached again only when the cell being edited is in the severity column.
    /// </summary>
    private void acGrid_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e) {
        e.Control.KeyDown -= new KeyEventHandler(budgetDefGrid_KeyDown);
        e.Control.KeyPress -= new KeyPressEventHandler(budgetDefGrid_KeyPress);
        if (acGrid.SelectedCells.Count == 0) {
            return;
        }

        int column = acGrid.CurrentCell.ColumnIndex;
        if (column == this.aname.Index) {
            e.Control.KeyDown += new KeyEventHandler(budgetDefGrid_KeyDown);
            e.Control.KeyPress += new KeyPressEventHandler(budgetDefGrid_KeyPress);
        }
    }

    /// <summary>
    /// The save button closes the form only when the save succeeds; on failure the form stays open
    /// with the edits intact.
    /// </summary>
    private void backButton_Click(object sender, EventArgs e) {
        if (this.SaveChanges()) {
            Close();
        }
    }

    /// <summary>
    /// Close raises FormClosing, which asks about any unsaved changes.
    /// </summary>
    private void closeButton_Click(object sender, EventArgs e) {
        Close();
    }

    private void addButton_Click(object sender, EventArgs e) {
        this.addAccount();
    }

    private void deleteButton_Click(object sender, EventArgs e) {
        this.deleteAccount();
    }

    private void selectAllButton_Click(object sender, EventArgs e) {
        this.SelectAll();
    }

    private void copyButton_Click(object sender, EventArgs e) {
        this.CopyRow();
    }

    private void printButton_ButtonClick(object sender, EventArgs e) {
        this.PrintGrid();
    }

    private void exportMenuItem_Click(object sender, EventArgs e) {
        this.ExportGrid();
    }

    /// <summary>
    /// Without edits the form closes. With edits the user chooses: Cancel keeps the form open, No
    /// closes it and drops the edits, and Yes saves and keeps the form open if saving fails. Any
    /// other answer keeps the form open.
    /// </summary>
    private void EntryListForm_FormClosing(object sender, FormClosingEventArgs e) {
        if (!changed) {
            e.Cancel = false;
            return;
        }

        DialogResult answer = AppContext.AskYesNoCancel(UiText.CommonSaveChangesQuestion());
        if (answer == DialogResult.Cancel) {
            e.Cancel = true;
            return;
        }
        if (answer == DialogResult.No) {
            e.Cancel = false;
            return;
        }
        if (answer == DialogResult.Yes) {
            e.Cancel = !this.SaveChanges();
            return;
        }
        e.Cancel = true;
    }

    /// <summary>
    /// Runs after every close, whether or not anything was saved. It sends the session limit, owner
    /// id and the ShowEditor flag, and its result is not checked.
    /// </summary>
    private void EntryListForm_FormClosed(object sender, FormClosedEventArgs e) {
        DelegateBridge.ConvertFlaggedRecordToKeyedTextEntry(new FlaggedRecord(
            AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(),
            this.mEnableAllocatable));
    }

    /// <summary>
    /// Entry point. Requests the definition for the current session first and shows an error
    /// without opening the form if that request fails. The form is shown modally and disposed when
    /// the dialog returns.
    /// </summary>
    public static void ShowEditor(bool enableAllocatable) {
        TableTypeDefinition def = DelegateBridge.ConvertFlaggedBlobEntryToTableTypeDefinition(new FlaggedBlobEntry(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), enableAllocatable));
        if (def.GetMode() != ResultCode.Success) {
            AppContext.ShowError(def.GetDescription());
            return;
        }

        using(EntryListForm ca = new EntryListForm()) {
            ca.LoadFromDef(def, enableAllocatable);
            ca.ShowDialog();
        }
    }

    /// <summary>
    /// Disposes the designer components together with the form.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls: a one-column table whose top row holds the toolbar and grid and fills
    /// the space, above a fixed 40-pixel row of buttons.
    /// </summary>
    private void Initialize() {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(EntryListForm));
        this.layoutPanel = new TableLayoutPanel();
        this.buttonPanel = new Panel();
        this.backButton = new Button();
        this.closeButton = new Button();
        this.gridPanel = new Panel();
        this.acGrid = new DataGridView();
        this.toolStrip = new ToolStrip();
        this.addButton = new ToolStripButton();
        this.deleteButton = new ToolStripButton();
        this.toolStripSeparator = new ToolStripSeparator();
        this.selectAllButton = new ToolStripButton();
        this.copyButton = new ToolStripButton();
        this.printButton = new ToolStripSplitButton();
        this.exportMenuItem = new ToolStripMenuItem();
        this.acol = new AutoSizeTextColumn();
        this.aname = new DataGridViewTextBoxColumn();
        this.abegbalance = new DataGridViewCheckBoxColumn();
        this.ballocatable = new DataGridViewCheckBoxColumn();
        this.layoutPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.gridPanel.SuspendLayout();
        ((ISupportInitialize)this.acGrid).BeginInit();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();

        this.layoutPanel.ColumnCount = 1;
        this.layoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.layoutPanel.Controls.Add(this.buttonPanel, 0, 1);
        this.layoutPanel.Controls.Add(this.gridPanel, 0, 0);
        this.layoutPanel.Dock = DockStyle.Fill;
        this.layoutPanel.Location = new Point(0, 0);
        this.layoutPanel.Name = ResourceStore.ResolveString(-415535620);
        this.layoutPanel.RowCount = 2;
        this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.layoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.layoutPanel.Size = new Size(492, 366);
        this.layoutPanel.TabIndex = 0;

        this.buttonPanel.Controls.Add(this.backButton);
        this.buttonPanel.Controls.Add(this.closeButton);
        this.buttonPanel.Dock = DockStyle.Fill;
        this.buttonPanel.Location = new Point(3, 329);
        this.buttonPanel.Name = ResourceStore.ResolveString(-415535719);
        this.buttonPanel.Size = new Size(486, 34);
        this.buttonPanel.TabIndex = 0;

        this.backButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // The save button starts disabled; MakeDirty enables it on the first edit.
        this.backButton.Enabled = false;
        this.backButton.Location = new Point(319, 8);
        this.backButton.Name = ResourceStore.ResolveString(-415536728);
        this.backButton.Size = new Size(75, 23);
        this.backButton.TabIndex = 1;
        this.backButton.Text = UiText.CommonSave();
        this.backButton.UseVisualStyleBackColor = true;
        this.backButton.Click += new EventHandler(this.backButton_Click);

        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.Location = new Point(400, 9);
        this.closeButton.Name = ResourceStore.ResolveString(-415536895);
        this.closeButton.Size = new Size(75, 23);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = UiText.CommonClose();
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new EventHandler(this.closeButton_Click);

        this.gridPanel.Controls.Add(this.acGrid);
        this.gridPanel.Controls.Add(this.toolStrip);
        this.gridPanel.Dock = DockStyle.Fill;
        this.gridPanel.Location = new Point(3, 3);
        this.gridPanel.Name = ResourceStore.ResolveString(-415535740);
        this.gridPanel.Size = new Size(486, 320);
        this.gridPanel.TabIndex = 1;

        // Users cannot add or delete rows through the grid itself; rows come only from
        // LoadFromDef, addAccount and deleteAccount.
        this.acGrid.AllowUserToAddRows = false;
        this.acGrid.AllowUserToDeleteRows = false;
        this.acGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.acGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.acol,
            this.aname,
            this.abegbalance,
            this.ballocatable});
        this.acGrid.Dock = DockStyle.Fill;
        // EditOnEnter opens an editor as soon as a cell becomes current, which raises
        // EditingControlShowing and attaches the digit filter when a severity cell is entered.
        this.acGrid.EditMode = DataGridViewEditMode.EditOnEnter;
        this.acGrid.Location = new Point(0, 25);
        this.acGrid.Name = ResourceStore.ResolveString(-415504968);
        this.acGrid.RowHeadersVisible = false;
        // Selecting a cell selects its whole row, so SelectedCells covers full rows.
        this.acGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.acGrid.Size = new Size(486, 295);
        this.acGrid.TabIndex = 1;
        this.acGrid.CellClick += new DataGridViewCellEventHandler(this.budgetDefGrid_CellClick);
        this.acGrid.CellParsing += new DataGridViewCellParsingEventHandler(this.acGrid_CellParsing);
        this.acGrid.CellValidating += new DataGridViewCellValidatingEventHandler(this.acGrid_CellValidating);
        this.acGrid.CellValueChanged += new DataGridViewCellEventHandler(this.acGrid_CellValueChanged);
        this.acGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.acGrid_EditingControlShowing);
        this.acGrid.SelectionChanged += new EventHandler(this.acGrid_SelectionChanged);
        this.acGrid.KeyDown += new KeyEventHandler(this.acGrid_KeyDown);

        this.toolStrip.Items.AddRange(new ToolStripItem[] {
            this.addButton,
            this.deleteButton,
            this.toolStripSeparator,
            this.selectAllButton,
            this.copyButton,
            this.printButton});
        this.toolStrip.Location = new Point(0, 0);
        this.toolStrip.Name = ResourceStore.ResolveString(-415535337);
        this.toolStrip.Size = new Size(486, 25);
        this.toolStrip.TabIndex = 0;
        this.toolStrip.Text = ResourceStore.ResolveString(-415535337);

        this.addButton.Image = Images.AddIcon();
        this.addButton.ImageTransparentColor = Color.Transparent;
        this.addButton.Name = ResourceStore.ResolveString(-415536442);
        this.addButton.Size = new Size(77, 22);
        this.addButton.Text = UiText.CommonAdd();
        this.addButton.Click += new EventHandler(this.addButton_Click);

        this.deleteButton.Image = Images.DeleteIcon();
        this.deleteButton.ImageTransparentColor = Color.Transparent;
        this.deleteButton.Name = ResourceStore.ResolveString(-415532700);
        this.deleteButton.Size = new Size(71, 22);
        this.deleteButton.Text = UiText.CommonDelete();
        this.deleteButton.Click += new EventHandler(this.deleteButton_Click);

        this.toolStripSeparator.Name = ResourceStore.ResolveString(-415536204);
        this.toolStripSeparator.Size = new Size(6, 25);

        this.selectAllButton.Image = Images.SelectAllIcon();
        this.selectAllButton.ImageTransparentColor = Color.Transparent;
        this.selectAllButton.Name = ResourceStore.ResolveString(-415535154);
        this.selectAllButton.Size = new Size(57, 22);
        this.selectAllButton.Text = UiText.CommonSelectAll();
        this.selectAllButton.Click += new EventHandler(this.selectAllButton_Click);

        this.copyButton.Image = Images.CopyIcon();
        this.copyButton.ImageTransparentColor = Color.Transparent;
        this.copyButton.Name = ResourceStore.ResolveString(-415535143);
        this.copyButton.Size = new Size(106, 22);
        this.copyButton.Text = UiText.CommonCopy();
        this.copyButton.Click += new EventHandler(this.copyButton_Click);

        this.printButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.exportMenuItem});
        this.printButton.Image = Images.PrintIcon();
        this.printButton.ImageTransparentColor = Color.Transparent;
        this.printButton.Name = ResourceStore.ResolveString(-415535125);
        this.printButton.Size = new Size(76, 22);
        this.printButton.Text = UiText.CommonPrint();
        this.printButton.ButtonClick += new EventHandler(this.printButton_ButtonClick);

        this.exportMenuItem.Name = ResourceStore.ResolveString(-415535115);
        this.exportMenuItem.Size = new Size(229, 22);
        this.exportMenuItem.Text = UiText.CommonExport();
        this.exportMenuItem.Click += new EventHandler(this.exportMenuItem_Click);

        // Replaced with 20 by the constructor after Initialize returns.
        this.acol.SetButtonWidth(10);
        this.acol.HeaderText = UiText.AccDefCodeHeader();
        this.acol.Name = ResourceStore.ResolveString(-415505337);
        this.acol.ReadOnly = true;
        this.acol.Width = 180;

        this.aname.HeaderText = UiText.AccDefAccountHeader();
        // Eight characters keep a typed severity within int range: the largest entry, 99999999,
        // parses without overflow.
        this.aname.MaxInputLength = 8;
        this.aname.Name = ResourceStore.ResolveString(-415505328);
        // Clicking the header does not sort this column; it is sorted only from code, in
        // LoadFromDef and after each severity edit.
        this.aname.SortMode = DataGridViewColumnSortMode.NotSortable;

        this.abegbalance.HeaderText = UiText.AccDefBeginBalanceHeader();
        this.abegbalance.Name = ResourceStore.ResolveString(-415505310);
        // Flag columns are read-only so a click does not open an editor; budgetDefGrid_CellClick
        // flips the value instead.
        this.abegbalance.ReadOnly = true;

        this.ballocatable.HeaderText = UiText.AccDefAllocatableHeader();
        this.ballocatable.Name = ResourceStore.ResolveString(-415505399);
        this.ballocatable.ReadOnly = true;

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(492, 366);
        this.Controls.Add(this.layoutPanel);
        this.Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        this.MinimumSize = new Size(500, 400);
        this.Name = ResourceStore.ResolveString(-415505389);
        this.Text = UiText.AccDefTitle();
        this.FormClosing += new FormClosingEventHandler(this.EntryListForm_FormClosing);
        this.FormClosed += new FormClosedEventHandler(this.EntryListForm_FormClosed);
        this.Load += new EventHandler(this.EntryListForm_Load);
        this.layoutPanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.gridPanel.ResumeLayout(false);
        this.gridPanel.PerformLayout();
        ((ISupportInitialize)this.acGrid).EndInit();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
    }
}
