/*
 * Implements an MDI child form that edits one budget document's entry lines in a grid bound to a
 * DataTable, alongside tree grids of rules and report nodes. The static openDocument and
 * openSelection methods keep one form per record or filter id: they either reuse the open form,
 * reloading or re-fetching it, or fetch a RecordSnapshot through DelegateBridge, create a form and
 * register it. Both paths resolve rights with resolveEditMode, apply them with applyMode, then
 * call LoadGrid. markDirty, updateSaveButton and hasChanges2 compare the header controls against
 * the loaded header or filter to drive the save button. The recalc methods set each row's amount
 * to quantity times coefficient, and applyBalanceChain pushes an amount up a node's parent chain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

public sealed partial class EntryForm : Form
{
	/// <summary>
	/// Snapshot loaded by openDocument or openSelection; it is replaced each time the form is
	/// reused for a new fetch.
	/// </summary>
	private RecordSnapshot document;
	/// <summary>
	/// Loaded document header; hasChanges2 compares the name, date and note boxes against it only
	/// when agreement is null.
	/// </summary>
	private DocumentHeader context;
	private DataTable changeTable;
	private bool isLoading;
	/// <summary>
	/// Set once by markDirty; while it is true, updateSaveButton leaves the save button alone and
	/// canClose reports true.
	/// </summary>
	private bool dirty;
	/// <summary>
	/// While true, markDirty and updateSaveButton return early, so setup code can change controls
	/// without enabling save.
	/// </summary>
	private bool initializing;
	private SearchCriteria2 currentParent;
	/// <summary>
	/// Set only by openSelection; a non-null value switches hasChanges2 to compare against the
	/// filter it holds instead of context.
	/// </summary>
	private ContextHolder agreement;
	/// <summary>
	/// Cell and message recorded by setErrorCell during batch recalculation, shown later by
	/// reportErrorCell.
	/// </summary>
	private DataGridViewCell errorCell;
	private string errorText;
	private bool isConnected;
	private decimal netTotal;
	private decimal balanceAmount;
	private bool filtered;
	private bool canLoadQuery;
	private ValuePicker account;
	private NameColumn groupColumn;
	private DataGridViewTextBoxColumn inflowColumn;
	private DataGridViewTextBoxColumn dateColumn;
	private DataGridViewTextBoxColumn amountColumn;
	private DataGridViewTextBoxColumn balanceColumn;
	/// <summary>
	/// Tree rows for report nodes, keyed by node identifier, filled by addChildRows and read by
	/// restoreSelection.
	/// </summary>
	private Dictionary<int, TreeGridRow> nodeRows;
	/// <summary>
	/// Tree rows for item details, keyed by identifier, filled by addChildRows and read by
	/// restoreSelection.
	/// </summary>
	private Dictionary<int, TreeGridRow> categoryRows;
	private string profileName;
	private int profileId;
	private bool isLocked;
	private bool canForceSave;
	private bool busy;
	private bool pending;
	/// <summary>
	/// Compared with AppContext.GetDataVersion in hasRowCapacity.
	/// </summary>
	private ulong loadStamp;
	private bool deleteAllowed;
	private bool closeAllowed;
	private bool currentRowEdited;
	private NumberFormatInfo numberFormat;
	private IContainer components;
	private Panel topPanel;
	private SplitContainer mainSplit;
	private TableLayoutPanel headerLayout;
	private Panel headerPanel;
	private Button saveButton;
	private TableLayoutPanel footerLayout;
	private Panel footerPanel;
	private Button closeButton;
	private DataGridView entryGrid;
	private ToolStrip mainToolbar;
	private ToolStripButton deleteToolButton;
	private ToolStripButton copyToolButton;
	private ToolStripButton deleteButton;
	private RecordGrid detailGrid;
	private ToolStripButton refreshButton;
	private Button printButton;
	private Panel toolPanel;
	private ToolStrip secondaryToolbar;
	private ToolStripButton addRowButton;
	private ToolStripButton editRowButton;
	private ToolStripButton removeRowButton;
	private ToolStripSeparator firstSeparator;
	private ToolStripSeparator secondSeparator;
	private Label statusLabel;
	private DataGridViewTextBoxColumn statusColumn;
	private DataGridViewTextBoxColumn noteColumn;
	private AutoSizeTextColumn priceColumn;
	private DataGridViewTextBoxColumn totalColumn;
	private AutoSizeTextColumn taxColumn;
	private DataGridViewTextBoxColumn taxAmountColumn;
	private DataGridViewTextBoxColumn discountColumn;
	private DataGridViewTextBoxColumn discountAmountColumn;
	private DataGridViewTextBoxColumn currencyColumn;
	private DataGridViewTextBoxColumn rateColumn;
	private DataGridViewTextBoxColumn ledgerColumn;
	private ToolStripSplitButton exportSplitButton;
	private ToolStripMenuItem exportMenuItem;
	private ToolStripSplitButton printSplitButton;
	private ToolStripMenuItem printMenuItem;
	private Label dateLabel;
	private Label balanceLabel;
	private ToolStripButton previousButton;
	private ToolStripButton nextButton;
	private DateTimePicker datePicker;
	private Label dateCaption;
	private TextBox nameBox;
	private Label nameCaption;
	private TextBox codeBox;
	private Label codeCaption;
	private TextBox focusSink;
	private Label noteCaption;
	private Button okButton;
	private Button applyButton;
	private ToolStripButton sortButton;
	private ToolStripButton filterButton;
	private ToolStripButton copyButton;
	private ToolStripButton pasteButton;
	private DataGridViewTextBoxColumn rowNumberColumn;
	private DataGridViewCheckBoxColumn selectedColumn;
	private DataGridViewTextBoxColumn idColumn;
	private AutoSizeTextColumn exportColumns;
	private DataGridViewTextBoxColumn unitPriceColumn;
	private AutoSizeTextColumn volumeColumn;
	private DataGridViewTextBoxColumn codeColumn;
	private AutoSizeTextColumn weightColumn;
	private DataGridViewTextBoxColumn weightTotalColumn;
	private AutoSizeTextColumn lotColumn;
	private DataGridViewTextBoxColumn lotNumberColumn;
	private DataGridViewTextBoxColumn commentColumn;
	private DataGridViewTextBoxColumn quantityColumn;
	private DataGridViewTextBoxColumn endColumn;
	private DataGridViewTextBoxColumn countColumn;
	private DataGridViewTextBoxColumn sumColumn;
	private SplitContainer detailSplit;
	private Panel detailPanel;
	private ToolStrip detailToolbar;
	private ToolStripButton detailAddButton;
	private ToolStripButton detailRemoveButton;
	private ToolStripSplitButton detailExportSplit;
	private ToolStripMenuItem detailExportMenu;
	private RecordGrid detailTree;
	private NameColumn codeColumn2;
	private DataGridViewTextBoxColumn detailTitleColumn;
	private DataGridViewTextBoxColumn detailDateColumn;
	private DataGridViewTextBoxColumn detailAmountColumn;
	private DataGridViewTextBoxColumn detailCodeColumn;
	private DataGridViewTextBoxColumn detailNoteColumn;
	private ImageList iconList;
	private ToolStripButton expandButton;
	private ToolStripButton collapseButton;
	private ToolStripSeparator toolbarSeparator;
	private ToolStripButton checkAllButton;
	private ToolStripButton uncheckAllButton;
	private ToolStripButton reportButton;
	private TableLayoutPanel summaryLayout;
	private Panel summaryPanel;
	private Label detailLabel;
	private TableLayoutPanel totalsLayout;
	private Panel totalsPanel;
	private Label summaryLabel;
	private ToolStripButton firstPageButton;
	private ToolStripButton previousPageButton;
	private ToolStripButton nextPageButton;
	private ToolStripButton lastPageButton;
	private ToolStripButton refreshAllButton;
	private ToolStripButton exitButton;
	/// <summary>
	/// Pairs of (width, order) checked by buildGroupRows to pick a rule row's icon.
	/// </summary>
	private NestedFlagStore ruleSet = new NestedFlagStore();
	/// <summary>
	/// Index 0 holds the marked image and index 1 the unmarked one; buildGroupRows depends on this
	/// order.
	/// </summary>
	private ImageList iconImages = new ImageList();
	/// <summary>
	/// Set by applyMode; openDocument and openSelection only reuse an open form as is when this is
	/// false.
	/// </summary>
	private bool hasChanges = true;
	private bool allowsSave = true;
	/// <summary>
	/// Rule rows built by buildGroupRows, keyed by rule id; a repeated id replaces the earlier
	/// entry.
	/// </summary>
	private Dictionary<int, SessionScope> itemsByCode = new Dictionary<int, SessionScope>();
	/// <summary>
	/// Running totals per report node, keyed by identifier; applyBalanceChain updates them.
	/// </summary>
	private Dictionary<int, DataWrapper> balancesById = new Dictionary<int, DataWrapper>();
	private Dictionary<int, CachedCode> extraItemsById = new Dictionary<int, CachedCode>();
	private Dictionary<int, TableDefinition3> detailItemsById = new Dictionary<int, TableDefinition3>();
	private bool isLoaded = true;
	private bool filterEnabled = true;

	/// <summary>
	/// Builds the designer controls, fixes the date range, creates the entry table for the given
	/// budget and binds each grid column to it.
	/// </summary>
	public EntryForm(int budgetId, string budgetDescription)
	{
		InitializeComponent();

		// markDirty and updateSaveButton return early while this flag is set, so setting the
		// picker's range does not count as a user change.
		initializing = true;
		datePicker.MinDate = new DateTime(2015, 11, 1);
		datePicker.MaxDate = new DateTime(2015, 11, 30);
		initializing = false;

		profileId = budgetId;
		profileName = budgetDescription;
		// With auto generation off, only the designer's columns appear, and each is bound
		// explicitly through DataPropertyName below.
		entryGrid.AutoGenerateColumns = false;
		// Create the data table for the entries
		loadTable(budgetId, budgetDescription);

		// These two columns get a 20-pixel button area and cannot be typed into.
		AutoSizeTextColumn QuantityColumn = (AutoSizeTextColumn)entryGrid.Columns[ResourceStore.ResolveString(-415539227)];
		QuantityColumn.SetButtonWidth(20);
		QuantityColumn.ReadOnly = true;
		AutoSizeTextColumn QuantityFactColumn = (AutoSizeTextColumn)entryGrid.Columns[ResourceStore.ResolveString(-415535486)];
		QuantityFactColumn.SetButtonWidth(20);
		QuantityFactColumn.ReadOnly = true;

		// Each data property name below is resolved from the same key buildTable uses for a table
		// column, so the two lists must change together or the binding breaks.
		entryGrid.Columns[ResourceStore.ResolveString(-415504556)].DataPropertyName = ResourceStore.ResolveString(-415504538);
		entryGrid.Columns[ResourceStore.ResolveString(-415556898)].DataPropertyName = ResourceStore.ResolveString(-415504628);
		entryGrid.Columns[ResourceStore.ResolveString(-415504619)].DataPropertyName = ResourceStore.ResolveString(-415504601);
		entryGrid.Columns[ResourceStore.ResolveString(-415539227)].DataPropertyName = ResourceStore.ResolveString(-415504440);
		entryGrid.Columns[ResourceStore.ResolveString(-415542928)].DataPropertyName = ResourceStore.ResolveString(-415504429);
		entryGrid.Columns[ResourceStore.ResolveString(-415535486)].DataPropertyName = ResourceStore.ResolveString(-415504397);
		entryGrid.Columns[ResourceStore.ResolveString(-415543015)].DataPropertyName = ResourceStore.ResolveString(-415504467);
		entryGrid.Columns[ResourceStore.ResolveString(-415544791)].DataPropertyName = ResourceStore.ResolveString(-415504462);
		entryGrid.Columns[ResourceStore.ResolveString(-415504815)].DataPropertyName = ResourceStore.ResolveString(-415504769);
		entryGrid.Columns[ResourceStore.ResolveString(-415544803)].DataPropertyName = ResourceStore.ResolveString(-415504868);
		entryGrid.Columns[ResourceStore.ResolveString(-415535375)].DataPropertyName = ResourceStore.ResolveString(-415504861);
		entryGrid.Columns[ResourceStore.ResolveString(-415531013)].DataPropertyName = ResourceStore.ResolveString(-415504693);
		entryGrid.Columns[ResourceStore.ResolveString(-415531031)].DataPropertyName = ResourceStore.ResolveString(-415504657);
		entryGrid.Columns[ResourceStore.ResolveString(-415531041)].DataPropertyName = ResourceStore.ResolveString(-415504656);
		entryGrid.Columns[ResourceStore.ResolveString(-415535447)].DataPropertyName = ResourceStore.ResolveString(-415504747);
		entryGrid.Columns[ResourceStore.ResolveString(-415593741)].DataPropertyName = ResourceStore.ResolveString(-415593741);

		// Set up and populate the image list.
		iconImages.Images.Add(ImageResources.GetMarkedImage());
		// Order matters: buildGroupRows uses index 0 for marked rules and index 1 for unmarked
		// ones.
		iconImages.Images.Add(ImageResources.GetUnmarkedImage());

		detailGrid.SetImageList(iconImages);

		// Programmatic mode stops these columns from sorting on header click; any sorting has to
		// be done by code.
		codeColumn2.SortMode = DataGridViewColumnSortMode.Programmatic;
		detailTitleColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
		detailDateColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
		detailAmountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
		detailCodeColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
		detailNoteColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
		// Quantity and end columns take GetNumberFormat(true); count and detail date take
		// GetNumberFormat(false).
		quantityColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
		endColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
		countColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
		detailDateColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
	}

	/// <summary>
	/// Open document forms keyed by record id; openDocument consults this before fetching a new
	/// snapshot.
	/// </summary>
	private static Dictionary<int, EntryForm> openDocuments = new Dictionary<int, EntryForm>();
	/// <summary>
	/// Open selection forms keyed by filter id; openSelection's counterpart to openDocuments.
	/// </summary>
	private static Dictionary<int, EntryForm> openSelections = new Dictionary<int, EntryForm>();

	/// <summary>
	/// Returns true only when loadStamp is below the current data version: a stamp of 5 against
	/// version 6 gives true, while 6 against 6 gives false.
	/// </summary>
	private bool hasRowCapacity()
	{
		if (loadStamp >= AppContext.GetDataVersion())
		{
			return false;
		}
		return true;
	}

	private void setErrorCell(DataGridViewCell cell, string text)
	{
		errorCell = cell;
		errorText = text;
	}

	private void clearErrorCell()
	{
		errorCell = null;
		errorText = null;
	}

	/// <summary>
	/// Shows the recorded message and moves the grid's current cell to the failing cell; when
	/// nothing was recorded it just resets the stored cell.
	/// </summary>
	private void reportErrorCell()
	{
		if (errorText != null)
		{
			AppContext.ShowError(errorText);
			entryGrid.CurrentCell = errorCell;
			return;
		}
		clearErrorCell();
	}

	private void relayoutLabels()
	{
		// Suspending layout batches the four alignments into one pass, run by ResumeLayout(true).
		this.SuspendLayout();
		ControlLayout.AlignRightOf(nameCaption, nameBox);
		ControlLayout.AlignRightOf(dateCaption, datePicker);
		ControlLayout.AlignRightOf(codeCaption, codeBox);
		ControlLayout.AlignRightOf(noteCaption, focusSink);
		this.ResumeLayout(true);
	}

	/// <summary>
	/// Enables save the first time an edit is reported; later calls and calls made during
	/// initialization do nothing.
	/// </summary>
	private void markDirty()
	{
		if (dirty)
		{
			return;
		}
		if (initializing)
		{
			return;
		}
		dirty = true;
		saveButton.Enabled = true;
	}

	/// <summary>
	/// Reports whether the header controls differ from the loaded values. A note counts as
	/// unchanged when both sides are null or empty, so an empty box against a null note is not a
	/// change.
	/// </summary>
	private bool hasChanges2()
	{
		if (agreement == null)
		{
			if (nameBox.Text != context.GetName())
			{
				return true;
			}
			if (datePicker.Value != context.GetDate())
			{
				return true;
			}
			if (focusSink.Text != context.GetNote() && (!string.IsNullOrEmpty(focusSink.Text) || !string.IsNullOrEmpty(context.GetNote())))
			{
				return true;
			}
		}
		else
		{
			if (nameBox.Text != agreement.GetFilter().GetCode())
			{
				return true;
			}
			int? selectedId = account.GetSelectedId();
			int? filterAccountId = agreement.GetFilter().GetRowLimit();
			// Nullable ids compare by value: both null is equal, while 3 against null is a change.
			if (selectedId != filterAccountId)
			{
				return true;
			}
			if (focusSink.Text != agreement.GetFilter().GetDetails())
			{
				if (!string.IsNullOrEmpty(focusSink.Text) || !string.IsNullOrEmpty(agreement.GetFilter().GetDetails()))
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// When not already dirty, enables save only if hasChanges2 finds a difference, so undoing a
	/// header edit disables it again.
	/// </summary>
	private void updateSaveButton()
	{
		if (dirty)
		{
			return;
		}
		if (initializing)
		{
			return;
		}
		if (hasChanges2())
		{
			saveButton.Enabled = true;
			return;
		}
		saveButton.Enabled = false;
	}

	/// <summary>
	/// True when there are unsaved edits, whether reported through markDirty or found by comparing
	/// the header.
	/// </summary>
	public bool canClose()
	{
		if (dirty)
		{
			return true;
		}
		return hasChanges2();
	}

	public bool isSaved()
	{
		return isLoading;
	}

	private void loadTable(int budgetId, string budgetDescription)
	{
		changeTable = buildTable(budgetId, budgetDescription);
	}

	/// <summary>
	/// Creates the 16-column entry table for one budget. Every new row gets budgetId and
	/// budgetDescription as defaults, ids default to -1, and the coefficient defaults to 1, so a
	/// new row's amount is quantity times 1.
	/// </summary>
	public static DataTable buildTable(int budgetId, string budgetDescription)
	{
		DataTable table = new DataTable();
		DataColumn rowId = table.Columns.Add(ResourceStore.ResolveString(-415504538), typeof(int));
		rowId.AllowDBNull = false;
		rowId.DefaultValue = -1;
		DataColumn selected = table.Columns.Add(ResourceStore.ResolveString(-415504628), typeof(bool));
		selected.AllowDBNull = false;
		selected.DefaultValue = false;
		// The item id does not allow DBNull yet defaults to it, so a row must have an item id set
		// before it is added to the table, or DataTable rejects it.
		DataColumn itemId = table.Columns.Add(ResourceStore.ResolveString(-415504601), typeof(int));
		itemId.AllowDBNull = false;
		itemId.DefaultValue = DBNull.Value;
		DataColumn itemName = table.Columns.Add(ResourceStore.ResolveString(-415504440), typeof(string));
		itemName.AllowDBNull = false;
		itemName.DefaultValue = string.Empty;
		DataColumn unitId = table.Columns.Add(ResourceStore.ResolveString(-415504429), typeof(int));
		unitId.AllowDBNull = false;
		unitId.DefaultValue = -1;
		DataColumn unitName = table.Columns.Add(ResourceStore.ResolveString(-415504397), typeof(string));
		unitName.AllowDBNull = true;
		unitName.DefaultValue = string.Empty;
		DataColumn budget = table.Columns.Add(ResourceStore.ResolveString(-415504769), typeof(int));
		budget.AllowDBNull = false;
		budget.DefaultValue = budgetId;
		DataColumn description = table.Columns.Add(ResourceStore.ResolveString(-415504868), typeof(string));
		description.AllowDBNull = true;
		description.DefaultValue = budgetDescription;
		DataColumn groupId = table.Columns.Add(ResourceStore.ResolveString(-415504467), typeof(int));
		groupId.AllowDBNull = false;
		groupId.DefaultValue = -1;
		DataColumn groupName = table.Columns.Add(ResourceStore.ResolveString(-415504462), typeof(string));
		groupName.AllowDBNull = true;
		groupName.DefaultValue = string.Empty;
		DataColumn code = table.Columns.Add(ResourceStore.ResolveString(-415504861), typeof(string));
		code.AllowDBNull = true;
		code.DefaultValue = string.Empty;
		DataColumn note = table.Columns.Add(ResourceStore.ResolveString(-415504693), typeof(string));
		note.AllowDBNull = true;
		note.DefaultValue = string.Empty;
		DataColumn quantity = table.Columns.Add(ResourceStore.ResolveString(-415504657), typeof(decimal));
		quantity.AllowDBNull = false;
		quantity.DefaultValue = 0m;
		DataColumn coefficient = table.Columns.Add(ResourceStore.ResolveString(-415504656), typeof(decimal));
		coefficient.AllowDBNull = false;
		coefficient.DefaultValue = 1m;
		DataColumn amount = table.Columns.Add(ResourceStore.ResolveString(-415504747), typeof(decimal));
		amount.AllowDBNull = false;
		amount.DefaultValue = 0m;
		DataColumn comment = table.Columns.Add(ResourceStore.ResolveString(-415593741), typeof(string));
		comment.AllowDBNull = true;
		comment.DefaultValue = string.Empty;
		return table;
	}

	private void onExitClick(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Sets the form's flags from the edit mode. View and unrecognised modes give hasChanges true,
	/// isConnected false and allowsSave true. Edit gives false, true, true, and EditAndReady gives
	/// false, true, false.
	/// </summary>
	private static void applyMode(EntryForm form, EditMode2 mode, bool forceReadOnly, bool isReady)
	{
		form.hasChanges = true;
		form.isConnected = false;
		form.allowsSave = true;
		if (mode == EditMode2.View)
		{
			form.hasChanges = true;
			form.isConnected = false;
			form.allowsSave = true;
		}
		else if (mode == EditMode2.Edit || mode == EditMode2.EditAndReady)
		{
			form.hasChanges = false;
			form.isConnected = true;
			if (mode == EditMode2.Edit)
			{
				form.allowsSave = true;
			}
			else
			{
				form.allowsSave = false;
			}
		}
		else
		{
			form.hasChanges = true;
			form.isConnected = false;
			form.allowsSave = true;
		}
		// A ready document locks the form unless the mode withheld allowsSave: Edit plus ready
		// gives hasChanges true and isConnected false, while EditAndReady plus ready stays
		// editable.
		if (isReady && form.allowsSave)
		{
			form.hasChanges = true;
			form.isConnected = false;
		}
		// forceReadOnly sets hasChanges after everything else, so it wins over any mode.
		if (forceReadOnly)
		{
			form.hasChanges = true;
		}
	}

	public static void openCurrentDocument()
	{
		// When the queue has no request, nothing is opened.
		OpenRequest request = DocumentQueue.GetCurrent();
		if (request == null)
		{
			return;
		}
		openDocument(request);
	}

	public static void openLatestDocument()
	{
		OpenRequest request = DocumentQueue.GetLatest();
		if (request == null)
		{
			return;
		}
		openDocument(request);
	}

	/// <summary>
	/// Without a group, rights come from the session by direction, with receipts using income
	/// rights and everything else expense rights. With a group, the per-group rights are used. A
	/// super user gets EditAndReady in both cases.
	/// </summary>
	private static EditMode2 resolveEditMode(int? groupId, int direction)
	{
		EditMode2 mode = EditMode2.None;
		if (!groupId.HasValue)
		{
			if (PayDirectionConverter.ToPayDirection(direction) == TortaRo.Common.FMAPayDirection.Receipts)
			{
				mode = AppContext.GetSession().GetIncomeRights();
			}
			else
			{
				mode = AppContext.GetSession().GetExpenseRights();
			}
			if (AppContext.GetSession().IsSuperUser())
			{
				mode = EditMode2.EditAndReady;
			}
		}
		else if (AppContext.GetSession().IsSuperUser())
		{
			mode = EditMode2.EditAndReady;
		}
		else
		{
			mode = AppContext.GetSession().GetDirectionRights(groupId.Value);
		}
		return mode;
	}

	/// <summary>
	/// Opens or refreshes the form for a record. A registered form with hasChanges false that
	/// passes canClose is reloaded and activated without a new fetch. Otherwise a new snapshot is
	/// fetched and either applied to that form or used to build and register a new one.
	/// </summary>
	public static void openDocument(OpenRequest request)
	{
		AppointmentRecord record = request.GetRecord();
		EntryForm form = null;
		RecordSnapshot snapshot = null;
		EditMode2 mode;
		if (openDocuments.TryGetValue(record.GetId(), out form))
		{
			if (!form.hasChanges && form.canClose())
			{
				form.Reload(false);
				// The enabled flag only selects whether an already-open notice is shown, worded
				// differently when criteria were supplied.
				if (request.IsEnabled())
				{
					if (request.GetCriteria() != null)
					{
						AppContext.ShowError(UiText.DocumentOpenedWithCriteria());
					}
					else
					{
						AppContext.ShowError(UiText.DocumentOpened());
					}
				}
				form.Activate();
				return;
			}
			snapshot = DelegateBridge.ConvertPrioritizedRecord2ToRecordSnapshot(new PrioritizedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId(), request.IsEnabled(), false));
			// On a failed fetch the open form keeps its previous snapshot and mode and is just
			// brought forward.
			if (snapshot.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(snapshot.GetDescription());
				form.Activate();
				return;
			}
			int? existingGroupId;
			if (request.GetCriteria() != null)
			{
				existingGroupId = request.GetCriteria().Context.GetNumber();
			}
			else
			{
				existingGroupId = null;
			}
			// The mode is re-resolved from the fresh header's direction, and applyMode is given
			// the snapshot's active flag and the header's closed state.
			mode = resolveEditMode(existingGroupId, snapshot.GetHeader().GetDirection());
			applyMode(form, mode, snapshot.GetActive(), snapshot.GetHeader().IsClosed());
			form.context = snapshot.GetHeader();
			form.document = snapshot;
			form.LoadGrid(true, true);
			if (snapshot.GetTitle() != null)
			{
				AppContext.ShowInfo(string.Format(UiText.TitleFormat(), snapshot.GetTitle()));
			}
			form.Activate();
			return;
		}
		snapshot = DelegateBridge.ConvertPrioritizedRecord2ToRecordSnapshot(new PrioritizedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId(), request.IsEnabled(), false));
		// On a failed fetch no form is created or registered.
		if (snapshot.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(snapshot.GetDescription());
			return;
		}
		// The snapshot's code and label become the new table's budget id and description defaults.
		form = new EntryForm(snapshot.GetCode(), snapshot.GetLabel());
		form.currentParent = request.GetCriteria();
		int? groupId;
		if (request.GetCriteria() != null)
		{
			groupId = request.GetCriteria().Context.GetNumber();
		}
		else
		{
			groupId = null;
		}
		EditMode2 newMode = resolveEditMode(groupId, snapshot.GetHeader().GetDirection());
		applyMode(form, newMode, snapshot.GetActive(), snapshot.GetHeader().IsClosed());
		form.context = snapshot.GetHeader();
		form.document = snapshot;
		form.MdiParent = (Form)AppContext.GetMainForm();
		form.LoadGrid(false, true);
		// The form is registered under the record id before Show, so a later request for the same
		// record finds it.
		openDocuments[record.GetId()] = form;
		if (snapshot.GetTitle() != null)
		{
			AppContext.ShowInfo(string.Format(UiText.TitleFormat(), snapshot.GetTitle()));
		}
		form.Show();
	}

	/// <summary>
	/// Opens or refreshes the form for a selection filter, keyed by the filter's id. It returns the
	/// form, or null only when a brand-new form's fetch fails. The edit mode is resolved before the
	/// lookup, from the holder's group and the filter's ordinal.
	/// </summary>
	public static EntryForm openSelection(ContextHolder holder)
	{
		EntryForm form = null;
		int? groupId;
		if (holder.GetGroup() != null)
		{
			groupId = holder.GetGroup().GetNumber();
		}
		else
		{
			groupId = null;
		}
		EditMode2 mode = resolveEditMode(groupId, holder.GetFilter().GetOrdinal());
		RecordSnapshot snapshot = null;
		if (openSelections.TryGetValue(holder.GetFilter().GetId(), out form))
		{
			if (!form.hasChanges && form.canClose())
			{
				if (holder.IsEnabled())
				{
					if (holder.GetGroup() != null)
					{
						AppContext.ShowError(UiText.SelectionOpenedWithGroup());
					}
					else
					{
						AppContext.ShowError(UiText.SelectionOpened());
					}
				}
				form.Activate();
				return form;
			}
			snapshot = DelegateBridge.ConvertFlagRecord2ToRecordSnapshot(new FlagRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), holder.GetFilter().GetId(), holder.IsEnabled()));
			if (snapshot.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(snapshot.GetDescription());
				form.Activate();
				return form;
			}
			// Ready state is passed as false here, so only forceReadOnly can lock an editable
			// selection.
			applyMode(form, mode, snapshot.GetActive(), false);
			form.document = snapshot;
			form.agreement = holder;
			// Replaces the holder's filter with values from the fresh profile, so hasChanges2
			// compares the boxes against what was just loaded.
			form.agreement.SetFilter(new ErrorDetail(snapshot.GetProfile().GetId(), snapshot.GetProfile().GetName(), snapshot.GetProfile().GetAccountId(), snapshot.GetProfile().GetDate(), snapshot.GetProfile().GetDirection(), snapshot.GetProfile().GetState(), snapshot.GetProfile().GetNote(), true));
			// With a group present, currentParent wraps the group and the resolved mode; without
			// one it is cleared.
			if (form.agreement.GetGroup() != null)
			{
				SearchCriteria2 criteria = new SearchCriteria2();
				criteria.Context = holder.GetGroup();
				criteria.Filter = mode;
				form.currentParent = criteria;
			}
			else
			{
				form.currentParent = null;
			}
			form.LoadGrid(true, true);
			if (snapshot.GetTitle() != null)
			{
				AppContext.ShowInfo(string.Format(UiText.TitleFormat(), snapshot.GetTitle()));
			}
			form.Activate();
			return form;
		}
		snapshot = DelegateBridge.ConvertFlagRecord2ToRecordSnapshot(new FlagRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), holder.GetFilter().GetId(), holder.IsEnabled()));
		if (snapshot.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(snapshot.GetDescription());
			return null;
		}
		form = new EntryForm(snapshot.GetCode(), snapshot.GetLabel());
		applyMode(form, mode, snapshot.GetActive(), false);
		form.document = snapshot;
		form.agreement = holder;
		form.agreement.SetFilter(new ErrorDetail(snapshot.GetProfile().GetId(), snapshot.GetProfile().GetName(), snapshot.GetProfile().GetAccountId(), snapshot.GetProfile().GetDate(), snapshot.GetProfile().GetDirection(), snapshot.GetProfile().GetState(), snapshot.GetProfile().GetNote(), true));
		if (form.agreement.GetGroup() != null)
		{
			SearchCriteria2 criteria = new SearchCriteria2();
			criteria.Context = holder.GetGroup();
			criteria.Filter = mode;
			form.currentParent = criteria;
		}
		else
		{
			form.currentParent = null;
		}
		form.MdiParent = (Form)AppContext.GetMainForm();
		form.LoadGrid(false, true);
		openSelections[holder.GetFilter().GetId()] = form;
		if (snapshot.GetTitle() != null)
		{
			AppContext.ShowInfo(string.Format(UiText.TitleFormat(), snapshot.GetTitle()));
		}
		form.Show();
		return form;
	}

	#region General Methods

	/// <summary>
	/// Recalculates a single row and shows any overflow message at once.
	/// </summary>
	private void recalcRow(DataGridViewRow re)
	{
		recalcRowAmount(re, true);
	}

	/// <summary>
	/// Sets the amount cell to quantity times coefficient, for example 2.5 times 4 giving 10. The
	/// casts assume decimal values, which the non-null table columns provide. On overflow the
	/// amount is set to 0 and the cell gets error text. The message is either shown now or recorded
	/// for reportErrorCell.
	/// </summary>
	private void recalcRowAmount(DataGridViewRow re, bool showErrors)
	{
		decimal qty = (decimal)re.Cells[ResourceStore.ResolveString(-415531031)].Value;
		decimal cof = (decimal)re.Cells[ResourceStore.ResolveString(-415531041)].Value;
		DataGridViewCell fc = re.Cells[ResourceStore.ResolveString(-415535447)];
		fc.ErrorText = null;
		decimal fp = 0;
		try
		{
			fp = qty * cof;
		}
		catch (OverflowException)
		{
			fc.ErrorText = UiText.OverflowError();
			if (showErrors)
			{
				AppContext.ShowError(UiText.OverflowError());
			}
			else
			{
				setErrorCell(fc, UiText.OverflowError());
			}
		}
		// Runs after an overflow too, so a failed product is stored as 0 rather than leaving the
		// old value.
		fc.Value = fp;
	}

	/// <summary>
	/// Recalculates every bound row with deferred errors. Rows without a bound item, such as the
	/// new-row placeholder, are skipped. Each recorded overflow replaces the previous one, so only
	/// the last is reported.
	/// </summary>
	private void recalcAllRows()
	{
		foreach (DataGridViewRow re in entryGrid.Rows)
		{
			if (re.DataBoundItem != null)
			{
				recalcRowAmount(re, false);
			}
		}
	}

	/// <summary>
	/// Recalculates only the rows whose DataRow is a key of dic; the string values are not read.
	/// </summary>
	private void recalcRowsFor(Dictionary<DataRow, string> dic, bool acceptChanges)
	{
		foreach (DataGridViewRow re in entryGrid.Rows)
		{
			if (re.DataBoundItem != null)
			{
				DataRowView dv = re.DataBoundItem as DataRowView;
				if (dv != null && dv.Row != null && dic.ContainsKey(dv.Row))
				{
					recalcRowAmount(re, false);
					if (acceptChanges)
					{
						// Accepting changes marks the row unchanged, so the recomputed amount is
						// not left as a pending edit.
						dv.Row.AcceptChanges();
					}
				}
			}
		}
	}

	/// <summary>
	/// Adds a flat root row for each rule, visiting child parts before this part's own items, so
	/// deeper rules are listed first. A part whose child list is null contributes nothing, not even
	/// its own items.
	/// </summary>
	private void buildGroupRows(CategoryNode3 part)
	{
		if (part.GetChildren10() == null)
		{
			return;
		}
		foreach (CategoryNode3 childPart in part.GetChildren10())
		{
			buildGroupRows(childPart);
		}
		foreach (TableDefinition3 rule in part.GetItems())
		{
			TreeGridRow row = detailGrid.GetRootRows().AddValuesRow(new object[] { rule.GetName(), rule.GetType() });
			row.Tag = rule;
			// Rules whose (width, order) pair is in ruleSet get the marked icon, the rest the
			// unmarked one.
			if (ruleSet.Contains(rule.GetWidth(), rule.GetOrder()))
			{
				row.SetImageIndex(0);
			}
			else
			{
				row.SetImageIndex(1);
			}
			row.GetCells()[0].ToolTipText = UiText.FormatCaption() + ResourceStore.ResolveString(-415544822) + rule.GetFormat() + Environment.NewLine + UiText.PrefixCaption() + ResourceStore.ResolveString(-415544822) + rule.GetPrefix();
			TortaRo.Common.FMAPayDirection direction = PayDirectionConverter.ToPayDirection(rule);
			// Receipt rules are tinted green and all others yellow.
			if (direction == TortaRo.Common.FMAPayDirection.Receipts)
			{
				row.DefaultCellStyle.BackColor = BudgetForm.ColorGreen;
			}
			else
			{
				row.DefaultCellStyle.BackColor = BudgetForm.ColorYellow;
			}
			SessionScope item = new SessionScope(rule, row);
			// Each rule is registered hidden, keyed by its id.
			item.SetVisible(false);
			itemsByCode[rule.GetId()] = item;
		}
	}

	/// <summary>
	/// Adds the identifier of each node row whose IsBound is true, recursing into children. Rows
	/// without a ReportNode tag stop the walk. The dictionary is used as a set, so its values stay
	/// null.
	/// </summary>
	private void collectExpandedKeys(TreeGridRow row, Dictionary<int, string> keys)
	{
		ReportNode node = row.Tag as ReportNode;
		if (node == null)
		{
			return;
		}
		if (row.IsBound)
		{
			keys[node.GetIdentifier()] = null;
		}
		foreach (TreeGridRow childRow in row.GetChildRows())
		{
			collectExpandedKeys(childRow, keys);
		}
	}

	/// <summary>
	/// Records which tree rows are expanded plus the current cell's row kind, id and column. When
	/// there is no cell, no tag, or a tag of another type, the id stays -1 and the kinds stay None.
	/// </summary>
	private LoadState captureSelectionState()
	{
		LoadState state = default(LoadState);
		state.ExpandedKeys = new Dictionary<int, string>();
		foreach (TreeGridRow row in detailTree.GetRootRows())
		{
			collectExpandedKeys(row, state.ExpandedKeys);
		}
		DataGridViewCell cell = detailTree.GetCurrentCell();
		state.SelectedId = -1;
		state.Kind = SelectionKind.None;
		state.Column = SelectionColumn.None;
		if (cell == null)
		{
			return state;
		}
		object tag = cell.OwningRow.Tag;
		if (tag == null)
		{
			return state;
		}
		ReportNode node = tag as ReportNode;
		if (node != null)
		{
			state.SelectedId = node.GetId();
			state.Kind = SelectionKind.Node;
		}
		else
		{
			ItemDetails details = tag as ItemDetails;
			if (details != null)
			{
				state.SelectedId = details.GetNumber();
				state.Kind = SelectionKind.Item;
			}
			else
			{
				return state;
			}
		}
		DataGridViewColumn column = cell.OwningColumn;
		if (column == groupColumn)
		{
			state.Column = SelectionColumn.Group;
		}
		else if (column == inflowColumn)
		{
			state.Column = SelectionColumn.Inflow;
		}
		else if (column == dateColumn)
		{
			state.Column = SelectionColumn.Date;
		}
		else if (column == amountColumn)
		{
			state.Column = SelectionColumn.Amount;
		}
		else if (column == balanceColumn)
		{
			state.Column = SelectionColumn.Balance;
		}
		else
		{
			state.Column = SelectionColumn.None;
		}
		return state;
	}

	/// <summary>
	/// Collapses each node row whose id is not in the set and recurses into its children; item rows
	/// and untagged rows end the walk.
	/// </summary>
	private void restoreExpandedRows(TreeGridRow row, Dictionary<int, string> keys)
	{
		object tag = row.Tag;
		if (tag == null)
		{
			return;
		}
		ReportNode node = tag as ReportNode;
		if (node == null)
		{
			return;
		}
		if (!keys.ContainsKey(node.GetId()))
		{
			detailTree.CollapseRow(row);
		}
		foreach (TreeGridRow childRow in row.GetChildRows())
		{
			restoreExpandedRows(childRow, keys);
		}
	}

	/// <summary>
	/// Restores a state from captureSelectionState. It does nothing unless an id, a kind and a
	/// known column were all recorded and the row can still be found.
	/// </summary>
	private void restoreSelection(LoadState state)
	{
		if (state.SelectedId < 0 || state.Kind == SelectionKind.None || state.Column == SelectionColumn.None)
		{
			return;
		}
		TreeGridRow row = null;
		if (state.Kind == SelectionKind.Item)
		{
			categoryRows.TryGetValue(state.SelectedId, out row);
		}
		else
		{
			nodeRows.TryGetValue(state.SelectedId, out row);
		}
		if (row == null)
		{
			return;
		}
		int columnIndex = -1;
		switch (state.Column)
		{
			case SelectionColumn.Inflow:
				columnIndex = inflowColumn.Index;
				break;
			case SelectionColumn.Group:
				columnIndex = groupColumn.Index;
				break;
			case SelectionColumn.Amount:
				columnIndex = amountColumn.Index;
				break;
			case SelectionColumn.Balance:
				columnIndex = balanceColumn.Index;
				break;
			case SelectionColumn.Date:
				columnIndex = dateColumn.Index;
				break;
		}
		if (columnIndex < 0)
		{
			return;
		}
		detailTree.SetCurrentCell(row.GetCells()[columnIndex]);
		// Expanding everything first means the collapse pass that follows leaves exactly the
		// recorded rows open.
		detailTree.ExpandAll();
		foreach (TreeGridRow rootRow in detailTree.GetRootRows())
		{
			restoreExpandedRows(rootRow, state.ExpandedKeys);
		}
		detailTree.SetFocusRow(null);
		detailTree.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
	}

	/// <summary>
	/// Adds visible child nodes, recursively, and then visible items under parentRow as read-only
	/// rows. Node rows use icon 0 and item rows icon 2. A hidden node hides its whole subtree. Each
	/// row and its cached data are registered by identifier.
	/// </summary>
	private void addChildRows(ReportNode node, TreeGridRow parentRow)
	{
		foreach (ReportNode childNode in node.GetChildren11())
		{
			if (!childNode.GetIsHidden())
			{
				TreeGridRow row = parentRow.GetChildRows().AddTextRow(childNode.GetName());
				row.SetImageIndex(0);
				row.Tag = childNode;
				row.SetMarked(false);
				row.ReadOnly = true;
				nodeRows[childNode.GetIdentifier()] = row;
				balancesById[childNode.GetIdentifier()] = new DataWrapper(childNode);
				addChildRows(childNode, row);
			}
		}
		foreach (ItemDetails details in node.GetItems())
		{
			if (!details.GetIsHidden())
			{
				TreeGridRow row = parentRow.GetChildRows().AddTextRow(details.GetLabel());
				row.Tag = details;
				row.SetImageIndex(2);
				row.ReadOnly = true;
				categoryRows[details.GetIdentifier()] = row;
				extraItemsById[details.GetIdentifier()] = new CachedCode(details);
			}
		}
	}

	/// <summary>
	/// Adds an amount to one totals entry. The protected path adds the absolute amount to credits
	/// and, with payments, also to debits, and the signed amount to the previous balance and total;
	/// -50 adds 50, 50 and -50. The other path adds to the total, and to the balance unless isAdd
	/// is set. An overflow sets that path's flag, and later calls on that path then skip the entry.
	/// </summary>
	private void applyBalance(PeriodTotals item, decimal quantity, bool isAdd, bool isProtected, bool withPayments)
	{
		if (isProtected)
		{
			if (!item.GetWasActive())
			{
				try
				{
					item.SetCredits(item.GetCredits() + Math.Abs(quantity));
					if (withPayments)
					{
						item.SetDebits(item.GetDebits() + Math.Abs(quantity));
						item.SetPreviousBalance(item.GetPreviousBalance() + quantity);
						item.SetPreviousTotal(item.GetPreviousTotal() + quantity);
					}
				}
				catch (OverflowException)
				{
					item.SetWasActive(true);
				}
			}
		}
		else
		{
			if (!item.GetIsActive())
			{
				try
				{
					item.SetTotal(item.GetTotal() + quantity);
					if (!isAdd)
					{
						item.SetBalance(item.GetBalance() + quantity);
					}
				}
				catch (OverflowException)
				{
					item.SetIsActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Applies the same amount to the node and then to each ancestor up to the root. A node with no
	/// totals entry is skipped, but the walk still continues to its parent.
	/// </summary>
	private void applyBalanceChain(ReportNode part, decimal quantity, bool isAdd, bool isProtected, bool withPayments)
	{
		if (part == null)
		{
			return;
		}
		DataWrapper totals = null;
		balancesById.TryGetValue(part.GetIdentifier(), out totals);
		if (totals != null)
		{
			applyBalance(totals, quantity, isAdd, isProtected, withPayments);
		}
		if (part.GetParent() != null)
		{
			applyBalanceChain(part.GetParent(), quantity, isAdd, isProtected, withPayments);
		}
	}

	#endregion
}
