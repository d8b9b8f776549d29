using System.Windows.Forms;

public sealed partial class BudgetForm
{
    /// <summary>
    /// Builds the window: the toolbar and title on top, the budget tree grid over the entry grid
    /// with its side toolbar, and the document fields and buttons at the bottom.
    /// </summary>
    private void InitializeComponent()
    {
        this.Components = new System.ComponentModel.Container();
        this.Icons2 = new ImageList(this.Components);
        this.HeaderPanel = new Panel();
        this.TitleLabel = new Label();
        this.MainToolbar = new ToolStrip();
        this.RefreshButton = new ToolStripButton();
        this.PrintButton = new ToolStripButton();
        this.ExportButton = new ToolStripButton();
        this.ToolbarSeparator = new ToolStripSeparator();
        this.ExpandButton = new ToolStripButton();
        this.CollapseButton = new ToolStripButton();
        this.FilterButton = new ToolStripButton();
        this.ExtraSplit = new ToolStripSplitButton();
        this.ExtraItemOne = new ToolStripMenuItem();
        this.ExtraItemTwo = new ToolStripMenuItem();
        this.ExtraItemThree = new ToolStripMenuItem();
        this.ExtraSeparator = new ToolStripSeparator();
        this.ExtraItemFour = new ToolStripMenuItem();
        this.ExtraItemFive = new ToolStripMenuItem();
        this.ExtraItemSix = new ToolStripMenuItem();
        this.ExtraSeparatorTwo = new ToolStripSeparator();
        this.ExtraItemSeven = new ToolStripMenuItem();
        this.ExtraItemEight = new ToolStripMenuItem();
        this.ExtraSeparatorThree = new ToolStripSeparator();
        this.ExtraItemNine = new ToolStripMenuItem();
        this.ReportSplit = new ToolStripSplitButton();
        this.ReportItem = new ToolStripMenuItem();
        this.SplitHost = new SplitContainer();
        this.GridPanel = new Panel();
        this.treeGrid = new RecordGrid();
        this.SidePanel = new Panel();
        this.SideLayout = new TableLayoutPanel();
        this.SideToolbar = new ToolStrip();
        this.ExtraButton = new ToolStripButton();
        this.deleteButton = new ToolStripButton();
        this.DateButton = new ToolStripButton();
        this.ToggleButton = new ToolStripButton();
        this.MonthDropDown = new ToolStripDropDownButton();
        this.NextButton = new ToolStripButton();
        this.AccountButton = new ToolStripButton();
        this.ExtraToolOne = new ToolStripButton();
        this.ExtraToolTwo = new ToolStripButton();
        this.ExtraToolThree = new ToolStripButton();
        this.EntryGrid = new DataGridView();
        this.ColumnTitle = new DataGridViewTextBoxColumn();
        this.ColumnStatus = new DataGridViewTextBoxColumn();
        this.ColumnCode = new DataGridViewTextBoxColumn();
        this.ColumnCount = new DataGridViewTextBoxColumn();
        this.ColumnDate = new DataGridViewTextBoxColumn();
        this.ColumnCategory = new DataGridViewTextBoxColumn();
        this.ColumnFee = new DataGridViewTextBoxColumn();
        this.ColumnNet = new DataGridViewTextBoxColumn();
        this.ColumnGross = new DataGridViewTextBoxColumn();
        this.ColumnLink = new DataGridViewTextBoxColumn();
        this.ColumnCurrency = new DataGridViewTextBoxColumn();
        this.ColumnMemo = new DataGridViewTextBoxColumn();
        this.ColumnDescription = new DataGridViewTextBoxColumn();
        this.ColumnNote = new DataGridViewTextBoxColumn();
        this.ColumnReference = new DataGridViewTextBoxColumn();
        this.ColumnAccount = new DataGridViewTextBoxColumn();
        this.ColumnOwner = new DataGridViewTextBoxColumn();
        this.TreeFooter = new Panel();
        this.statusLabel = new Label();
        this.FooterPanel = new Panel();
        this.FooterLayout = new TableLayoutPanel();
        this.FilterPanel = new Panel();
        this.FromLabel = new Label();
        this.FromBox = new TextBox();
        this.ToLabel = new Label();
        this.ToBox = new TextBox();
        this.AmountLabel = new Label();
        this.AmountBox = new ValuePicker();
        this.StatusLabel = new Label();
        this.saveButton = new Button();
        this.CancelButton = new Button();
        this.CloseButton = new Button();
        this.GoButton = new Button();
        this.ExtraButtonTwo = new Button();
        this.DatePopup = new ContextMenuStrip(this.Components);
        this.AccountPopup = new ContextMenuStrip(this.Components);
        this.QuickMenu = new ContextMenuStrip(this.Components);
        this.SuspendLayout();

        this.Icons2.ColorDepth = ColorDepth.Depth32Bit;
        this.Icons2.ImageSize = new System.Drawing.Size(16, 16);

        // Top: title and main toolbar.
        this.TitleLabel.Dock = DockStyle.Top;
        this.TitleLabel.Height = 20;
        this.RefreshButton.Text = UiText.RefreshItemText();
        this.RefreshButton.Click += new System.EventHandler(this.OnRefreshClick);
        this.PrintButton.Text = UiText.PrintButtonText();
        this.PrintButton.Click += new System.EventHandler(this.PrintGrid);
        this.ExportButton.Text = UiText.ExportButtonText();
        this.ExportButton.Click += new System.EventHandler(this.ExportGrid);
        this.ExpandButton.Text = UiText.ExpandAll();
        this.ExpandButton.Click += new System.EventHandler(this.PreserveCellAndResize);
        this.CollapseButton.Text = UiText.CollapseAll();
        this.CollapseButton.Click += new System.EventHandler(this.ResizeRowsAndColumns);
        this.FilterButton.Text = UiText.SummaryTitle();
        this.FilterButton.Click += new System.EventHandler(this.FilterGrid);
        // Charts: the split button draws the bar chart; its items draw the income (first group)
        // and expenditure (second group) pies of the whole grid, the header and the footer, and
        // the bar and series charts.
        this.ExtraSplit.Text = UiText.ChartWindowTitle();
        this.ExtraSplit.ButtonClick += new System.EventHandler(this.ShowChart);
        this.ExtraItemOne.Text = "Income";
        this.ExtraItemOne.Click += new System.EventHandler(this.PostEntries);
        this.ExtraItemTwo.Text = "Income (budget)";
        this.ExtraItemTwo.Click += (sender, e) => this.PostSelectedEntries(true);
        this.ExtraItemThree.Text = "Income (balance)";
        this.ExtraItemThree.Click += (sender, e) => this.PostDetailEntries(true);
        this.ExtraItemFour.Text = "Expenditure";
        this.ExtraItemFour.Click += new System.EventHandler(this.PostAlternateEntries);
        this.ExtraItemFive.Text = "Expenditure (budget)";
        this.ExtraItemFive.Click += new System.EventHandler(this.PostNegativeClick);
        this.ExtraItemSix.Text = "Expenditure (balance)";
        this.ExtraItemSix.Click += (sender, e) => this.PostDetailEntries(false);
        this.ExtraItemSeven.Text = UiText.ChartWindowTitle();
        this.ExtraItemSeven.Click += new System.EventHandler(this.ShowChart);
        this.ExtraItemEight.Text = UiText.SummaryTitle();
        this.ExtraItemEight.Click += new System.EventHandler(this.ExportSummary);
        this.ExtraSplit.DropDownItems.AddRange(new ToolStripItem[] {
            this.ExtraItemOne, this.ExtraItemTwo, this.ExtraItemThree, this.ExtraSeparator, this.ExtraItemFour,
            this.ExtraItemFive, this.ExtraItemSix, this.ExtraSeparatorTwo, this.ExtraItemSeven, this.ExtraItemEight });
        // Imports: entries of another document of this listing and page, or the booked transactions.
        this.ReportSplit.Text = UiText.ImportTitle;
        this.ReportSplit.ButtonClick += new System.EventHandler(this.RebuildFromServer);
        this.ReportItem.Text = UiText.ImportTitle;
        this.ReportItem.Click += new System.EventHandler(this.ImportTransactions);
        this.ReportSplit.DropDownItems.Add(this.ReportItem);
        this.MainToolbar.Dock = DockStyle.Top;
        this.MainToolbar.Items.AddRange(new ToolStripItem[] {
            this.RefreshButton, this.PrintButton, this.ExportButton, this.ToolbarSeparator, this.ExpandButton,
            this.CollapseButton, this.FilterButton, this.ExtraSplit, this.ReportSplit, this.AccountButton });
        this.HeaderPanel.Dock = DockStyle.Top;
        this.HeaderPanel.Height = 45;
        this.HeaderPanel.Controls.Add(this.MainToolbar);
        this.HeaderPanel.Controls.Add(this.TitleLabel);

        // Budget tree grid.
        this.treeGrid.Dock = DockStyle.Fill;
        this.treeGrid.AllowUserToAddRows = false;
        this.treeGrid.AllowUserToDeleteRows = false;
        this.treeGrid.AllowDrop = true;
        this.treeGrid.SetImageList(this.Icons2);
        this.treeGrid.SelectionChanged += new System.EventHandler(this.OnGridSelectionChanged);
        this.treeGrid.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
        this.treeGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.HandleCellDoubleClick);
        this.treeGrid.DragDrop += new DragEventHandler(this.HandleDragDrop);
        this.GridPanel.Dock = DockStyle.Fill;
        this.GridPanel.Controls.Add(this.treeGrid);

