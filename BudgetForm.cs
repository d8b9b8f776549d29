/*
 * A budget form that shows amounts in a tree grid, where each cell's Tag holds an AmountTable of
 * entry rows and a second grid (EntryGrid) lists entries for editing. Entries are moved by the
 * month menu, the account tree popup or two calendar popups; each funnels into MoveRow, which
 * moves an entry within this form, or MoveRowToDate, which moves it into another form opened for a
 * different year and month. Both copy the bound DataRow into the target AmountTable, remove it
 * from EntryGrid, re-sum the source and target cells and mark the forms dirty. The static
 * OpenOrActivate resolves the user's access, loads a data model and either refreshes a form
 * already in the OpenForms registry, keeping its selection and grid state, or builds and shows a
 * new MDI child. ApplyAccess turns the access mode, lock and closed flags into the isLoaded,
 * CanEdit and CanSave fields.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VegaClient.VENetStream;
using System.Data.SqlServerCe;
using System.Collections.Generic;
using System.Globalization;
using System.Data;
using ExporterLib;
using TortaRo.Common;

public sealed partial class BudgetForm : Form
{
    /// <summary>
    /// Public static read-only colours shared by every instance; the first three and ColorDraft are
    /// RGB triples, while ColorRed and ColorGrey come from named system colours.
    /// </summary>
    public static readonly Color ColorGreen = Color.FromArgb(204, 255, 204);
    public static readonly Color ColorYellow = Color.FromArgb(255, 255, 204);
    public static readonly Color ColorOrange = Color.FromArgb(255, 204, 153);
    public static readonly Color ColorRed = Color.Red;

    public static readonly Color ColorDraft = Color.FromArgb(204, 255, 255);
    public static readonly Color ColorGrey = Color.LightGray;
    /// <summary>
    /// True only in Period or Summary view; CanSaveChanges counts either mode as a reason to allow
    /// saving.
    /// </summary>
    private bool IsEditing()
    {
        return viewMode == ViewMode.Period || viewMode == ViewMode.Summary;
    }

    /// <summary>
    /// Compares the stored refresh value with the current data version as unsigned numbers. For
    /// example, a stored 5 against a version of 7 gives true, while a stored 7 against a version of
    /// 7 gives false.
    /// </summary>
    private bool IsLimitReached()
    {
        if (LastRefreshTicks >= AppContext.GetDataVersion())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// IsBusy overrides everything and gives false. Otherwise any one of isNew, an editing view
    /// mode or isLoaded gives true. MoveRowToDate calls this on the target form and refuses the
    /// move whenever it returns true.
    /// </summary>
    public bool CanSaveChanges()
    {
        if (IsBusy)
        {
            return false;
        }

        if (isNew || IsEditing() || isLoaded)
        {
            return true;
        }

        return false;
    }

    #region CanEditNow

    /// <summary>
    /// Editing is allowed only in Period view and only while IsLocked is false; every other mode
    /// gives false, whatever the lock state.
    /// </summary>
    public bool CanEditNow()
    {
        if (viewMode != ViewMode.Period)
        {
            return false;
        }

        if (IsLocked)
        {
            return false;
        }

        return true;
    }

    #endregion

    #region SetPendingError

    /// <summary>
    /// Keeps only the first error: once PendingErrorText is non-null, later calls change neither
    /// the text nor the cell until something resets the text to null.
    /// </summary>
    private void SetPendingError(string e, DataGridViewCell f)
    {
        if (PendingErrorText != null)
        {
            return;
        }

        PendingErrorText = e;
        PendingErrorCell = f;
    }

    #endregion

    #region GetCell
    
    /// <summary>
    /// A missing account id gives null, but colId must be a key of columnsById, because the indexer
    /// raises KeyNotFoundException for an unknown key. The column's Index then picks the cell out
    /// of the row's cell collection.
    /// </summary>
    public DataGridViewCell GetCell(int accId, int colId)
    {
        TreeGridRow row = null;
        if (!rowsById.TryGetValue(accId, out row))
        {
            return null;
        }

        DataGridViewColumn col = columnsById[colId];

        return row.GetCells()[col.Index];
    }

    #endregion
    
    #region GetTable

    /// <summary>
    /// Gives null when the account has no row. Otherwise the cell's Tag is cast to AmountTable: a
    /// null Tag also yields null, and a Tag of another type raises InvalidCastException.
    /// </summary>
    private AmountTable GetTable(int accId, int colId)
    {
        DataGridViewCell cell = this.GetCell(accId, colId);
        if (cell == null)
        {
            return null;
        }

        return (AmountTable)cell.Tag;
    }

    #endregion

    /// <summary>
    /// SuspendLayout batches the three alignments, and ResumeLayout(true) runs the pending layout
    /// at once so the aligned positions take effect in one pass.
    /// </summary>
    private void InitializeLayout()
    {
        this.SuspendLayout();
        ControlLayout.AlignRightOf(this.FromLabel, this.FromBox);
        ControlLayout.AlignRightOf(this.ToLabel, this.AmountBox);
        ControlLayout.AlignRightOf(this.AmountLabel, this.ToBox);
        this.ResumeLayout(true);
    }

    /// <summary>
    /// Both stay -1 until OpenOrActivate copies the request's year and month into a new form.
    /// OnDateChosen compares picked dates against them to detect a move into another month.
    /// </summary>
    private int selectedYear = -1;
    private int month = -1;
    /// <summary>
    /// Filled from the data model's revision and label on every load or refresh in OpenOrActivate.
    /// </summary>
    private int ValidationCode = -1;
    /// <summary>
    /// rowsById maps an account id to its grid row, and columnsById maps a column id to its column;
    /// GetCell uses the two together to find the cell for an account and column.
    /// </summary>
    private Dictionary<int, TreeGridRow> rowsById = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, TreeGridRow> RowsByWeek = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, DataGridViewColumn> columnsById = new Dictionary<int, DataGridViewColumn>();
    /// <summary>
    /// The data model from the most recent successful load; OpenOrActivate replaces it on each
    /// refresh before the grid is rebuilt.
    /// </summary>
    private DataModel CurrentResult;
    private string title;
    private bool IsAdHoc;
    private Listing Profile;
    private PageRecord Period;
    private string ValidationText = string.Empty;
    private bool isNew;
    private bool IsLoading;
    private NameColumn IdColumn;
    private DataGridViewColumn NameColumn;
    private CalendarControl CalendarPicker;
    private TreeViewHost AccountTreeView;
    private MonthCalendarHost QuickDate;
    private LookupEntry ActiveSelection3;
    /// <summary>
    /// Hold the first error recorded through SetPendingError, together with the cell it belongs to.
    /// </summary>
    private string PendingErrorText;
    private DataGridViewCell PendingErrorCell;
    private DataGridViewColumn totalColumn;
    private TreeGridRow HeaderRow;
    private TreeGridRow FooterRow;
    /// <summary>
    /// Set to Budget for every form created by OpenOrActivate; Period and Summary count as editing
    /// modes, and only Period allows CanEditNow.
    /// </summary>
    private ViewMode viewMode;
    private bool IsDirty;
    private Dictionary<int, TreeGridRow> RowsByMonth = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, TreeGridRow> RowsByYear = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, TreeGridRow> RowsByGroup = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, TreeGridRow> RowsByAccount = new Dictionary<int, TreeGridRow>();
    private BudgetPeriod Status;
    private bool IsLocked;
    private DateTime? LastDate = null;
    private PeriodKey CurrentSession;
    private bool IsClosing;
    private bool CanEdit = false;
    private bool isLoaded;
    /// <summary>
    /// Compared with AppContext's data version in IsLimitReached.
    /// </summary>
    private ulong LastRefreshTicks;
    private bool IsBusy;
    private System.Data.DataTable EntryTable;
    private EditState State;
    private bool isDirty;
    private bool HasChanges;
    private bool IsValid;
    private Point LastClickPoint;
    private bool SuppressEvents;
    private bool IsPrinting;
    private NestedFlagStore DateRangeState = new NestedFlagStore();

    private bool CanSave = true;
    /// <summary>
    /// DateTime.MinValue means no calendar change is pending; the DateChanged handler stores the
    /// first date here and commits only when the same date is reported a second time.
    /// </summary>
    private DateTime SelectedDate = DateTime.MinValue;
    /// <summary>
    /// When false, both header sort handlers return without changing any icon or column width.
    /// </summary>
    private bool IsSortEnabled = true;
    private bool ShowTotals = true;
    private bool ShowDetails = true;

    private System.ComponentModel.IContainer Components;
    private SplitContainer SplitHost;
    private RecordGrid treeGrid;
    private TableLayoutPanel GridLayout;
    private DataGridView EntryGrid;
    private Panel GridPanel;
    private Button saveButton;
    /// <summary>
    /// The new modifier hides the inherited Form.CancelButton property, so inside this class
    /// CancelButton names this Button field and not the form's cancel-button setting.
    /// </summary>
    private new Button CancelButton;
    private Panel HeaderPanel;
    private Label TitleLabel;
    private Button CloseButton;
    private TableLayoutPanel FooterLayout;
    private Panel FooterPanel;
    private Label StatusLabel;
    private ImageList Icons2;
    private ToolStrip MainToolbar;
    private ToolStripButton NewButton;
    private Panel SidePanel;
    private ToolStrip SideToolbar;
    private ToolStripButton PrevButton;
    private ToolStripButton NextButton;
    private TableLayoutPanel SideLayout;
    private Panel TreeHost;
    private Panel TreeFooter;
    private Label statusLabel;
    private ToolStripButton deleteButton;
    private ContextMenuStrip DatePopup;
    private ToolStripButton DateButton;
    private ContextMenuStrip AccountPopup;
    private ToolStripButton AccountButton;
    private ToolStripSeparator ToolbarSeparator;
    private ToolStripButton PrintButton;
    private ToolStripButton ExportButton;
    private ToolStripSplitButton ReportSplit;
    private ToolStripMenuItem ReportItem;
    private ToolStripSplitButton MonthSplit;
    private ToolStripMenuItem MonthItem;
    private ToolStripButton RefreshButton;
    private DataGridViewTextBoxColumn ColumnDate;
    private DataGridViewTextBoxColumn ColumnDescription;
    private DataGridViewTextBoxColumn ColumnDebit;
    private DataGridViewTextBoxColumn ColumnCredit;
    private DataGridViewTextBoxColumn ColumnBalance;
    private DataGridViewTextBoxColumn ColumnReference;
    private AutoSizeTextColumn DebitTotals;
    private DataGridViewTextBoxColumn ColumnAccount;
    private DataGridViewTextBoxColumn ColumnMemo;
    private DataGridViewTextBoxColumn ColumnStatus;
    private DataGridViewTextBoxColumn ColumnSign;
    private ToolStripButton UndoButton;
    private ToolStripButton RedoButton;
    private ToolStripButton FilterButton;
    private ToolStripDropDownButton MonthDropDown;
    private Button GoButton;
    private Panel FilterPanel;
    private Label FromLabel;
    private TextBox FromBox;
    private Label ToLabel;
    private TextBox ToBox;
    private Label AmountLabel;
    private ValuePicker AmountBox;
    private ToolStripButton ToggleButton;
    private ContextMenuStrip QuickMenu;
    private ToolStripButton ExpandButton;
    private ToolStripButton CollapseButton;
    private DataGridViewTextBoxColumn ColumnId;
    private DataGridViewTextBoxColumn ColumnCode;
    private DataGridViewTextBoxColumn ColumnTitle;
    private DataGridViewTextBoxColumn ColumnCategory;
    private DataGridViewTextBoxColumn ColumnOwner;
    private DataGridViewTextBoxColumn ColumnCurrency;
    private DataGridViewTextBoxColumn ColumnRate;
    private DataGridViewTextBoxColumn ColumnNote;
    private AutoSizeTextColumn CreditTotals;
    private DataGridViewTextBoxColumn ColumnTax;
    private DataGridViewTextBoxColumn ColumnFee;
    private DataGridViewTextBoxColumn ColumnNet;
    private DataGridViewTextBoxColumn ColumnGross;
    private AutoSizeTextColumn NetTotals;
    private DataGridViewTextBoxColumn ColumnCount;
    private AutoSizeTextColumn GrossTotals;
    private DataGridViewTextBoxColumn ColumnLink;
    private ToolStripButton ExtraButton;
    private ToolStripSplitButton ExtraSplit;
    private ToolStripMenuItem ExtraItemOne;
    private ToolStripMenuItem ExtraItemTwo;
    private ToolStripMenuItem ExtraItemThree;
    private ToolStripSeparator ExtraSeparator;
    private ToolStripMenuItem ExtraItemFour;
    private ToolStripMenuItem ExtraItemFive;
    private ToolStripMenuItem ExtraItemSix;
    private ToolStripMenuItem ExtraItemSeven;
    private ToolStripSeparator ExtraSeparatorTwo;
    private ToolStripSeparator ExtraSeparatorThree;
    private ToolStripMenuItem ExtraItemEight;
    private ToolStripMenuItem ExtraItemNine;
    private Button ExtraButtonTwo;
    private ToolStripButton ExtraToolOne;
    private ToolStripButton ExtraToolTwo;
    private ToolStripButton ExtraToolThree;
    private ToolStripButton ExtraToolFour;

    #region Dicionaries

    /// <summary>
    /// A static registry shared by every instance, mapping a load request to the form showing it.
    /// OpenOrActivate reads it to reuse a form and writes to it before showing a new one; matching
    /// relies on the key type's Equals and GetHashCode.
    /// </summary>
    private static Dictionary<BudgetLoadRequest, BudgetForm> OpenForms = new Dictionary<BudgetLoadRequest, BudgetForm>();
    /// <summary>
    /// Further static registries keyed by session, row, batch, cache or detail-request objects;
    /// being static, they are shared across all BudgetForm instances for the life of the process.
    /// </summary>
    private static Dictionary<PeriodKey, BudgetForm> OpenSessions = new Dictionary<PeriodKey, BudgetForm>();

    private static Dictionary<RowKey, BudgetForm> OpenProfilesA = new Dictionary<RowKey, BudgetForm>();

    private static Dictionary<RowKey, BudgetForm> OpenProfilesB = new Dictionary<RowKey, BudgetForm>();

    private static Dictionary<BatchKey2, BudgetForm> OpenKeysA = new Dictionary<BatchKey2, BudgetForm>();

    private static Dictionary<CacheKey, BudgetForm> OpenKeysB = new Dictionary<CacheKey, BudgetForm>();

    private static Dictionary<BatchKey2, BudgetForm> OpenKeysC = new Dictionary<BatchKey2, BudgetForm>();

    private static Dictionary<CacheKey, BudgetForm> OpenKeysD = new Dictionary<CacheKey, BudgetForm>();

    private static Dictionary<BudgetDetailRequest, BudgetForm> OpenEntryKeys = new Dictionary<BudgetDetailRequest, BudgetForm>();

    #endregion


    /// <summary>
    /// InitializeComponent must run first, because every step below uses designer-created controls
    /// such as Icons2, DatePopup, QuickMenu, AccountPopup and MonthDropDown.
    /// </summary>
    public BudgetForm()
    {
        InitializeComponent();

        // Image order matters: the closed and open folder icons come first, at indexes 0 and 1,
        // which are the indexes the account tree handlers set on collapse and expand.
        this.Icons2.Images.Add(ImageResources.GetFolderClosedIcon());
        this.Icons2.Images.Add(ImageResources.GetFolderOpenIcon());
        this.Icons2.Images.Add(ImageResources.GetIcon2());
        this.Icons2.Images.Add((Image)ImageResources.GetIcon3());
        this.Icons2.Images.Add((Image)ImageResources.GetIcon4());
        this.Icons2.Images.Add((Image)ImageResources.GetIcon5());
        this.Icons2.Images.Add((Image)ImageResources.GetIcon6());

        InitializeLayout();

        // EntryTable takes its base schema from AmountTable.CreateTable and then gains three more
        // columns: two strings and one FMAPayDirection. Each inner block only scopes its own col
        // variable.
        EntryTable = AmountTable.CreateTable(-1, string.Empty);
        {
            DataColumn col = new DataColumn(ResourceStore.ResolveString(-415544763), typeof(string));
            EntryTable.Columns.Add(col);
        }
        {
            DataColumn col = new DataColumn(ResourceStore.ResolveString(-415544722), typeof(string));
            EntryTable.Columns.Add(col);
        }
        {
            DataColumn col = new DataColumn(ResourceStore.ResolveString(-415544705), typeof(FMAPayDirection));
            EntryTable.Columns.Add(col);
        }

        // DateSelected commits at once. DateChanged commits only when the same date arrives twice
        // in a row: a change to day 5 stores it, and a second change to day 5 clears SelectedDate,
        // closes the popup and applies the date. Clearing before closing makes the next pick start
        // fresh.
        CalendarPicker = new CalendarControl();
        CalendarPicker.GetCalendar().DateSelected += (sender, e) =>
        {
            this.SelectedDate = DateTime.MinValue;
            this.DatePopup.Close();
            this.OnDateChosen(e.Start);
        }; // DateSelected
        CalendarPicker.GetCalendar().DateChanged += (sender, e) =>
        {
            if (this.SelectedDate == e.Start)
            {
                this.SelectedDate = DateTime.MinValue;
                this.DatePopup.Close();
                this.OnDateChosen(e.Start);
                return;
            }

            this.SelectedDate = e.Start;
        }; // DateChanged
        this.DatePopup.Items.Add(CalendarPicker);

        // The host is sized to its calendar so the context menu fits it. Any committed range
        // closes QuickMenu and applies only the range's start date.
        this.QuickDate = new MonthCalendarHost();
        this.QuickDate.Size = this.QuickDate.GetCalendar().Size;
        this.QuickDate.AddDateRangeHandler((sender, e) =>
        {
            this.QuickMenu.Close();
            this.OnDateChosen(e.Start);
        });
        this.QuickMenu.Items.Add(this.QuickDate);

        // Mouse selection or the Enter key applies the chosen account through ApplySelectedNode,
        // and collapse and expand switch a node between images 0 and 1.
        this.AccountTreeView = new TreeViewHost();
        this.AccountTreeView.Size = new Size(200, 200);
        this.AccountTreeView.GetTreeView().AfterSelect += this.OnNodeSelected;
        this.AccountTreeView.GetTreeView().KeyDown += this.OnTreeKeyDown;
        this.AccountTreeView.GetTreeView().AfterExpand += this.OnNodeExpanded;
        this.AccountTreeView.GetTreeView().AfterCollapse += (sender, e) =>
                                        {
                                            e.Node.ImageIndex = 0;
                                            e.Node.SelectedImageIndex = 0;
                                        };
        this.AccountPopup.Items.Add(this.AccountTreeView);
        // VisibleChanged fires both when the popup opens and when it closes; clearing the
        // selection each time means the popup never starts with a preselected node, and picking
        // any node raises AfterSelect again.
        this.AccountPopup.VisibleChanged += (sender, e) =>
            {
                this.AccountTreeView.GetTreeView().SelectedNode = null;
            };
        {
            // Builds the month menu from the UI culture's MonthNames, which has 13 entries; an
            // entry that is blank after trimming is skipped. monthNumber rises only when an item
            // is added, so in a twelve-month calendar the tags run from 1 for the first month to
            // 12.
            CultureInfo ci = new CultureInfo(UiText.GetCultureName());
            this.MonthDropDown.DropDownItems.Clear();
            int monthNumber = 1;
            // The loop variable month hides the month field inside this loop; the field itself is
            // not changed here.
            foreach (string month in ci.DateTimeFormat.MonthNames)
            {
                if (month.Trim() != string.Empty)
                {
                    ToolStripItem tsi = this.MonthDropDown.DropDownItems.Add(month);
                    tsi.Tag = monthNumber;
                    ++monthNumber;
                    tsi.Click += this.OnMonthMenuClick;
                }
            }

        }
        // OnReady runs whenever AppContext raises its value-changed event, and it refreshes the
        // paste state.
        AppContext.AddValueChangedHandler(new ValueChangedHandler2(OnReady));
    }

    private void OnReady(object sender, object e)
    {
        this.UpdatePasteState();
    }

    /// <summary>
    /// Moves the selected entry to another month column of the same account. Every guard returns
    /// silently: the item Tag must be an int from 1 to 12, a row must be selected, and the current
    /// cell's column Tag must be an int. For example, tag 4 on a cell in column 3 calls MoveRow
    /// from column 3 to column 4, with the same account on both sides.
    /// </summary>
    private void OnMonthMenuClick(object sender, EventArgs e)
    {
        ToolStripItem tsi = sender as ToolStripItem;
        if (tsi == null)
        {
            return;
        }

        if (tsi.Tag == null)
        {
            return;
        }

        if (!(tsi.Tag is int))
        {
            return;
        }

        int newMonth = (int)tsi.Tag;
        if (newMonth <= 0 || newMonth > 12)
        {
            return;
        }

        int rowIndex = GetSelectedRowIndex();
        if (rowIndex < 0)
        {
            return;
        }

        if (treeGrid.GetCurrentCell() == null)
        {
            return;
        }

        #region get old month
        
        object oldDayTag = treeGrid.GetCurrentCell().OwningColumn.Tag;
        if (oldDayTag == null)
        {
            return;
        }

        if (!(oldDayTag is int))
        {
            return;
        }

        int oldMonth = (int)oldDayTag;
        
        #endregion

        // Choosing the month the entry is already in does nothing, so no confirmation prompt is
        // shown.
        if (newMonth == oldMonth)
        {
            return;
        }

        object accRowTagObj = treeGrid.GetCurrentCell().OwningRow.Tag;
        if (accRowTagObj == null)
        {
            return;
        }
        TableDefinition3 accRowTag = accRowTagObj as TableDefinition3;
        if (accRowTag == null)
        {
            return;
        }

        this.MoveRow(accRowTag, oldMonth, rowIndex, accRowTag, newMonth);
    }

    private void OnNodeExpanded(object sender, TreeViewEventArgs e)
    {
        e.Node.ImageIndex = 1;
        e.Node.SelectedImageIndex = 1;
    }

    private void OnTreeKeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Return)
        {
            this.ApplySelectedNode();
        }
    }

    /// <summary>
    /// Moves the selected entry to the account picked in the tree, keeping the same column, because
    /// oldId is passed as both the old and the new column id.
    /// </summary>
    private void ApplySelectedNode()
    {
        int rowIndex = GetSelectedRowIndex();
        if (rowIndex < 0)
        {
            return;
        }

        TreeView tw = this.AccountTreeView.GetTreeView();
        if (tw.SelectedNode == null)
        {
            return;
        }

        if (tw.SelectedNode.Tag == null)
        {
            return;
        }

        TableDefinition3 selectedNode = tw.SelectedNode.Tag as TableDefinition3;
        if (selectedNode == null)
        {
            return;
        }

        // The popup closes as soon as a usable node is found, before the checks on the grid, so it
        // also closes when the move is later refused by those checks.
        this.AccountPopup.Close();

        if (treeGrid.GetCurrentCell() == null)
        {
            return;
        }

        if (treeGrid.GetCurrentCell().OwningRow.Tag == null)
        {
            return;
        }

        TableDefinition3 accRowTag = treeGrid.GetCurrentCell().OwningRow.Tag as TableDefinition3;
        if (accRowTag == null)
        {
            return;
        }

        // Picking the account the entry already belongs to is a no-op.
        if (accRowTag.GetId() == selectedNode.GetId())
        {
            return;
        }

        if (treeGrid.GetCurrentCell().OwningColumn.Tag == null)
        {
            return;
        }

        if (!(treeGrid.GetCurrentCell().OwningColumn.Tag is int))
        {
            return;
        }

        int oldId = (int)treeGrid.GetCurrentCell().OwningColumn.Tag;

        this.MoveRow(accRowTag, oldId, rowIndex, selectedNode, oldId);
    }

    /// <summary>
    /// Only mouse selection applies the node, so moving through the tree with the arrow keys does
    /// not move entries; Enter does, through OnTreeKeyDown.
    /// </summary>
    private void OnNodeSelected(object sender, TreeViewEventArgs e)
    {
        if (e.Action != TreeViewAction.ByMouse)
        {
            return;
        }

        this.ApplySelectedNode();
    }

    /// <summary>
    /// accRowIndex is an index into EntryGrid. The confirmation text treats newColId as a month
    /// name when IsAdHoc is set and as a day number otherwise. After the copy and removal, both
    /// affected cells are re-summed and shown with the sign of their account's pay direction.
    /// </summary>
    private void MoveRow(TableDefinition3 oldAcc, int colId, int accRowIndex, TableDefinition3 newAcc, int newColId)
    {
        if (accRowIndex < 0)
        {
            return;
        }

        if (this.IsAdHoc)
        {
            string monthName = DateComboHelper.GetMonthName(newColId);
            if (AppContext.AskYesNo(string.Format(UiText.ConfirmMoveMonth(), monthName, newAcc.GetName())) != DialogResult.Yes)
            {
                return;
            }
        }
        else
        {
            if (AppContext.AskYesNo(string.Format(UiText.ConfirmMoveDay(), newColId.ToString(), newAcc.GetName())) != DialogResult.Yes)
            {
                return;
            }
        }

        // A pending edit in EntryGrid has to be committed before the bound row is read; if EndEdit
        // fails, the move is abandoned with nothing changed.
        if (!this.EntryGrid.EndEdit())
        {
            return;
        }

        object accRowObj = this.EntryGrid.Rows[accRowIndex].DataBoundItem;
        if (accRowObj == null)
        {
            return;
        }

        DataRow accRow = ((DataRowView)accRowObj).Row;
        
        // newAcc must have a row in this form, because the table returned here is used without a
        // null test.
        AmountTable newPlan = this.GetTable(newAcc.GetId(), newColId);

        DataRow newPlanRow = newPlan.GetTable().NewRow();
        // Copies thirteen named fields from the source row; other columns of the new row keep
        // their defaults.
        newPlanRow[ResourceStore.ResolveString(-415531255)] = accRow[ResourceStore.ResolveString(-415531255)];
        newPlanRow[ResourceStore.ResolveString(-415531220)] = accRow[ResourceStore.ResolveString(-415531220)];
        newPlanRow[ResourceStore.ResolveString(-415611920)] = accRow[ResourceStore.ResolveString(-415611920)];
        newPlanRow[ResourceStore.ResolveString(-415531057)] = accRow[ResourceStore.ResolveString(-415531057)];
        newPlanRow[ResourceStore.ResolveString(-415539141)] = accRow[ResourceStore.ResolveString(-415539141)];
        newPlanRow[ResourceStore.ResolveString(-415531201)] = accRow[ResourceStore.ResolveString(-415531201)];
        newPlanRow[ResourceStore.ResolveString(-415602088)] = accRow[ResourceStore.ResolveString(-415602088)];
        newPlanRow[ResourceStore.ResolveString(-415531041)] = accRow[ResourceStore.ResolveString(-415531041)];
        newPlanRow[ResourceStore.ResolveString(-415531031)] = accRow[ResourceStore.ResolveString(-415531031)];
        newPlanRow[ResourceStore.ResolveString(-415535375)] = accRow[ResourceStore.ResolveString(-415535375)];
        newPlanRow[ResourceStore.ResolveString(-415535447)] = accRow[ResourceStore.ResolveString(-415535447)];
        newPlanRow[ResourceStore.ResolveString(-415531013)] = accRow[ResourceStore.ResolveString(-415531013)];
        newPlanRow[ResourceStore.ResolveString(-415593741)] = accRow[ResourceStore.ResolveString(-415593741)];
        newPlan.GetTable().Rows.Add(newPlanRow);
        // Copying a saved row, whether Unchanged or Modified, first accepts the new row and then
        // marks it Modified, so it is tracked as an existing row that changed. A copy of an Added
        // row stays Added.
        if (accRow.RowState == DataRowState.Unchanged || accRow.RowState == DataRowState.Modified)
        {
            newPlanRow.AcceptChanges();
            newPlanRow.SetModified();
        }

        // Removing a bound grid row deletes its DataRow. A previously saved row then becomes
        // Deleted, and AcceptChanges below removes it from its table entirely, so the entry is
        // carried only by the copy.
        this.EntryGrid.Rows.RemoveAt(accRowIndex);
        
        if (accRow.RowState == DataRowState.Deleted)
        {
            accRow.AcceptChanges();
        }

        DataGridViewCell edited = this.GetCell(newAcc.GetId(), newColId);
        bool inError = false;
        decimal value;
        // SumAmounts returns the cell total and reports through inError whether the sum failed. A
        // failure sets the cell's ErrorText and also shows an error message.
        value = newPlan.SumAmounts(out inError);
        if (inError)
        {
            edited.ErrorText = UiText.GetAmountError();
            AppContext.ShowError(UiText.GetAmountError());
        }
        else
        {
            edited.ErrorText = string.Empty;
        }
        
        // Receipts-level accounts show the sum as it is, and every other level shows it negated;
        // for example, a sum of 150 on a non-receipts account appears as -150.
        if (PayDirectionConverter.ToPayDirection(newAcc.GetLevel()) == FMAPayDirection.Receipts)
        {
            edited.Value = value;
        }
        else
        {
            edited.Value = -value;
        }

        #region old cell recalcualtion

        // The source cell is recalculated the same way, because its table has just lost the moved
        // row.
        AmountTable oldPlan = this.GetTable(oldAcc.GetId(), colId);
        inError = false;
        value = oldPlan.SumAmounts(out inError);
        edited = this.GetCell(oldAcc.GetId(), colId);
        if (inError)
        {
            edited.ErrorText = UiText.GetAmountError();
            AppContext.ShowError(UiText.GetAmountError());
        }
        else
        {
            edited.ErrorText = string.Empty;
        }

        if (PayDirectionConverter.ToPayDirection(oldAcc.GetLevel()) == FMAPayDirection.Receipts)
        {
            edited.Value = value;
        }
        else
        {
            edited.Value = -value;
        }

        #endregion

        #region recalculations
        
        // Both the source and the target cell belong to this form, so only this form is marked
        // dirty.
        this.MarkDirty();
        
        #endregion
    }

    /// <summary>
    /// Applies a date picked in a calendar popup to the selected entry, whose current day is the
    /// int Tag of the current cell's column.
    /// </summary>
    private void OnDateChosen(DateTime startDate)
    {
        int rowIndex = GetSelectedRowIndex();
        if (rowIndex < 0)
        {
            return;
        }

        if (treeGrid.GetCurrentCell() == null)
        {
            return;
        }

        object cellDayTag = treeGrid.GetCurrentCell().OwningColumn.Tag;
        if (cellDayTag == null)
        {
            return;
        }

        if (!(cellDayTag is int))
        {
            return;
        }

        int cellDay = (int)cellDayTag;

        #region is it same date?

        // Without ActiveSelection3, the full date is compared with the form's year, month and the
        // cell's day; with it, only the day is compared. A match means no move is made.
        if (ActiveSelection3 == null)
        {
            if (startDate.Year == this.selectedYear && startDate.Month == this.month && startDate.Day == cellDay)
            {
                return;
            }
        }
        else
        {
            if (startDate.Day == cellDay)
            {
                return;
            }
        }

        #endregion

        object accRowTagObj = treeGrid.GetCurrentCell().OwningRow.Tag;
        if (accRowTagObj == null)
        {
            return;
        }
        TableDefinition3 accRowTag = accRowTagObj as TableDefinition3;
        if (accRowTag == null)
        {
            return;
        }

        // In a non-ad-hoc form without ActiveSelection3, a date in another month or year goes to
        // MoveRowToDate, which moves the entry into another form. For example, a form for month 3
        // with the entry in column 10: picking day 12 of month 3 calls MoveRow from 10 to 12,
        // while day 12 of month 4 calls MoveRowToDate.
        if (!IsAdHoc && ActiveSelection3 == null)
        {
            if (startDate.Year != this.selectedYear || startDate.Month != this.month)
            {
                this.MoveRowToDate(accRowTag, cellDay, rowIndex, startDate.Year, startDate.Month, startDate.Day);
                return;
            }
        }

        this.MoveRow(accRowTag, cellDay, rowIndex, accRowTag, startDate.Day);
    }

    /// <summary>
    /// Builds a non-correction, non-ad-hoc request for the given year and month with this form's
    /// page and listing, titled with the month name. h is false, so the target form is not
    /// activated; the result can be an existing form, a new one, or whatever OpenOrActivate returns
    /// after a failed load, which may be null.
    /// </summary>
    private BudgetForm CreateEntryForm(int year, int month, int day)
    {
        BudgetLoadRequest point = new BudgetLoadRequest();
        point.SetPage(this.Period);
        point.SetListing(this.Profile);
        point.SetIsCorrection(false);
        point.SetIsAdHoc(false);
        point.SetTitle(DateComboHelper.GetMonthName(month));
        point.SetMonth(month);
        point.SetYear(year);

        BudgetForm result = OpenOrActivate(point, false);
        return result;
    }

    /// <summary>
    /// Moves an entry out of this form into the form for another year and month. The target must
    /// exist, must not be new and must have CanSaveChanges false; each refusal shows a message or
    /// returns without changing anything.
    /// </summary>
    private void MoveRowToDate(TableDefinition3 accRowTag, int cellDay, int rowIndex, int yearValue, int monthValue, int dayValue)
    {
        if (rowIndex < 0)
        {
            return;
        }

        DateTime newDate = new DateTime(yearValue, monthValue, dayValue);
        if (AppContext.AskYesNo(string.Format(UiText.ConfirmMoveDate(), newDate.ToString(UiText.GetDateFormat()))) != DialogResult.Yes)
        {
            return;
        }

        if (!this.EntryGrid.EndEdit())
        {
            return;
        }

        BudgetForm w = this.CreateEntryForm(yearValue, monthValue, dayValue);
        if (w == null)
        {
            return;
        }

        if (w.isNew)
        {
            AppContext.ShowInfo(UiText.GetTargetIsNewMessage());
            return;
        }

        if (w.CanSaveChanges())
        {
            AppContext.ShowInfo(UiText.GetTargetHasChangesMessage());
            return;
        }

        object accRowObj = this.EntryGrid.Rows[rowIndex].DataBoundItem;
        if (accRowObj == null)
        {
            return;
        }

        System.Data.DataRow accRow = ((System.Data.DataRowView)accRowObj).Row;
        
        // The target form's cell is looked up by the day number, so the account needs a row there
        // and the day needs a column.
        AmountTable newPlan = w.GetTable(accRowTag.GetId(), dayValue);
        if (newPlan == null)
        {
            return;
        }

        DataRow newPlanRow = newPlan.GetTable().NewRow();
        newPlanRow[ResourceStore.ResolveString(-415531255)] = accRow[ResourceStore.ResolveString(-415531255)];
        newPlanRow[ResourceStore.ResolveString(-415531220)] = accRow[ResourceStore.ResolveString(-415531220)];
        newPlanRow[ResourceStore.ResolveString(-415611920)] = accRow[ResourceStore.ResolveString(-415611920)];
        newPlanRow[ResourceStore.ResolveString(-415531057)] = accRow[ResourceStore.ResolveString(-415531057)];
        newPlanRow[ResourceStore.ResolveString(-415539141)] = accRow[ResourceStore.ResolveString(-415539141)];
        newPlanRow[ResourceStore.ResolveString(-415531201)] = accRow[ResourceStore.ResolveString(-415531201)];
        newPlanRow[ResourceStore.ResolveString(-415602088)] = accRow[ResourceStore.ResolveString(-415602088)];
        newPlanRow[ResourceStore.ResolveString(-415531041)] = accRow[ResourceStore.ResolveString(-415531041)];
        newPlanRow[ResourceStore.ResolveString(-415531031)] = accRow[ResourceStore.ResolveString(-415531031)];
        newPlanRow[ResourceStore.ResolveString(-415535375)] = accRow[ResourceStore.ResolveString(-415535375)];
        newPlanRow[ResourceStore.ResolveString(-415535447)] = accRow[ResourceStore.ResolveString(-415535447)];
        newPlanRow[ResourceStore.ResolveString(-415531013)] = accRow[ResourceStore.ResolveString(-415531013)];
        newPlanRow[ResourceStore.ResolveString(-415593741)] = accRow[ResourceStore.ResolveString(-415593741)];
        newPlan.GetTable().Rows.Add(newPlanRow);
        // Accepting and then calling SetAdded makes the copy count as a new row in the target
        // form, whatever state the source row had.
        newPlanRow.AcceptChanges();
        newPlanRow.SetAdded();

        // Unlike MoveRow, no AcceptChanges follows the removal, so a previously saved source row
        // stays in this form's table as a Deleted row.
        this.EntryGrid.Rows.RemoveAt(rowIndex);

        // The target cell is re-summed in the target form, using the same error handling and sign
        // rule as MoveRow.
        DataGridViewCell edited = w.GetCell(accRowTag.GetId(), dayValue);
        bool inError = false;
        decimal value;
        value = newPlan.SumAmounts(out inError);
        if (inError)
        {
            edited.ErrorText = UiText.GetAmountError();
            AppContext.ShowError(UiText.GetAmountError());
        }
        else
        {
            edited.ErrorText = string.Empty;
        }
        
        if (PayDirectionConverter.ToPayDirection(accRowTag.GetLevel()) == FMAPayDirection.Receipts)
        {
            edited.Value = value;
        }
        else
        {
            edited.Value = -value;
        }

        #region old cell recalcualtion

        // The source cell in this form is re-summed because it has lost the row.
        AmountTable oldPlan = this.GetTable(accRowTag.GetId(), cellDay);
        inError = false;
        value = oldPlan.SumAmounts(out inError);
        edited = this.GetCell(accRowTag.GetId(), cellDay);
        if (inError)
        {
            edited.ErrorText = UiText.GetAmountError();
            AppContext.ShowError(UiText.GetAmountError());
        }
        else
        {
            edited.ErrorText = string.Empty;
        }

        if (PayDirectionConverter.ToPayDirection(accRowTag.GetLevel()) == FMAPayDirection.Receipts)
        {
            edited.Value = value;
        }
        else
        {
            edited.Value = -value;
        }

        #endregion

        #region recalculations
        
        // Both forms changed, so both are marked dirty, and this form is activated again because
        // opening the target form may have brought it to the front.
        this.MarkDirty();
        w.MarkDirty();
        
        #endregion

        this.Activate();
    }

    /// <summary>
    /// Ignored when sorting is disabled, when the item has no Tag, or when the Tag is an account
    /// row. Otherwise it sets image 0 and refits all columns to their cell contents.
    /// </summary>
    private void OnHeaderSortNone(object sender, GridEventArgs e)
    {
        if (!this.IsSortEnabled)
        {
            return;
        }

        if (e.GetItem().Tag == null)
        {
            return;
        }

        if (e.GetItem().Tag is TableDefinition3)
        {
            return;
        }

        e.GetItem().SetImageIndex(0);
        treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Same guards as OnHeaderSortNone, but it sets image 1; the two handlers take different event
    /// argument types.
    /// </summary>
    private void OnHeaderSortAsc(object sender, ForwardingWrapper e)
    {
        if (!this.IsSortEnabled)
        {
            return;
        }

        if (e.GetItem().Tag == null)
        {
            return;
        }

        if (e.GetItem().Tag is TableDefinition3)
        {
            return;
        }

        e.GetItem().SetImageIndex(1);
        treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// A null result from the selector means nothing was chosen; otherwise the form is opened or
    /// refreshed and activated.
    /// </summary>
    public static void OpenEntry(bool isMonth)
    {
        BudgetLoadRequest p = TreeSelectionForm.ShowSelector(isMonth);
        if (p == null)
        {
            return;
        }

        OpenOrActivate(p, true);
    }

    #region ApplyAccess

    /// <summary>
    /// View and any other unrecognised mode give isLoaded true, CanEdit false and CanSave true.
    /// Edit gives isLoaded false, CanEdit true and CanSave true, and EditAndReady differs only in
    /// CanSave being false. The closed flag then makes the form read-only only while CanSave is
    /// true: Edit plus closed ends with isLoaded true and CanEdit false, while EditAndReady plus
    /// closed keeps CanEdit true. A lock sets isLoaded alone and leaves CanEdit as it was.
    /// </summary>
    private static void ApplyAccess(BudgetForm obj, EditMode2 currentUserAccessToTheView, bool isTheViewLocked, bool isFdpClosed)
    {
        if (currentUserAccessToTheView == EditMode2.View)
        {
            obj.isLoaded = true;
            obj.CanEdit = false;
            obj.CanSave = true;
        }
        else if (currentUserAccessToTheView == EditMode2.Edit || currentUserAccessToTheView == EditMode2.EditAndReady)
        {
            obj.isLoaded = false;

            obj.CanEdit = true;

            if (currentUserAccessToTheView == EditMode2.Edit)
            {
                obj.CanSave = true;
            }
            else
            {
                obj.CanSave = false;
            }
        }
        else
        {
            obj.isLoaded = true;
            obj.CanEdit = false;
            obj.CanSave = true;
        }

        if (isFdpClosed && obj.CanSave)
        {
            obj.isLoaded = true;
            obj.CanEdit = false;
        }

        if (isTheViewLocked)
        {
            obj.isLoaded = true;
        }
    }

    #endregion

    #region OpenOrActivate

    /// <summary>
    /// Administrators get EditAndReady; other users get the mode of the first slot range whose
    /// index equals the listing number, and None when no range matches. None is treated like View
    /// by ApplyAccess.
    /// </summary>
    public static BudgetForm OpenOrActivate(BudgetLoadRequest p, bool h)
    {
        EditMode2 currentUserAccessToTheView = EditMode2.None;
        if (AppContext.GetSession().IsAdministrator())
        {
            currentUserAccessToTheView = EditMode2.EditAndReady;
        }
        else
        {
            foreach (SlotRange item in AppContext.GetSession().GetSlotRanges())
            {
                if (item.GetIndex() == p.GetListing().GetNumber())
                {
                    currentUserAccessToTheView = item.GetStart();
                    break;
                }
            }
        }

        DataModel sri = null;
        BudgetForm chk = null;
        
        #region check if exists
        
        // An existing form is returned without reloading only when isLoaded is false and isDirty
        // is true, so its unsaved changes are not overwritten. Correction requests also show an
        // already-open message, and h decides whether the form is activated.
        if (OpenForms.TryGetValue(p, out chk))
        {
            if (!chk.isLoaded && chk.isDirty)
            {
                if (p.GetIsCorrection())
                {
                    AppContext.ShowInfo(UiText.GetAlreadyOpenMessage());
                }

                if (h)
                {
                    chk.Activate();
                }

                return chk;
            }
        }
        
        #endregion

        // Loads the data model with the session's limit and owner, the listing and page numbers,
        // the year cast to short, the month cast to byte, both flags and a null last argument.
        sri = DelegateBridge.ConvertIndexedRecord4ToDataModel(new IndexedRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), p.GetListing().GetNumber(), p.GetPage().GetNumber(), (short)p.GetYear(), (byte)p.GetMonth(), p.GetIsCorrection(), p.GetIsAdHoc(), default(int?)));
        // On a failed load, the error description is shown and the existing form, if any, is
        // returned unchanged; the result is null when no form was open.
        if (sri.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(sri.GetDescription());
            if (h && chk != null)
            {
                chk.Activate();
            }

            return chk;
        }

        if (chk != null)
        {
            #region refresh data for existing view
            
            // The selection and grid state are captured before the rebuild and restored after it,
            // so the user keeps the same cell and view after a refresh.
            PendingSelection oldState = chk.BuildSelectionState();
            GridSnapshot oldTrl = chk.CaptureGridState();
            chk.CurrentResult = sri;
            // The same IsFiltered value sets isNew and is passed to ApplyAccess as the closed
            // flag.
            chk.isNew = sri.GetIsFiltered();
            ApplyAccess(chk, currentUserAccessToTheView, sri.GetIsVisible(), sri.GetIsFiltered());
            chk.ValidationCode = sri.GetRevision();
            chk.ValidationText = sri.GetLabel();
            chk.ClearDirty();
            chk.RebuildGridView(true);
            chk.RestoreGridState(oldTrl);
            chk.SelectCurrentRow(oldState);
            if (h)
            {
                chk.Activate();
            }
            #endregion
        }
        else
        {
            #region create new view
            
            // A new form always starts in Budget view and takes its year, month, title, listing,
            // page and ad-hoc flag from the request.
            chk = new BudgetForm();
            
            chk.viewMode = ViewMode.Budget;
            chk.CurrentResult = sri;
            chk.isNew = sri.GetIsFiltered();
            chk.selectedYear = p.GetYear();
            chk.month = p.GetMonth();
            chk.title = p.GetTitle();
            chk.Profile = p.GetListing();
            chk.Period = p.GetPage();
            chk.IsAdHoc = p.GetIsAdHoc();
            chk.ValidationCode = sri.GetRevision();
            chk.ValidationText = sri.GetLabel();
            ApplyAccess(chk, currentUserAccessToTheView, sri.GetIsVisible(), sri.GetIsFiltered());
            
            chk.RebuildGridView(false);
            
            chk.MdiParent = AppContext.GetMainForm();
            // The form is registered under its request before Show, so a later call with an equal
            // request finds it.
            OpenForms[p] = chk;
            chk.ExpandOnOpen();
            chk.Show();
            
            #endregion
        }

        // A non-null title on the loaded model is shown as a warning after either path, whether
        // the form was refreshed or newly created.
        if (sri.GetTitle() != null)
        {
            AppContext.ShowInfo(string.Format(UiText.GetWarningFormat(), sri.GetTitle()));
        }

        return chk;
    }

    #endregion

    #region BuildSelectionState

    /// <summary>
    /// Describes the first selected cell, so a refresh can select it again. -5 means unset in every
    /// id. AccountId is -1 for the header row and -2 for the footer row. A row tag is tested as an
    /// account, then a category, then a report, then an item, and IsGroup is true only for report
    /// or item rows whose kind is Footer. An untagged row that is neither the header nor the footer
    /// returns with every field still unset.
    /// </summary>
    private PendingSelection BuildSelectionState()
    {
        PendingSelection result = new PendingSelection();
        
        result.AccountId = -5;
        result.CategoryId = -5;
        result.ColumnId = -5;
        result.ItemNumber = -5;
        result.ReportId = -5;
        result.IsGroup = false;

        if (treeGrid.SelectedCells.Count <= 0)
        {
            return result;
        }

        DataGridViewCell selectedCell = treeGrid.SelectedCells[0];
        object rowTagObj = selectedCell.OwningRow.Tag;
        
        if (rowTagObj == null)
        {
            if ((object)selectedCell.OwningRow == (object)this.HeaderRow)
            {
                result.AccountId = -1;
            }
            else if ((object)selectedCell.OwningRow == (object)this.FooterRow)
            {
                result.AccountId = -2;
            }
            else
            {
                return result;
            }
        }
        else
        {
            TableDefinition3 acc = rowTagObj as TableDefinition3;
            if (acc == null)
            {
                CategoryNode3 fpa = rowTagObj as CategoryNode3;

                if (fpa == null)
                {
                    ReportNode fpi = rowTagObj as ReportNode;

                    if (fpi == null)
                    {
                        ItemDetails fma = rowTagObj as ItemDetails;
                        if (fma == null)
                        {
                            return result;
                        }

                        result.ItemNumber = fma.GetNumber();

                        RowKind fmaType = this.GetRowKind((TreeGridRow)selectedCell.OwningRow);
                        if (fmaType == RowKind.Footer)
                        {
                            result.IsGroup = true;
                        }
                        else
                        {
                            result.IsGroup = false;
                        }
                    }
                    else
                    {
                        result.ReportId = fpi.GetId();

                        RowKind fpiType = this.GetRowKind((TreeGridRow)selectedCell.OwningRow);
                        if (fpiType == RowKind.Footer)
                        {
                            result.IsGroup = true;
                        }
                        else
                        {
                            result.IsGroup = false;
                        }
                    }
                }
                else
                {
                    result.CategoryId = fpa.GetId();
                }
            }
            else
            {
                result.AccountId = acc.GetId();
            }
        }

        // ColumnId is the column's int Tag when there is one. An untagged column gives -1 for the
        // id column, -2 for the name column and -3 for the total column. A non-int Tag, or any
        // other untagged column, gives 0.
        object selectedColTagObj = this.treeGrid.Columns[selectedCell.ColumnIndex].Tag;
        int selectedColumnMonth = 0;
        if (selectedColTagObj != null)
        {
            if (selectedColTagObj is int)
            {
                selectedColumnMonth = (int)selectedColTagObj;
            }
        }
        else
        {
            if ((object)this.treeGrid.Columns[selectedCell.ColumnIndex] == (object)this.IdColumn)
            {
                selectedColumnMonth = -1;
            }
            else if (this.treeGrid.Columns[selectedCell.ColumnIndex] == this.NameColumn)
            {
                selectedColumnMonth = -2;
            }
            else if (this.treeGrid.Columns[selectedCell.ColumnIndex] == this.totalColumn)
            {
                selectedColumnMonth = -3;
            }
        }

        result.ColumnId = selectedColumnMonth;
        return result;
    }
    #endregion
}