        // Entry grid with its side toolbar.
        this.ExtraButton.Text = "Add entry";
        this.ExtraButton.Click += new System.EventHandler(this.AddEntryFromCell);
        this.deleteButton.Text = "Move to date";
        this.deleteButton.Click += new System.EventHandler(this.ShowCalendarMenu);
        this.DateButton.Text = UiText.AccountTitle();
        this.DateButton.Click += new System.EventHandler(this.ShowOptionsMenu);
        this.ToggleButton.Text = UiText.DateHeader();
        this.ToggleButton.Click += new System.EventHandler(this.ShowTagMenu);
        this.MonthDropDown.Text = UiText.MonthHeader();
        this.NextButton.Text = "Delete";
        this.NextButton.Click += (sender, e) => this.DeleteSelectedRow();
        // Shows the period total; a click opens the monthly entries of the period.
        this.AccountButton.Text = string.Empty;
        this.AccountButton.Visible = false;
        this.AccountButton.Click += (sender, e) => this.TryAutoPrint();
        this.ExtraToolOne.Text = UiText.Copy();
        this.ExtraToolOne.Click += (sender, e) => this.CopySelectedToClipboard();
        this.ExtraToolTwo.Text = "Paste";
        this.ExtraToolTwo.Click += (sender, e) => this.PasteEntries();
        this.ExtraToolThree.Text = "Load receipts";
        this.ExtraToolThree.Click += new System.EventHandler(this.LoadReceiptLines);
        this.SideToolbar.Dock = DockStyle.Fill;
        this.SideToolbar.Items.AddRange(new ToolStripItem[] {
            this.ExtraButton, this.NextButton, this.deleteButton, this.ToggleButton, this.MonthDropDown,
            this.DateButton, this.ExtraToolOne, this.ExtraToolTwo, this.ExtraToolThree });
        SetEntryColumn(this.ColumnTitle, -415535486, 0, true);
        SetEntryColumn(this.ColumnStatus, -415544803, 0, true);
        SetEntryColumn(this.ColumnCode, -415544791, 0, true);
        SetEntryColumn(this.ColumnCount, -415544722, -415544722, true);
        SetEntryColumn(this.ColumnDate, -415544624, 0, true);
        SetEntryColumn(this.ColumnCategory, -415544580, 0, true);
        SetEntryColumn(this.ColumnFee, -415531041, -415531041, true);
        SetEntryColumn(this.ColumnNet, -415531031, -415531031, true);
        SetEntryColumn(this.ColumnGross, -415535447, -415535447, true);
        SetEntryColumn(this.ColumnLink, -415544697, 0, true);
        SetEntryColumn(this.ColumnCurrency, -415544657, 0, true);
        SetEntryColumn(this.ColumnMemo, -415535375, -415535375, true);
        SetEntryColumn(this.ColumnDescription, -415531013, -415531013, true);
        SetEntryColumn(this.ColumnNote, -415593741, -415593741, true);
        SetEntryColumn(this.ColumnReference, -415531220, -415531220, false);
        SetEntryColumn(this.ColumnAccount, -415531201, -415531201, false);
        SetEntryColumn(this.ColumnOwner, -415531057, -415531057, false);
        this.EntryGrid.AutoGenerateColumns = false;
        this.EntryGrid.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnTitle, this.ColumnStatus, this.ColumnCode, this.ColumnCount, this.ColumnDate,
            this.ColumnCategory, this.ColumnFee, this.ColumnNet, this.ColumnGross, this.ColumnLink,
            this.ColumnCurrency, this.ColumnMemo, this.ColumnDescription, this.ColumnNote,
            this.ColumnReference, this.ColumnAccount, this.ColumnOwner });
        this.EntryGrid.Dock = DockStyle.Fill;
        this.EntryGrid.CellParsing += new DataGridViewCellParsingEventHandler(this.ParseMoneyCell);
        this.EntryGrid.CellValidating += new DataGridViewCellValidatingEventHandler(this.ValidateMoneyCell);
        this.EntryGrid.RowsAdded += new DataGridViewRowsAddedEventHandler(this.OnRowsAdded);
        this.EntryGrid.DataSourceChanged += new System.EventHandler(this.OnGridDataSourceChanged);
        this.EntryGrid.SelectionChanged += new System.EventHandler(this.UpdateButtonStates);
        this.EntryGrid.DataError += new DataGridViewDataErrorEventHandler(this.OnGridDataError);
        this.EntryGrid.KeyDown += new KeyEventHandler(this.TrackShortcutKey);
        this.EntryGrid.MouseMove += new MouseEventHandler(this.HandleMouseMove);
        this.EntryGrid.MouseUp += (sender, e) => this.ClearDragPending(sender, e);
        this.EntryGrid.EditingControlShowing += (sender, e) =>
        {
            e.Control.KeyPress -= this.FilterNumericKeys;
            e.Control.KeyPress += this.FilterNumericKeys;
        };
        this.statusLabel.Dock = DockStyle.Fill;
        this.TreeFooter.Dock = DockStyle.Fill;
        this.TreeFooter.Controls.Add(this.statusLabel);
        this.SideLayout.Dock = DockStyle.Fill;
        this.SideLayout.ColumnCount = 1;
        this.SideLayout.RowCount = 3;
        this.SideLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 27F));
        this.SideLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.SideLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
        this.SideLayout.Controls.Add(this.SideToolbar, 0, 0);
        this.SideLayout.Controls.Add(this.EntryGrid, 0, 1);
        this.SideLayout.Controls.Add(this.TreeFooter, 0, 2);
        this.SidePanel.Dock = DockStyle.Fill;
        this.SidePanel.Controls.Add(this.SideLayout);
        this.SplitHost.Dock = DockStyle.Fill;
        this.SplitHost.Orientation = Orientation.Horizontal;
        this.SplitHost.Panel1.Controls.Add(this.GridPanel);
        this.SplitHost.Panel2.Controls.Add(this.SidePanel);

        // Bottom: document fields (name, group, file) and the buttons.
        this.FromLabel.Text = UiText.NameHeader();
        this.FromLabel.AutoSize = true;
        this.FromLabel.Location = new System.Drawing.Point(6, 8);
        this.FromBox.Location = new System.Drawing.Point(90, 5);
        this.FromBox.Width = 200;
        this.ToLabel.Text = UiText.GroupHeader();
        this.ToLabel.AutoSize = true;
        this.ToLabel.Location = new System.Drawing.Point(300, 8);
        this.AmountBox.Location = new System.Drawing.Point(380, 5);
        this.AmountBox.Width = 200;
        this.AmountLabel.Text = "File";
        this.AmountLabel.AutoSize = true;
        this.AmountLabel.Location = new System.Drawing.Point(590, 8);
        this.ToBox.Location = new System.Drawing.Point(670, 5);
        this.ToBox.Width = 200;
        this.FilterPanel.Dock = DockStyle.Fill;
        this.FilterPanel.Controls.AddRange(new Control[] {
            this.FromLabel, this.FromBox, this.ToLabel, this.AmountBox, this.AmountLabel, this.ToBox });
        this.StatusLabel.Dock = DockStyle.Fill;
        this.StatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.FooterLayout.Dock = DockStyle.Top;
        this.FooterLayout.Height = 60;
        this.FooterLayout.ColumnCount = 1;
        this.FooterLayout.RowCount = 2;
        this.FooterLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        this.FooterLayout.RowStyles.Add(new RowStyle(SizeType.Absolute, 30F));
        this.FooterLayout.Controls.Add(this.FilterPanel, 0, 0);
        this.FooterLayout.Controls.Add(this.StatusLabel, 0, 1);
        this.saveButton.Text = UiText.SaveButtonText();
        this.saveButton.Size = new System.Drawing.Size(90, 23);
        this.saveButton.Location = new System.Drawing.Point(700, 66);
        this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.saveButton.Click += new System.EventHandler(this.SaveAndOpen);
        this.CancelButton.Text = UiText.CancelText();
        this.CancelButton.Size = new System.Drawing.Size(90, 23);
        this.CancelButton.Location = new System.Drawing.Point(800, 66);
        this.CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.CancelButton.Click += (sender, e) => this.Close();
        this.CloseButton.Size = new System.Drawing.Size(110, 23);
        this.CloseButton.Location = new System.Drawing.Point(580, 66);
        this.CloseButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.CloseButton.Click += new System.EventHandler(this.StartOrStopBudget);
        this.GoButton.Size = new System.Drawing.Size(110, 23);
        this.GoButton.Location = new System.Drawing.Point(460, 66);
        this.GoButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.GoButton.Click += new System.EventHandler(this.StartOrStopBudget);
        this.ExtraButtonTwo.Text = "Copy to another year";
        this.ExtraButtonTwo.Size = new System.Drawing.Size(160, 23);
        this.ExtraButtonTwo.Location = new System.Drawing.Point(6, 66);
        this.ExtraButtonTwo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        this.ExtraButtonTwo.Click += new System.EventHandler(this.CopyFromPrevious);
        this.FooterPanel.Dock = DockStyle.Bottom;
        this.FooterPanel.Height = 95;
        this.FooterPanel.Controls.AddRange(new Control[] {
            this.FooterLayout, this.saveButton, this.CancelButton, this.CloseButton, this.GoButton, this.ExtraButtonTwo });

        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(900, 650);
        this.Controls.Add(this.SplitHost);
        this.Controls.Add(this.FooterPanel);
        this.Controls.Add(this.HeaderPanel);
        this.FormClosing += new FormClosingEventHandler(this.HandleFormClosing);
        this.FormClosed += new FormClosedEventHandler(this.HandleFormClosed);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Names an entry grid column by its hidden id and binds it to the entry table column with the
    /// given id (0: bound later by RebuildGridView).
    /// </summary>
    private static void SetEntryColumn(DataGridViewTextBoxColumn column, int nameId, int dataId, bool visible)
    {
        column.Name = ResourceStore.ResolveString(nameId);
        if (dataId != 0)
            column.DataPropertyName = ResourceStore.ResolveString(dataId);
        column.Visible = visible;
    }
}
