public sealed partial class ReportEditorForm
{
    private global::System.ComponentModel.IContainer components = null;
    private global::System.Windows.Forms.TabControl tabControl;
    private global::System.Windows.Forms.TabPage generalTab;
    private global::System.Windows.Forms.TabPage periodsTab;
    private global::System.Windows.Forms.TabPage columnsTab;
    private global::System.Windows.Forms.TabPage librariesTab;
    private global::System.Windows.Forms.TabPage frcTab;
    private global::System.Windows.Forms.TabPage budgetTab;
    private global::System.Windows.Forms.TabPage fmaTab;
    private global::System.Windows.Forms.TabPage contractorTab;
    private global::System.Windows.Forms.TabPage projectTab;
    private global::System.Windows.Forms.Label folderLabel;
    private global::System.Windows.Forms.TextBox titleTextBox;
    private global::System.Windows.Forms.Label titleLabel;
    private global::ValuePicker folderPicker;
    private global::System.Windows.Forms.TextBox descriptionTextBox;
    private global::System.Windows.Forms.Label descriptionLabel;
    private global::System.Windows.Forms.TableLayoutPanel mainLayout;
    private global::System.Windows.Forms.Panel buttonPanel;
    private global::System.Windows.Forms.Button cancelButton;
    private global::System.Windows.Forms.Button okButton;
    private global::System.Windows.Forms.TableLayoutPanel periodsLayout;
    private global::System.Windows.Forms.Panel periodsGridPanel;
    private global::System.Windows.Forms.DataGridView periodsGrid;
    private global::System.Windows.Forms.ToolStrip periodsToolStrip;
    private global::System.Windows.Forms.Panel periodsMovePanel;
    private global::System.Windows.Forms.Button periodDownButton;
    private global::System.Windows.Forms.Button periodUpButton;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn unusedPeriodNameColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn unusedPeriodTypeColumn;
    private global::System.Windows.Forms.ToolStripButton periodDeleteButton;
    private global::System.Windows.Forms.ToolStripButton periodFindButton;
    private global::System.Windows.Forms.ToolStripButton periodPreviewButton;
    private global::System.Windows.Forms.ToolStripSplitButton periodPrintButton;
    private global::System.Windows.Forms.ToolStripMenuItem periodPageSetupItem;
    private global::System.Windows.Forms.TableLayoutPanel columnsLayout;
    private global::System.Windows.Forms.Panel columnsGridPanel;
    private global::System.Windows.Forms.Panel columnsMovePanel;
    private global::System.Windows.Forms.Button columnDownButton;
    private global::System.Windows.Forms.Button columnUpButton;
    private global::System.Windows.Forms.DataGridView columnsGrid;
    private global::System.Windows.Forms.ToolStrip columnsToolStrip;
    private global::System.Windows.Forms.ToolStripButton columnDeleteButton;
    private global::System.Windows.Forms.ToolStripButton columnFindButton;
    private global::System.Windows.Forms.ToolStripButton columnPreviewButton;
    private global::System.Windows.Forms.ToolStripSplitButton columnPrintButton;
    private global::System.Windows.Forms.ToolStripMenuItem columnPageSetupItem;
    private global::System.Windows.Forms.TableLayoutPanel librariesLayout;
    private global::System.Windows.Forms.DataGridView availableLibrariesGrid;
    private global::System.Windows.Forms.DataGridView selectedLibrariesGrid;
    private global::System.Windows.Forms.Panel transferPanel;
    private global::System.Windows.Forms.Panel orderPanel;
    private global::System.Windows.Forms.Button addLibraryButton;
    private global::System.Windows.Forms.Button removeLibraryButton;
    private global::System.Windows.Forms.Button libraryDownButton;
    private global::System.Windows.Forms.Button libraryUpButton;
    private global::System.Windows.Forms.TableLayoutPanel librariesTabLayout;
    private global::System.Windows.Forms.Panel librariesHintPanel;
    private global::System.Windows.Forms.Label librariesHintSecondLabel;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn unusedColumnTitleColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn unusedColumnPeriodColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn unusedColumnTypeColumn;
    private global::System.Windows.Forms.DataGridViewCheckBoxColumn unusedColumnLockedColumn;
    private global::System.Windows.Forms.DataGridViewCheckBoxColumn unusedColumnLockedClosedColumn;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn unusedAvailableColumn;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn unusedSelectedColumn;
    private global::System.Windows.Forms.Label librariesHintFirstLabel;
    private global::System.Windows.Forms.TableLayoutPanel frcLayout;
    private global::System.Windows.Forms.Panel frcHeaderPanel;
    private global::System.Windows.Forms.CheckBox frcGroupCheckBox;
    private global::System.Windows.Forms.CheckBox frcCheckBox;
    private global::System.Windows.Forms.Label frcHintLabel;
    private global::ItemSelectorControl frcSelector;
    private global::System.Windows.Forms.TableLayoutPanel budgetLayout;
    private global::System.Windows.Forms.Panel budgetHeaderPanel;
    private global::System.Windows.Forms.Label budgetHintLabel;
    private global::System.Windows.Forms.CheckBox budgetGroupCheckBox;
    private global::System.Windows.Forms.CheckBox budgetCheckBox;
    private global::ItemSelectorControl budgetSelector;
    private global::System.Windows.Forms.TableLayoutPanel fmaLayout;
    private global::System.Windows.Forms.Panel fmaHeaderPanel;
    private global::System.Windows.Forms.Label fmaHintLabel;
    private global::System.Windows.Forms.CheckBox fmaGroupCheckBox;
    private global::System.Windows.Forms.CheckBox fmaCheckBox;
    private global::ItemSelectorControl fmaSelector;
    private global::System.Windows.Forms.TableLayoutPanel contractorLayout;
    private global::System.Windows.Forms.Panel contractorHeaderPanel;
    private global::System.Windows.Forms.Label contractorHintLabel;
    private global::System.Windows.Forms.CheckBox contractorGroupCheckBox;
    private global::System.Windows.Forms.CheckBox contractorCheckBox;
    private global::ItemSelectorControl contractorSelector;
    private global::System.Windows.Forms.TableLayoutPanel projectLayout;
    private global::System.Windows.Forms.Panel projectHeaderPanel;
    private global::System.Windows.Forms.Label projectHintLabel;
    private global::System.Windows.Forms.CheckBox projectGroupCheckBox;
    private global::System.Windows.Forms.CheckBox projectCheckBox;
    private global::ItemSelectorControl projectSelector;
    private global::System.Windows.Forms.ImageList frcImages;
    private global::System.Windows.Forms.ImageList budgetImages;
    private global::System.Windows.Forms.ImageList fmaImages;
    private global::System.Windows.Forms.ImageList contractorImages;
    private global::System.Windows.Forms.ImageList projectImages;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn periodNameColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn periodTypeColumn;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn availableColumn;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn selectedColumn;
    private global::System.Windows.Forms.TabPage accountTab;
    private global::System.Windows.Forms.TableLayoutPanel accountLayout;
    private global::System.Windows.Forms.Panel accountHeaderPanel;
    private global::System.Windows.Forms.Label accountHintLabel;
    private global::System.Windows.Forms.CheckBox accountGroupCheckBox;
    private global::System.Windows.Forms.CheckBox accountCheckBox;
    private global::ItemSelectorControl accountSelector;
    private global::System.Windows.Forms.ImageList accountImages;
    private global::System.Windows.Forms.ComboBox primaryLevelComboBox;
    private global::System.Windows.Forms.ComboBox holdingComboBox;
    private global::System.Windows.Forms.ComboBox secondaryLevelComboBox;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn unusedColumnSegmentationColumn;
    private global::System.Windows.Forms.Button saveTemplateButton;
    private global::System.Windows.Forms.Button loadTemplateButton;
    private global::System.Windows.Forms.DataGridViewTextBoxColumn columnTitleColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn columnPeriodColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn columnTypeColumn;
    private global::System.Windows.Forms.DataGridViewCheckBoxColumn columnLockedColumn;
    private global::System.Windows.Forms.DataGridViewCheckBoxColumn columnLockedClosedColumn;
    private global::System.Windows.Forms.DataGridViewComboBoxColumn columnSegmentationColumn;
    private global::System.Windows.Forms.GroupBox optionsGroupBox;
    private global::System.Windows.Forms.Label secondaryLevelLabel;
    private global::System.Windows.Forms.Label holdingLabel;
    private global::System.Windows.Forms.Label primaryLevelLabel;
    private global::System.Windows.Forms.TabPage companyTab;
    private global::System.Windows.Forms.TableLayoutPanel companyLayout;
    private global::System.Windows.Forms.Panel companyHeaderPanel;
    private global::ItemSelectorControl companySelector;
    private global::System.Windows.Forms.Label companyHintLabel;
    private global::System.Windows.Forms.CheckBox companyCheckBox;
    private global::System.Windows.Forms.ComboBox totalModeComboBox;
    private global::System.Windows.Forms.Label totalModeLabel;
    private global::System.Windows.Forms.CheckBox companyGroupCheckBox;
    private global::System.Windows.Forms.TabPage optionsTab;
    private global::System.Windows.Forms.ImageList companyImages;

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new global::System.ComponentModel.Container();
        global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(ReportEditorForm));

        this.tabControl = new global::System.Windows.Forms.TabControl();
        this.generalTab = new global::System.Windows.Forms.TabPage();
        this.loadTemplateButton = new global::System.Windows.Forms.Button();
        this.saveTemplateButton = new global::System.Windows.Forms.Button();
        this.descriptionTextBox = new global::System.Windows.Forms.TextBox();
        this.descriptionLabel = new global::System.Windows.Forms.Label();
        this.folderPicker = new global::ValuePicker();
        this.folderLabel = new global::System.Windows.Forms.Label();
        this.titleTextBox = new global::System.Windows.Forms.TextBox();
        this.titleLabel = new global::System.Windows.Forms.Label();
        this.periodsTab = new global::System.Windows.Forms.TabPage();
        this.periodsLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.periodsGridPanel = new global::System.Windows.Forms.Panel();
        this.periodsGrid = new global::System.Windows.Forms.DataGridView();
        this.periodNameColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.periodTypeColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.periodsToolStrip = new global::System.Windows.Forms.ToolStrip();
        this.periodDeleteButton = new global::System.Windows.Forms.ToolStripButton();
        this.periodFindButton = new global::System.Windows.Forms.ToolStripButton();
        this.periodPreviewButton = new global::System.Windows.Forms.ToolStripButton();
        this.periodPrintButton = new global::System.Windows.Forms.ToolStripSplitButton();
        this.periodPageSetupItem = new global::System.Windows.Forms.ToolStripMenuItem();
        this.periodsMovePanel = new global::System.Windows.Forms.Panel();
        this.periodDownButton = new global::System.Windows.Forms.Button();
        this.periodUpButton = new global::System.Windows.Forms.Button();
        this.columnsTab = new global::System.Windows.Forms.TabPage();
        this.columnsLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.columnsGridPanel = new global::System.Windows.Forms.Panel();
        this.columnsGrid = new global::System.Windows.Forms.DataGridView();
        this.columnTitleColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.columnPeriodColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.columnTypeColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.columnLockedColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.columnLockedClosedColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.columnSegmentationColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.columnsToolStrip = new global::System.Windows.Forms.ToolStrip();
        this.columnDeleteButton = new global::System.Windows.Forms.ToolStripButton();
        this.columnFindButton = new global::System.Windows.Forms.ToolStripButton();
        this.columnPreviewButton = new global::System.Windows.Forms.ToolStripButton();
        this.columnPrintButton = new global::System.Windows.Forms.ToolStripSplitButton();
        this.columnPageSetupItem = new global::System.Windows.Forms.ToolStripMenuItem();
        this.columnsMovePanel = new global::System.Windows.Forms.Panel();
        this.columnDownButton = new global::System.Windows.Forms.Button();
        this.columnUpButton = new global::System.Windows.Forms.Button();
        this.librariesTab = new global::System.Windows.Forms.TabPage();
        this.librariesTabLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.librariesLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.availableLibrariesGrid = new global::System.Windows.Forms.DataGridView();
        this.availableColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.selectedLibrariesGrid = new global::System.Windows.Forms.DataGridView();
        this.selectedColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.transferPanel = new global::System.Windows.Forms.Panel();
        this.addLibraryButton = new global::System.Windows.Forms.Button();
        this.removeLibraryButton = new global::System.Windows.Forms.Button();
        this.orderPanel = new global::System.Windows.Forms.Panel();
        this.libraryDownButton = new global::System.Windows.Forms.Button();
        this.libraryUpButton = new global::System.Windows.Forms.Button();
        this.librariesHintPanel = new global::System.Windows.Forms.Panel();
        this.librariesHintSecondLabel = new global::System.Windows.Forms.Label();
        this.librariesHintFirstLabel = new global::System.Windows.Forms.Label();
        this.frcTab = new global::System.Windows.Forms.TabPage();
        this.frcLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.frcHeaderPanel = new global::System.Windows.Forms.Panel();
        this.frcHintLabel = new global::System.Windows.Forms.Label();
        this.frcCheckBox = new global::System.Windows.Forms.CheckBox();
        this.frcSelector = new global::ItemSelectorControl();
        this.budgetTab = new global::System.Windows.Forms.TabPage();
        this.budgetLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.budgetHeaderPanel = new global::System.Windows.Forms.Panel();
        this.budgetHintLabel = new global::System.Windows.Forms.Label();
        this.budgetCheckBox = new global::System.Windows.Forms.CheckBox();
        this.budgetSelector = new global::ItemSelectorControl();
        this.fmaTab = new global::System.Windows.Forms.TabPage();
        this.fmaLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.fmaHeaderPanel = new global::System.Windows.Forms.Panel();
        this.fmaHintLabel = new global::System.Windows.Forms.Label();
        this.fmaCheckBox = new global::System.Windows.Forms.CheckBox();
        this.fmaSelector = new global::ItemSelectorControl();
        this.contractorTab = new global::System.Windows.Forms.TabPage();
        this.contractorLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.contractorHeaderPanel = new global::System.Windows.Forms.Panel();
        this.contractorHintLabel = new global::System.Windows.Forms.Label();
        this.contractorCheckBox = new global::System.Windows.Forms.CheckBox();
        this.contractorSelector = new global::ItemSelectorControl();
        this.projectTab = new global::System.Windows.Forms.TabPage();
        this.projectLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.projectHeaderPanel = new global::System.Windows.Forms.Panel();
        this.projectHintLabel = new global::System.Windows.Forms.Label();
        this.projectCheckBox = new global::System.Windows.Forms.CheckBox();
        this.projectSelector = new global::ItemSelectorControl();
        this.accountTab = new global::System.Windows.Forms.TabPage();
        this.accountLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.accountHeaderPanel = new global::System.Windows.Forms.Panel();
        this.accountHintLabel = new global::System.Windows.Forms.Label();
        this.accountCheckBox = new global::System.Windows.Forms.CheckBox();
        this.accountSelector = new global::ItemSelectorControl();
        this.companyTab = new global::System.Windows.Forms.TabPage();
        this.companyLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.companyHeaderPanel = new global::System.Windows.Forms.Panel();
        this.companyHintLabel = new global::System.Windows.Forms.Label();
        this.companyCheckBox = new global::System.Windows.Forms.CheckBox();
        this.companySelector = new global::ItemSelectorControl();
        this.optionsTab = new global::System.Windows.Forms.TabPage();
        this.totalModeComboBox = new global::System.Windows.Forms.ComboBox();
        this.totalModeLabel = new global::System.Windows.Forms.Label();
        this.optionsGroupBox = new global::System.Windows.Forms.GroupBox();
        this.companyGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.frcGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.accountGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.fmaGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.projectGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.budgetGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.contractorGroupCheckBox = new global::System.Windows.Forms.CheckBox();
        this.primaryLevelComboBox = new global::System.Windows.Forms.ComboBox();
        this.secondaryLevelLabel = new global::System.Windows.Forms.Label();
        this.holdingComboBox = new global::System.Windows.Forms.ComboBox();
        this.holdingLabel = new global::System.Windows.Forms.Label();
        this.secondaryLevelComboBox = new global::System.Windows.Forms.ComboBox();
        this.primaryLevelLabel = new global::System.Windows.Forms.Label();
        this.mainLayout = new global::System.Windows.Forms.TableLayoutPanel();
        this.buttonPanel = new global::System.Windows.Forms.Panel();
        this.okButton = new global::System.Windows.Forms.Button();
        this.cancelButton = new global::System.Windows.Forms.Button();
        this.frcImages = new global::System.Windows.Forms.ImageList(this.components);
        this.budgetImages = new global::System.Windows.Forms.ImageList(this.components);
        this.fmaImages = new global::System.Windows.Forms.ImageList(this.components);
        this.contractorImages = new global::System.Windows.Forms.ImageList(this.components);
        this.projectImages = new global::System.Windows.Forms.ImageList(this.components);
        this.accountImages = new global::System.Windows.Forms.ImageList(this.components);
        this.companyImages = new global::System.Windows.Forms.ImageList(this.components);
        this.unusedPeriodNameColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.unusedPeriodTypeColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.unusedColumnTitleColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.unusedColumnPeriodColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.unusedColumnTypeColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.unusedColumnLockedColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.unusedColumnLockedClosedColumn = new global::System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.unusedColumnSegmentationColumn = new global::System.Windows.Forms.DataGridViewComboBoxColumn();
        this.unusedAvailableColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.unusedSelectedColumn = new global::System.Windows.Forms.DataGridViewTextBoxColumn();
        this.tabControl.SuspendLayout();
        this.generalTab.SuspendLayout();
        this.periodsTab.SuspendLayout();
        this.periodsLayout.SuspendLayout();
        this.periodsGridPanel.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.periodsGrid)).BeginInit();
        this.periodsToolStrip.SuspendLayout();
        this.periodsMovePanel.SuspendLayout();
        this.columnsTab.SuspendLayout();
        this.columnsLayout.SuspendLayout();
        this.columnsGridPanel.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.columnsGrid)).BeginInit();
        this.columnsToolStrip.SuspendLayout();
        this.columnsMovePanel.SuspendLayout();
        this.librariesTab.SuspendLayout();
        this.librariesTabLayout.SuspendLayout();
        this.librariesLayout.SuspendLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.availableLibrariesGrid)).BeginInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.selectedLibrariesGrid)).BeginInit();
        this.transferPanel.SuspendLayout();
        this.orderPanel.SuspendLayout();
        this.librariesHintPanel.SuspendLayout();
        this.frcTab.SuspendLayout();
        this.frcLayout.SuspendLayout();
        this.frcHeaderPanel.SuspendLayout();
        this.budgetTab.SuspendLayout();
        this.budgetLayout.SuspendLayout();
        this.budgetHeaderPanel.SuspendLayout();
        this.fmaTab.SuspendLayout();
        this.fmaLayout.SuspendLayout();
        this.fmaHeaderPanel.SuspendLayout();
        this.contractorTab.SuspendLayout();
        this.contractorLayout.SuspendLayout();
        this.contractorHeaderPanel.SuspendLayout();
        this.projectTab.SuspendLayout();
        this.projectLayout.SuspendLayout();
        this.projectHeaderPanel.SuspendLayout();
        this.accountTab.SuspendLayout();
        this.accountLayout.SuspendLayout();
        this.accountHeaderPanel.SuspendLayout();
        this.companyTab.SuspendLayout();
        this.companyLayout.SuspendLayout();
        this.companyHeaderPanel.SuspendLayout();
        this.optionsTab.SuspendLayout();
        this.optionsGroupBox.SuspendLayout();
        this.mainLayout.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // tabControl
        // 
        this.tabControl.Controls.Add(this.generalTab);
        this.tabControl.Controls.Add(this.periodsTab);
        this.tabControl.Controls.Add(this.columnsTab);
        this.tabControl.Controls.Add(this.librariesTab);
        this.tabControl.Controls.Add(this.frcTab);
        this.tabControl.Controls.Add(this.budgetTab);
        this.tabControl.Controls.Add(this.fmaTab);
        this.tabControl.Controls.Add(this.contractorTab);
        this.tabControl.Controls.Add(this.projectTab);
        this.tabControl.Controls.Add(this.accountTab);
        this.tabControl.Controls.Add(this.companyTab);
        this.tabControl.Controls.Add(this.optionsTab);
        this.tabControl.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.tabControl.Location = new global::System.Drawing.Point(3, 3);
        this.tabControl.Name = ResourceStore.ResolveString(-415503934);
        this.tabControl.SelectedIndex = 0;
        this.tabControl.Size = new global::System.Drawing.Size(850, 420);
        this.tabControl.TabIndex = 0;
        this.tabControl.Selected += new global::System.Windows.Forms.TabControlEventHandler((sender, args) =>
        {
            if (args.TabPage == periodsTab)
            {
                UpdatePeriodButtons();
            }

            if (args.TabPage == columnsTab)
            {
                UpdateColumnButtons();
            }

            if (args.TabPage == librariesTab)
            {
                UpdateLibraryButtons();
            }
        });
        // 
        // generalTab
        // 
        this.generalTab.Controls.Add(this.loadTemplateButton);
        this.generalTab.Controls.Add(this.saveTemplateButton);
        this.generalTab.Controls.Add(this.descriptionTextBox);
        this.generalTab.Controls.Add(this.descriptionLabel);
        this.generalTab.Controls.Add(this.folderPicker);
        this.generalTab.Controls.Add(this.folderLabel);
        this.generalTab.Controls.Add(this.titleTextBox);
        this.generalTab.Controls.Add(this.titleLabel);
        this.generalTab.Location = new global::System.Drawing.Point(4, 22);
        this.generalTab.Name = ResourceStore.ResolveString(-415503889);
        this.generalTab.Padding = new global::System.Windows.Forms.Padding(3);
        this.generalTab.Size = new global::System.Drawing.Size(842, 394);
        this.generalTab.TabIndex = 0;
        this.generalTab.Text = UiText.ReportGeneralTab();
        this.generalTab.UseVisualStyleBackColor = true;
        // 
        // loadTemplateButton
        // 
        this.loadTemplateButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
        this.loadTemplateButton.Location = new global::System.Drawing.Point(538, 365);
        this.loadTemplateButton.Name = ResourceStore.ResolveString(-415503877);
        this.loadTemplateButton.Size = new global::System.Drawing.Size(140, 23);
        this.loadTemplateButton.TabIndex = 6;
        this.loadTemplateButton.Text = UiText.LoadTemplateButtonText();
        this.loadTemplateButton.UseVisualStyleBackColor = true;
        this.loadTemplateButton.Click += new global::System.EventHandler((sender, args) =>
        {
            LoadTemplate();
        });
        // 
        // saveTemplateButton
        // 
        this.saveTemplateButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
        this.saveTemplateButton.Location = new global::System.Drawing.Point(684, 365);
        this.saveTemplateButton.Name = ResourceStore.ResolveString(-415503995);
        this.saveTemplateButton.Size = new global::System.Drawing.Size(140, 23);
        this.saveTemplateButton.TabIndex = 5;
        this.saveTemplateButton.Text = UiText.SaveAsButtonText();
        this.saveTemplateButton.UseVisualStyleBackColor = true;
        this.saveTemplateButton.Click += new global::System.EventHandler(OnSaveTemplateClick);
        // 
        // descriptionTextBox
        // 
        this.descriptionTextBox.Location = new global::System.Drawing.Point(107, 79);
        this.descriptionTextBox.MaxLength = 1000;
        this.descriptionTextBox.Multiline = true;
        this.descriptionTextBox.Name = ResourceStore.ResolveString(-415594085);
        this.descriptionTextBox.Size = new global::System.Drawing.Size(703, 280);
        this.descriptionTextBox.TabIndex = 3;
        this.descriptionTextBox.TextChanged += new global::System.EventHandler((sender, args) =>
        {
            UpdateModifiedState();
        });
        // 
        // descriptionLabel
        // 
        this.descriptionLabel.AutoSize = true;
        this.descriptionLabel.Location = new global::System.Drawing.Point(24, 82);
        this.descriptionLabel.Name = ResourceStore.ResolveString(-415536109);
        this.descriptionLabel.Size = new global::System.Drawing.Size(77, 13);
        this.descriptionLabel.TabIndex = 4;
        this.descriptionLabel.Text = UiText.CommentHeader();
        // 
        // folderPicker
        // 
        this.folderPicker.Location = new global::System.Drawing.Point(107, 44);
        this.folderPicker.Name = ResourceStore.ResolveString(-415503981);
        this.folderPicker.SetSuppressClick(false);
        this.folderPicker.SetSelectedId(null);
        this.folderPicker.SetText(string.Empty);
        this.folderPicker.Size = new global::System.Drawing.Size(339, 20);
        this.folderPicker.TabIndex = 2;
        this.folderPicker.AddBrowseRequested(new global::System.EventHandler((sender, args) =>
        {
            bool selected;
            FolderNode folder = ItemSelectorForm.SelectItem(this.folderPicker.GetSelectedId(), null, out selected);
            if (selected)
            {
                if (folder == null)
                {
                    this.folderPicker.SetSelectedId(null);
                    this.folderPicker.SetText(string.Empty);
                }
                else
                {
                    this.folderPicker.SetSelectedId(folder.GetNodeId());
                    this.folderPicker.SetText(folder.GetNodeName());
                }
                this.UpdateModifiedState();
            }
        }));
        // 
        // folderLabel
        // 
        this.folderLabel.AutoSize = true;
        this.folderLabel.Location = new global::System.Drawing.Point(23, 47);
        this.folderLabel.Name = ResourceStore.ResolveString(-415538640);
        this.folderLabel.Size = new global::System.Drawing.Size(78, 13);
        this.folderLabel.TabIndex = 2;
        this.folderLabel.Text = UiText.ReportFolderLabel();
        // 
        // titleTextBox
        // 
        this.titleTextBox.Location = new global::System.Drawing.Point(107, 9);
        this.titleTextBox.MaxLength = 100;
        this.titleTextBox.Name = ResourceStore.ResolveString(-415503945);
        this.titleTextBox.Size = new global::System.Drawing.Size(339, 20);
        this.titleTextBox.TabIndex = 1;
        this.titleTextBox.TextChanged += new global::System.EventHandler(OnTitleTextChanged);
        // 
        // titleLabel
        // 
        this.titleLabel.AutoSize = true;
        this.titleLabel.Location = new global::System.Drawing.Point(8, 12);
        this.titleLabel.Name = ResourceStore.ResolveString(-415538653);
        this.titleLabel.Size = new global::System.Drawing.Size(93, 13);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = UiText.ReportTitleLabel();
        // 
        // periodsTab
        // 
        this.periodsTab.Controls.Add(this.periodsLayout);
        this.periodsTab.Location = new global::System.Drawing.Point(4, 22);
        this.periodsTab.Name = ResourceStore.ResolveString(-415504289);
        this.periodsTab.Padding = new global::System.Windows.Forms.Padding(3);
        this.periodsTab.Size = new global::System.Drawing.Size(842, 394);
        this.periodsTab.TabIndex = 1;
        this.periodsTab.Text = UiText.PeriodsTab();
        this.periodsTab.UseVisualStyleBackColor = true;
        // 
        // periodsLayout
        // 
        this.periodsLayout.ColumnCount = 2;
        this.periodsLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.periodsLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 70F));
        this.periodsLayout.Controls.Add(this.periodsGridPanel, 0, 0);
        this.periodsLayout.Controls.Add(this.periodsMovePanel, 1, 0);
        this.periodsLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.periodsLayout.Location = new global::System.Drawing.Point(3, 3);
        this.periodsLayout.Name = ResourceStore.ResolveString(-415537144);
        this.periodsLayout.RowCount = 1;
        this.periodsLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.periodsLayout.Size = new global::System.Drawing.Size(836, 388);
        this.periodsLayout.TabIndex = 0;
        // 
        // periodsGridPanel
        // 
        this.periodsGridPanel.Controls.Add(this.periodsGrid);
        this.periodsGridPanel.Controls.Add(this.periodsToolStrip);
        this.periodsGridPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.periodsGridPanel.Location = new global::System.Drawing.Point(3, 3);
        this.periodsGridPanel.Name = ResourceStore.ResolveString(-415535740);
        this.periodsGridPanel.Size = new global::System.Drawing.Size(760, 382);
        this.periodsGridPanel.TabIndex = 0;
        // 
        // periodsGrid
        // 
        this.periodsGrid.AllowUserToDeleteRows = false;
        this.periodsGrid.AllowUserToResizeRows = false;
        this.periodsGrid.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.periodsGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
        this.periodNameColumn,
        this.periodTypeColumn});
        this.periodsGrid.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.periodsGrid.Location = new global::System.Drawing.Point(0, 25);
        this.periodsGrid.MultiSelect = false;
        this.periodsGrid.Name = ResourceStore.ResolveString(-415504280);
        this.periodsGrid.Size = new global::System.Drawing.Size(760, 357);
        this.periodsGrid.TabIndex = 1;
        this.periodsGrid.CellClick += new global::System.Windows.Forms.DataGridViewCellEventHandler((sender, args) =>
        {
            if (args.ColumnIndex == periodTypeColumn.Index && args.RowIndex >= 0)
            {
                periodsGrid.BeginEdit(true);
                if (periodsGrid.EditingControl != null)
                {
                    global::System.Windows.Forms.ComboBox comboBox = (global::System.Windows.Forms.ComboBox)periodsGrid.EditingControl;
                    if (!periodComboHooked)
                    {
                        comboBox.SelectedValueChanged += new global::System.EventHandler(OnComboValueChanged);
                        periodComboHooked = true;
                    }
                    comboBox.DroppedDown = true;
                }
            }
        });
        this.periodsGrid.CellValueChanged += new global::System.Windows.Forms.DataGridViewCellEventHandler(OnPeriodsCellValueChanged);
        this.periodsGrid.RowsAdded += new global::System.Windows.Forms.DataGridViewRowsAddedEventHandler(OnPeriodsRowsAdded);
        this.periodsGrid.SelectionChanged += new global::System.EventHandler(OnPeriodsSelectionChanged);
        this.periodsGrid.KeyDown += new global::System.Windows.Forms.KeyEventHandler(OnPeriodsKeyDown);
        // 
        // periodNameColumn
        // 
        this.periodNameColumn.HeaderText = UiText.PeriodNameHeader();
        this.periodNameColumn.MaxInputLength = 100;
        this.periodNameColumn.Name = ResourceStore.ResolveString(-415504270);
        this.periodNameColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.periodNameColumn.Width = 200;
        // 
        // periodTypeColumn
        // 
        this.periodTypeColumn.HeaderText = UiText.PeriodTypeHeader();
        this.periodTypeColumn.Name = ResourceStore.ResolveString(-415504359);
        this.periodTypeColumn.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
        this.periodTypeColumn.Width = 150;
        // 
        // periodsToolStrip
        // 
        this.periodsToolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.periodDeleteButton,
        this.periodFindButton,
        this.periodPreviewButton,
        this.periodPrintButton});
        this.periodsToolStrip.Location = new global::System.Drawing.Point(0, 0);
        this.periodsToolStrip.Name = ResourceStore.ResolveString(-415504352);
        this.periodsToolStrip.Size = new global::System.Drawing.Size(760, 25);
        this.periodsToolStrip.TabIndex = 0;
        this.periodsToolStrip.Text = ResourceStore.ResolveString(-415535337);
        // 
        // periodDeleteButton
        // 
        this.periodDeleteButton.Image = global::Images.DeleteImage();
        this.periodDeleteButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.periodDeleteButton.Name = ResourceStore.ResolveString(-415504177);
        this.periodDeleteButton.Size = new global::System.Drawing.Size(71, 22);
        this.periodDeleteButton.Text = UiText.DeleteButtonText();
        this.periodDeleteButton.Click += new global::System.EventHandler((sender, args) =>
        {
            DeletePeriod();
        });
        // 
        // periodFindButton
        // 
        this.periodFindButton.Image = global::Images.FindImage();
        this.periodFindButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.periodFindButton.Name = ResourceStore.ResolveString(-415504176);
        this.periodFindButton.Size = new global::System.Drawing.Size(62, 22);
        this.periodFindButton.Text = UiText.FindButtonText();
        this.periodFindButton.Click += new global::System.EventHandler((sender, args) =>
        {
            GridFinder.Show(periodsGrid);
        });
        // 
        // periodPreviewButton
        // 
        this.periodPreviewButton.Image = global::Images.CopyGridImage();
        this.periodPreviewButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.periodPreviewButton.Name = ResourceStore.ResolveString(-415504134);
        this.periodPreviewButton.Size = new global::System.Drawing.Size(110, 22);
        this.periodPreviewButton.Text = UiText.CopyButtonText();
        this.periodPreviewButton.Click += new global::System.EventHandler(OnPeriodPreviewClick);
        // 
        // periodPrintButton
        // 
        this.periodPrintButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.periodPageSetupItem});
        this.periodPrintButton.Image = global::Images.PrintButtonImage();
        this.periodPrintButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.periodPrintButton.Name = ResourceStore.ResolveString(-415504229);
        this.periodPrintButton.Size = new global::System.Drawing.Size(78, 22);
        this.periodPrintButton.Text = UiText.PrintMenuText();
        this.periodPrintButton.ButtonClick += new global::System.EventHandler(OnPeriodPrintClick);
        // 
        // periodPageSetupItem
        // 
        this.periodPageSetupItem.Name = ResourceStore.ResolveString(-415504196);
        this.periodPageSetupItem.Size = new global::System.Drawing.Size(233, 22);
        this.periodPageSetupItem.Text = UiText.PrintPreviewItem();
        this.periodPageSetupItem.Click += new global::System.EventHandler((sender, args) =>
        {
            AppContext.PrintGridPreview(periodsGrid, string.Format(UiText.PeriodsPrintTitleFormat(), reportDefinition.GetTitle()));
        });
        // 
        // periodsMovePanel
        // 
        this.periodsMovePanel.Controls.Add(this.periodDownButton);
        this.periodsMovePanel.Controls.Add(this.periodUpButton);
        this.periodsMovePanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.periodsMovePanel.Location = new global::System.Drawing.Point(769, 3);
        this.periodsMovePanel.Name = ResourceStore.ResolveString(-415503536);
        this.periodsMovePanel.Size = new global::System.Drawing.Size(64, 382);
        this.periodsMovePanel.TabIndex = 1;
        this.periodsMovePanel.Resize += new global::System.EventHandler(OnPeriodsMovePanelResize);
        // 
        // periodDownButton
        // 
        this.periodDownButton.Image = global::Images.MoveDownImage();
        this.periodDownButton.Location = new global::System.Drawing.Point(12, 155);
        this.periodDownButton.Name = ResourceStore.ResolveString(-415503496);
        this.periodDownButton.Size = new global::System.Drawing.Size(38, 36);
        this.periodDownButton.TabIndex = 1;
        this.periodDownButton.UseVisualStyleBackColor = true;
        this.periodDownButton.Click += new global::System.EventHandler((sender, args) =>
        {
            if (periodsGrid.CurrentCell == null)
            {
                return;
            }

            if (periodsGrid.CurrentCell.RowIndex == periodsGrid.Rows.Count - 1 || periodsGrid.CurrentCell.RowIndex == periodsGrid.Rows.Count - 2)
            {
                return;
            }

            global::System.Windows.Forms.DataGridViewRow row = periodsGrid.CurrentCell.OwningRow;
            int newIndex = row.Index + 2;
            global::System.Collections.Generic.List<global::System.Windows.Forms.DataGridViewRow> linkedColumns = DetachColumnsFromPeriod(row);
            periodsGrid.Rows.Insert(newIndex, row.Cells[0].Value, row.Cells[1].Value);
            global::System.Windows.Forms.DataGridViewRow newRow = periodsGrid.Rows[newIndex];
            periodsGrid.Rows.Remove(row);
            ReattachColumnsToPeriod(linkedColumns, newRow);
            periodsGrid.CurrentCell = periodsGrid.Rows[newIndex - 1].Cells[0];
            UpdatePeriodButtons();
            MarkModified();
        });
        // 
        // periodUpButton
        // 
        this.periodUpButton.Image = global::Images.MoveUpImage();
        this.periodUpButton.Location = new global::System.Drawing.Point(12, 104);
        this.periodUpButton.Name = ResourceStore.ResolveString(-415503609);
        this.periodUpButton.Size = new global::System.Drawing.Size(38, 36);
        this.periodUpButton.TabIndex = 0;
        this.periodUpButton.UseVisualStyleBackColor = true;
        this.periodUpButton.Click += new global::System.EventHandler((sender, args) =>
        {
            if (periodsGrid.CurrentCell == null)
            {
                return;
            }

            if (periodsGrid.CurrentCell.RowIndex == 0 || periodsGrid.CurrentCell.RowIndex == periodsGrid.Rows.Count - 1)
            {
                return;
            }

            global::System.Windows.Forms.DataGridViewRow row = periodsGrid.CurrentCell.OwningRow;
            int newIndex = row.Index - 1;
            global::System.Collections.Generic.List<global::System.Windows.Forms.DataGridViewRow> linkedColumns = DetachColumnsFromPeriod(row);
            periodsGrid.Rows.Insert(newIndex, row.Cells[0].Value, row.Cells[1].Value);
            global::System.Windows.Forms.DataGridViewRow newRow = periodsGrid.Rows[newIndex];
            periodsGrid.Rows.Remove(row);
            ReattachColumnsToPeriod(linkedColumns, newRow);
            periodsGrid.CurrentCell = periodsGrid.Rows[newIndex].Cells[0];
            UpdatePeriodButtons();
            MarkModified();
        });
        // 
        // columnsTab
        // 
        this.columnsTab.Controls.Add(this.columnsLayout);
        this.columnsTab.Location = new global::System.Drawing.Point(4, 22);
        this.columnsTab.Name = ResourceStore.ResolveString(-415503572);
        this.columnsTab.Size = new global::System.Drawing.Size(842, 394);
        this.columnsTab.TabIndex = 2;
        this.columnsTab.Text = UiText.ColumnsTab();
        this.columnsTab.UseVisualStyleBackColor = true;
        // 
        // columnsLayout
        // 
        this.columnsLayout.ColumnCount = 2;
        this.columnsLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.columnsLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 70F));
        this.columnsLayout.Controls.Add(this.columnsGridPanel, 0, 0);
        this.columnsLayout.Controls.Add(this.columnsMovePanel, 1, 0);
        this.columnsLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.columnsLayout.Location = new global::System.Drawing.Point(0, 0);
        this.columnsLayout.Name = ResourceStore.ResolveString(-415534544);
        this.columnsLayout.RowCount = 1;
        this.columnsLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.columnsLayout.Size = new global::System.Drawing.Size(842, 394);
        this.columnsLayout.TabIndex = 0;
        // 
        // columnsGridPanel
        // 
        this.columnsGridPanel.Controls.Add(this.columnsGrid);
        this.columnsGridPanel.Controls.Add(this.columnsToolStrip);
        this.columnsGridPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.columnsGridPanel.Location = new global::System.Drawing.Point(3, 3);
        this.columnsGridPanel.Name = ResourceStore.ResolveString(-415536040);
        this.columnsGridPanel.Size = new global::System.Drawing.Size(766, 388);
        this.columnsGridPanel.TabIndex = 0;
        // 
        // columnsGrid
        // 
        this.columnsGrid.AllowUserToDeleteRows = false;
        this.columnsGrid.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.columnsGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
        this.columnTitleColumn,
        this.columnPeriodColumn,
        this.columnTypeColumn,
        this.columnLockedColumn,
        this.columnLockedClosedColumn,
        this.columnSegmentationColumn});
        this.columnsGrid.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.columnsGrid.Location = new global::System.Drawing.Point(0, 25);
        this.columnsGrid.MultiSelect = false;
        this.columnsGrid.Name = ResourceStore.ResolveString(-415503555);
        this.columnsGrid.Size = new global::System.Drawing.Size(766, 363);
        this.columnsGrid.TabIndex = 1;
        this.columnsGrid.CellClick += new global::System.Windows.Forms.DataGridViewCellEventHandler(OnColumnsCellClick);
        this.columnsGrid.CellValueChanged += new global::System.Windows.Forms.DataGridViewCellEventHandler(OnColumnsCellValueChanged);
        this.columnsGrid.RowsAdded += new global::System.Windows.Forms.DataGridViewRowsAddedEventHandler(OnColumnsRowsAdded);
        this.columnsGrid.SelectionChanged += new global::System.EventHandler((sender, args) =>
        {
            UpdateColumnButtons();
        });
        this.columnsGrid.KeyDown += new global::System.Windows.Forms.KeyEventHandler((sender, args) =>
        {
            if (args.KeyCode == global::System.Windows.Forms.Keys.Delete)
            {
                DeleteColumn();
            }

            if (args.Control && args.KeyCode == global::System.Windows.Forms.Keys.F)
            {
                GridFinder.Show(columnsGrid);
            }

            if (args.Control && args.KeyCode == global::System.Windows.Forms.Keys.P)
            {
                AppContext.PrintGrid(columnsGrid, string.Format(UiText.ColumnsPrintTitleFormat(), reportDefinition.GetTitle()));
            }

            if (args.Control && args.KeyCode == global::System.Windows.Forms.Keys.X)
            {
                ClipboardHelper.CopyGrid(columnsGrid, string.Format(UiText.ColumnsPrintTitleFormat(), reportDefinition.GetTitle()));
            }
        });
        // 
        // columnTitleColumn
        // 
        this.columnTitleColumn.HeaderText = UiText.ColumnTitleHeader();
        this.columnTitleColumn.Name = ResourceStore.ResolveString(-415503413);
        this.columnTitleColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.columnTitleColumn.Width = 80;
        // 
        // columnPeriodColumn
        // 
        this.columnPeriodColumn.HeaderText = UiText.ColumnPeriodHeader();
        this.columnPeriodColumn.Name = ResourceStore.ResolveString(-415503406);
        this.columnPeriodColumn.Width = 80;
        // 
        // columnTypeColumn
        // 
        this.columnTypeColumn.HeaderText = UiText.ColumnTypeHeader();
        this.columnTypeColumn.Name = ResourceStore.ResolveString(-415503365);
        // 
        // columnLockedColumn
        // 
        this.columnLockedColumn.HeaderText = UiText.ColumnLockedHeader();
        this.columnLockedColumn.Name = ResourceStore.ResolveString(-415503486);
        this.columnLockedColumn.Width = 80;
        // 
        // columnLockedClosedColumn
        // 
        this.columnLockedClosedColumn.HeaderText = UiText.ColumnLockedClosedHeader();
        this.columnLockedClosedColumn.Name = ResourceStore.ResolveString(-415622024);
        this.columnLockedClosedColumn.Width = 80;
        // 
        // columnSegmentationColumn
        // 
        this.columnSegmentationColumn.HeaderText = UiText.SegmentationHeader();
        this.columnSegmentationColumn.Name = ResourceStore.ResolveString(-415504084);
        this.columnSegmentationColumn.Width = 295;
        // 
        // columnsToolStrip
        // 
        this.columnsToolStrip.Items.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.columnDeleteButton,
        this.columnFindButton,
        this.columnPreviewButton,
        this.columnPrintButton});
        this.columnsToolStrip.Location = new global::System.Drawing.Point(0, 0);
        this.columnsToolStrip.Name = ResourceStore.ResolveString(-415503449);
        this.columnsToolStrip.Size = new global::System.Drawing.Size(766, 25);
        this.columnsToolStrip.TabIndex = 0;
        this.columnsToolStrip.Text = ResourceStore.ResolveString(-415535337);
        // 
        // columnDeleteButton
        // 
        this.columnDeleteButton.Image = global::Images.DeleteImage();
        this.columnDeleteButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.columnDeleteButton.Name = ResourceStore.ResolveString(-415503794);
        this.columnDeleteButton.Size = new global::System.Drawing.Size(71, 22);
        this.columnDeleteButton.Text = UiText.DeleteButtonText();
        this.columnDeleteButton.Click += new global::System.EventHandler((sender, args) =>
        {
            DeleteColumn();
        });
        // 
        // columnFindButton
        // 
        this.columnFindButton.Image = global::Images.FindImage();
        this.columnFindButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.columnFindButton.Name = ResourceStore.ResolveString(-415503785);
        this.columnFindButton.Size = new global::System.Drawing.Size(62, 22);
        this.columnFindButton.Text = UiText.FindButtonText();
        this.columnFindButton.Click += new global::System.EventHandler((sender, args) =>
        {
            GridFinder.Show(columnsGrid);
        });
        // 
        // columnPreviewButton
        // 
        this.columnPreviewButton.Image = global::Images.CopyGridImage();
        this.columnPreviewButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.columnPreviewButton.Name = ResourceStore.ResolveString(-415503751);
        this.columnPreviewButton.Size = new global::System.Drawing.Size(110, 22);
        this.columnPreviewButton.Text = UiText.CopyButtonText();
        this.columnPreviewButton.Click += new global::System.EventHandler((sender, args) =>
        {
            ClipboardHelper.CopyGrid(columnsGrid, string.Format(UiText.ColumnsPrintTitleFormat(), reportDefinition.GetTitle()));
        });
        // 
        // columnPrintButton
        // 
        this.columnPrintButton.DropDownItems.AddRange(new global::System.Windows.Forms.ToolStripItem[] {
        this.columnPageSetupItem});
        this.columnPrintButton.Image = global::Images.PrintButtonImage();
        this.columnPrintButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.columnPrintButton.Name = ResourceStore.ResolveString(-415503844);
        this.columnPrintButton.Size = new global::System.Drawing.Size(78, 22);
        this.columnPrintButton.Text = UiText.PrintMenuText();
        this.columnPrintButton.ButtonClick += new global::System.EventHandler((sender, args) =>
        {
            AppContext.PrintGrid(columnsGrid, string.Format(UiText.ColumnsPrintTitleFormat(), reportDefinition.GetTitle()));
        });
        // 
        // columnPageSetupItem
        // 
        this.columnPageSetupItem.Name = ResourceStore.ResolveString(-415503835);
        this.columnPageSetupItem.Size = new global::System.Drawing.Size(233, 22);
        this.columnPageSetupItem.Text = UiText.PrintPreviewItem();
        this.columnPageSetupItem.Click += new global::System.EventHandler(OnColumnPageSetupClick);
        // 
        // columnsMovePanel
        // 
        this.columnsMovePanel.Controls.Add(this.columnDownButton);
        this.columnsMovePanel.Controls.Add(this.columnUpButton);
        this.columnsMovePanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.columnsMovePanel.Location = new global::System.Drawing.Point(775, 3);
        this.columnsMovePanel.Name = ResourceStore.ResolveString(-415503655);
        this.columnsMovePanel.Size = new global::System.Drawing.Size(64, 388);
        this.columnsMovePanel.TabIndex = 1;
        this.columnsMovePanel.Resize += new global::System.EventHandler(OnColumnsMovePanelResize);
        // 
        // columnDownButton
        // 
        this.columnDownButton.Image = global::Images.MoveDownImage();
        this.columnDownButton.Location = new global::System.Drawing.Point(13, 165);
        this.columnDownButton.Name = ResourceStore.ResolveString(-415503646);
        this.columnDownButton.Size = new global::System.Drawing.Size(38, 36);
        this.columnDownButton.TabIndex = 2;
        this.columnDownButton.UseVisualStyleBackColor = true;
        this.columnDownButton.Click += new global::System.EventHandler((sender, args) =>
        {
            if (columnsGrid.CurrentCell == null)
            {
                return;
            }

            if (columnsGrid.CurrentCell.RowIndex == columnsGrid.Rows.Count - 1 || columnsGrid.CurrentCell.RowIndex == columnsGrid.Rows.Count - 2)
            {
                return;
            }

            global::System.Windows.Forms.DataGridViewRow row = columnsGrid.CurrentCell.OwningRow;
            int newIndex = row.Index + 2;
            columnsGrid.Rows.Insert(newIndex, row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, row.Cells[3].Value, row.Cells[4].Value, row.Cells[5].Value);
            columnsGrid.Rows.Remove(row);
            columnsGrid.CurrentCell = columnsGrid.Rows[newIndex - 1].Cells[0];
            UpdateColumnButtons();
            MarkModified();
        });
        // 
        // columnUpButton
        // 
        this.columnUpButton.Image = global::Images.MoveUpImage();
        this.columnUpButton.Location = new global::System.Drawing.Point(13, 113);
        this.columnUpButton.Name = ResourceStore.ResolveString(-415503737);
        this.columnUpButton.Size = new global::System.Drawing.Size(38, 36);
        this.columnUpButton.TabIndex = 1;
        this.columnUpButton.UseVisualStyleBackColor = true;
        this.columnUpButton.Click += new global::System.EventHandler(OnColumnUpClick);
        // 
        // librariesTab
        // 
        this.librariesTab.Controls.Add(this.librariesTabLayout);
        this.librariesTab.Location = new global::System.Drawing.Point(4, 22);
        this.librariesTab.Name = ResourceStore.ResolveString(-415503702);
        this.librariesTab.Size = new global::System.Drawing.Size(842, 394);
        this.librariesTab.TabIndex = 3;
        this.librariesTab.Text = UiText.LibrariesTab();
        this.librariesTab.UseVisualStyleBackColor = true;
        // 
        // librariesTabLayout
        // 
        this.librariesTabLayout.ColumnCount = 1;
        this.librariesTabLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.librariesTabLayout.Controls.Add(this.librariesLayout, 0, 1);
        this.librariesTabLayout.Controls.Add(this.librariesHintPanel, 0, 0);
        this.librariesTabLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.librariesTabLayout.Location = new global::System.Drawing.Point(0, 0);
        this.librariesTabLayout.Name = ResourceStore.ResolveString(-415531747);
        this.librariesTabLayout.RowCount = 2;
        this.librariesTabLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 40F));
        this.librariesTabLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.librariesTabLayout.Size = new global::System.Drawing.Size(842, 394);
        this.librariesTabLayout.TabIndex = 1;
        // 
        // librariesLayout
        // 
        this.librariesLayout.ColumnCount = 4;
        this.librariesLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
        this.librariesLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 70F));
        this.librariesLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 50F));
        this.librariesLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Absolute, 70F));
        this.librariesLayout.Controls.Add(this.availableLibrariesGrid, 0, 0);
        this.librariesLayout.Controls.Add(this.selectedLibrariesGrid, 2, 0);
        this.librariesLayout.Controls.Add(this.transferPanel, 1, 0);
        this.librariesLayout.Controls.Add(this.orderPanel, 3, 0);
        this.librariesLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.librariesLayout.Location = new global::System.Drawing.Point(3, 43);
        this.librariesLayout.Name = ResourceStore.ResolveString(-415534442);
        this.librariesLayout.RowCount = 1;
        this.librariesLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.librariesLayout.Size = new global::System.Drawing.Size(836, 348);
        this.librariesLayout.TabIndex = 0;
        // 
        // availableLibrariesGrid
        // 
        this.availableLibrariesGrid.AllowUserToAddRows = false;
        this.availableLibrariesGrid.AllowUserToDeleteRows = false;
        this.availableLibrariesGrid.AllowUserToResizeRows = false;
        this.availableLibrariesGrid.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.availableLibrariesGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
        this.availableColumn});
        this.availableLibrariesGrid.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.availableLibrariesGrid.Location = new global::System.Drawing.Point(3, 3);
        this.availableLibrariesGrid.MultiSelect = false;
        this.availableLibrariesGrid.Name = ResourceStore.ResolveString(-415503692);
        this.availableLibrariesGrid.ReadOnly = true;
        this.availableLibrariesGrid.RowHeadersVisible = false;
        this.availableLibrariesGrid.Size = new global::System.Drawing.Size(342, 342);
        this.availableLibrariesGrid.TabIndex = 0;
        this.availableLibrariesGrid.SelectionChanged += new global::System.EventHandler((sender, args) =>
        {
            UpdateLibraryButtons();
        });
        // 
        // availableColumn
        // 
        this.availableColumn.HeaderText = UiText.AvailableLibrariesHeader();
        this.availableColumn.Name = ResourceStore.ResolveString(-415500990);
        this.availableColumn.ReadOnly = true;
        this.availableColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.availableColumn.Width = 200;
        // 
        // selectedLibrariesGrid
        // 
        this.selectedLibrariesGrid.AllowUserToAddRows = false;
        this.selectedLibrariesGrid.AllowUserToDeleteRows = false;
        this.selectedLibrariesGrid.AllowUserToResizeRows = false;
        this.selectedLibrariesGrid.ColumnHeadersHeightSizeMode = global::System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.selectedLibrariesGrid.Columns.AddRange(new global::System.Windows.Forms.DataGridViewColumn[] {
        this.selectedColumn});
        this.selectedLibrariesGrid.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.selectedLibrariesGrid.Location = new global::System.Drawing.Point(421, 3);
        this.selectedLibrariesGrid.Name = ResourceStore.ResolveString(-415500950);
        this.selectedLibrariesGrid.ReadOnly = true;
        this.selectedLibrariesGrid.RowHeadersVisible = false;
        this.selectedLibrariesGrid.Size = new global::System.Drawing.Size(342, 342);
        this.selectedLibrariesGrid.TabIndex = 1;
        this.selectedLibrariesGrid.SelectionChanged += new global::System.EventHandler((sender, args) =>
        {
            UpdateLibraryButtons();
        });
        // 
        // selectedColumn
        // 
        this.selectedColumn.HeaderText = UiText.SelectedLibrariesHeader();
        this.selectedColumn.Name = ResourceStore.ResolveString(-415500940);
        this.selectedColumn.ReadOnly = true;
        this.selectedColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.selectedColumn.Width = 200;
        // 
        // transferPanel
        // 
        this.transferPanel.Controls.Add(this.addLibraryButton);
        this.transferPanel.Controls.Add(this.removeLibraryButton);
        this.transferPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.transferPanel.Location = new global::System.Drawing.Point(351, 3);
        this.transferPanel.Name = ResourceStore.ResolveString(-415501030);
        this.transferPanel.Size = new global::System.Drawing.Size(64, 342);
        this.transferPanel.TabIndex = 2;
        this.transferPanel.Resize += new global::System.EventHandler((sender, args) =>
        {
            CenterTransferButtons();
        });
        // 
        // addLibraryButton
        // 
        this.addLibraryButton.Image = global::Images.ForwardImage();
        this.addLibraryButton.Location = new global::System.Drawing.Point(13, 82);
        this.addLibraryButton.Name = ResourceStore.ResolveString(-415501024);
        this.addLibraryButton.Size = new global::System.Drawing.Size(38, 36);
        this.addLibraryButton.TabIndex = 4;
        this.addLibraryButton.UseVisualStyleBackColor = true;
        this.addLibraryButton.Click += new global::System.EventHandler((sender, args) =>
        {
            if (availableLibrariesGrid.CurrentCell == null)
            {
                return;
            }

            global::System.Windows.Forms.DataGridViewRow row = availableLibrariesGrid.CurrentCell.OwningRow;
            object kind = row.Tag;
            int newIndex = selectedLibrariesGrid.Rows.Add(row.Cells[0].Value);
            selectedLibrariesGrid.Rows[newIndex].Tag = kind;
            availableLibrariesGrid.Rows.Remove(row);
            UpdateLibraryButtons();
            MarkModified();
        });
        // 
        // removeLibraryButton
        // 
        this.removeLibraryButton.Image = global::Images.BackImage();
        this.removeLibraryButton.Location = new global::System.Drawing.Point(13, 134);
        this.removeLibraryButton.Name = ResourceStore.ResolveString(-415500850);
        this.removeLibraryButton.Size = new global::System.Drawing.Size(38, 36);
        this.removeLibraryButton.TabIndex = 3;
        this.removeLibraryButton.UseVisualStyleBackColor = true;
        this.removeLibraryButton.Click += new global::System.EventHandler(OnRemoveLibraryClick);
        // 
        // orderPanel
        // 
        this.orderPanel.Controls.Add(this.libraryDownButton);
        this.orderPanel.Controls.Add(this.libraryUpButton);
        this.orderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.orderPanel.Location = new global::System.Drawing.Point(769, 3);
        this.orderPanel.Name = ResourceStore.ResolveString(-415500837);
        this.orderPanel.Size = new global::System.Drawing.Size(64, 342);
        this.orderPanel.TabIndex = 3;
        this.orderPanel.Resize += new global::System.EventHandler((sender, args) =>
        {
            CenterOrderButtons();
        });
        // 
        // libraryDownButton
        // 
        this.libraryDownButton.Image = global::Images.MoveDownImage();
        this.libraryDownButton.Location = new global::System.Drawing.Point(13, 134);
        this.libraryDownButton.Name = ResourceStore.ResolveString(-415500829);
        this.libraryDownButton.Size = new global::System.Drawing.Size(38, 36);
        this.libraryDownButton.TabIndex = 4;
        this.libraryDownButton.UseVisualStyleBackColor = true;
        this.libraryDownButton.Click += new global::System.EventHandler(OnLibraryDownClick);
        // 
        // libraryUpButton
        // 
        this.libraryUpButton.Image = global::Images.MoveUpImage();
        this.libraryUpButton.Location = new global::System.Drawing.Point(13, 82);
        this.libraryUpButton.Name = ResourceStore.ResolveString(-415500919);
        this.libraryUpButton.Size = new global::System.Drawing.Size(38, 36);
        this.libraryUpButton.TabIndex = 3;
        this.libraryUpButton.UseVisualStyleBackColor = true;
        this.libraryUpButton.Click += new global::System.EventHandler(OnLibraryUpClick);
        // 
        // librariesHintPanel
        // 
        this.librariesHintPanel.Controls.Add(this.librariesHintSecondLabel);
        this.librariesHintPanel.Controls.Add(this.librariesHintFirstLabel);
        this.librariesHintPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.librariesHintPanel.Location = new global::System.Drawing.Point(3, 3);
        this.librariesHintPanel.Name = ResourceStore.ResolveString(-415535706);
        this.librariesHintPanel.Size = new global::System.Drawing.Size(836, 34);
        this.librariesHintPanel.TabIndex = 1;
        // 
        // librariesHintSecondLabel
        // 
        this.librariesHintSecondLabel.AutoSize = true;
        this.librariesHintSecondLabel.Location = new global::System.Drawing.Point(0, 21);
        this.librariesHintSecondLabel.Name = ResourceStore.ResolveString(-415537119);
        this.librariesHintSecondLabel.Size = new global::System.Drawing.Size(526, 13);
        this.librariesHintSecondLabel.TabIndex = 1;
        this.librariesHintSecondLabel.Text = UiText.LibrariesHintSecond();
        // 
        // librariesHintFirstLabel
        // 
        this.librariesHintFirstLabel.AutoSize = true;
        this.librariesHintFirstLabel.Location = new global::System.Drawing.Point(0, 0);
        this.librariesHintFirstLabel.Name = ResourceStore.ResolveString(-415537029);
        this.librariesHintFirstLabel.Size = new global::System.Drawing.Size(465, 13);
        this.librariesHintFirstLabel.TabIndex = 0;
        this.librariesHintFirstLabel.Text = UiText.LibrariesHintFirst();
        // 
        // frcTab
        // 
        this.frcTab.Controls.Add(this.frcLayout);
        this.frcTab.Location = new global::System.Drawing.Point(4, 22);
        this.frcTab.Name = ResourceStore.ResolveString(-415500907);
        this.frcTab.Size = new global::System.Drawing.Size(842, 394);
        this.frcTab.TabIndex = 4;
        this.frcTab.Text = UiText.FrcCaption();
        this.frcTab.UseVisualStyleBackColor = true;
        // 
        // frcLayout
        // 
        this.frcLayout.ColumnCount = 1;
        this.frcLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.frcLayout.Controls.Add(this.frcHeaderPanel, 0, 0);
        this.frcLayout.Controls.Add(this.frcSelector, 0, 1);
        this.frcLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.frcLayout.Location = new global::System.Drawing.Point(0, 0);
        this.frcLayout.Name = ResourceStore.ResolveString(-415500886);
        this.frcLayout.RowCount = 2;
        this.frcLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.frcLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.frcLayout.Size = new global::System.Drawing.Size(842, 394);
        this.frcLayout.TabIndex = 2;
        // 
        // frcHeaderPanel
        // 
        this.frcHeaderPanel.Controls.Add(this.frcHintLabel);
        this.frcHeaderPanel.Controls.Add(this.frcCheckBox);
        this.frcHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.frcHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.frcHeaderPanel.Name = ResourceStore.ResolveString(-415536005);
        this.frcHeaderPanel.Size = new global::System.Drawing.Size(836, 44);
        this.frcHeaderPanel.TabIndex = 0;
        // 
        // frcHintLabel
        // 
        this.frcHintLabel.AutoSize = true;
        this.frcHintLabel.Location = new global::System.Drawing.Point(3, 23);
        this.frcHintLabel.Name = ResourceStore.ResolveString(-415536918);
        this.frcHintLabel.Size = new global::System.Drawing.Size(647, 13);
        this.frcHintLabel.TabIndex = 2;
        this.frcHintLabel.Text = UiText.FrcSelectionHint();
        // 
        // frcCheckBox
        // 
        this.frcCheckBox.AutoSize = true;
        this.frcCheckBox.Location = new global::System.Drawing.Point(3, 3);
        this.frcCheckBox.Name = ResourceStore.ResolveString(-415500878);
        this.frcCheckBox.Size = new global::System.Drawing.Size(130, 17);
        this.frcCheckBox.TabIndex = 0;
        this.frcCheckBox.Text = UiText.FrcSelectionOption();
        this.frcCheckBox.UseVisualStyleBackColor = true;
        this.frcCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // frcSelector
        // 
        this.frcSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.frcSelector.Location = new global::System.Drawing.Point(3, 53);
        this.frcSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.frcSelector.Name = ResourceStore.ResolveString(-415501227);
        this.frcSelector.Size = new global::System.Drawing.Size(836, 338);
        this.frcSelector.TabIndex = 1;
        // 
        // budgetTab
        // 
        this.budgetTab.Controls.Add(this.budgetLayout);
        this.budgetTab.Location = new global::System.Drawing.Point(4, 22);
        this.budgetTab.Name = ResourceStore.ResolveString(-415501188);
        this.budgetTab.Size = new global::System.Drawing.Size(842, 394);
        this.budgetTab.TabIndex = 5;
        this.budgetTab.Text = UiText.BudgetTab();
        this.budgetTab.UseVisualStyleBackColor = true;
        // 
        // budgetLayout
        // 
        this.budgetLayout.ColumnCount = 1;
        this.budgetLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.budgetLayout.Controls.Add(this.budgetHeaderPanel, 0, 0);
        this.budgetLayout.Controls.Add(this.budgetSelector, 0, 1);
        this.budgetLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.budgetLayout.Location = new global::System.Drawing.Point(0, 0);
        this.budgetLayout.Name = ResourceStore.ResolveString(-415501300);
        this.budgetLayout.RowCount = 2;
        this.budgetLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.budgetLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.budgetLayout.Size = new global::System.Drawing.Size(842, 394);
        this.budgetLayout.TabIndex = 3;
        // 
        // budgetHeaderPanel
        // 
        this.budgetHeaderPanel.Controls.Add(this.budgetHintLabel);
        this.budgetHeaderPanel.Controls.Add(this.budgetCheckBox);
        this.budgetHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.budgetHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.budgetHeaderPanel.Name = ResourceStore.ResolveString(-415536507);
        this.budgetHeaderPanel.Size = new global::System.Drawing.Size(836, 44);
        this.budgetHeaderPanel.TabIndex = 0;
        // 
        // budgetHintLabel
        // 
        this.budgetHintLabel.AutoSize = true;
        this.budgetHintLabel.Location = new global::System.Drawing.Point(4, 23);
        this.budgetHintLabel.Name = ResourceStore.ResolveString(-415536956);
        this.budgetHintLabel.Size = new global::System.Drawing.Size(691, 13);
        this.budgetHintLabel.TabIndex = 2;
        this.budgetHintLabel.Text = UiText.BudgetSelectionHint();
        // 
        // budgetCheckBox
        // 
        this.budgetCheckBox.AutoSize = true;
        this.budgetCheckBox.Location = new global::System.Drawing.Point(7, 3);
        this.budgetCheckBox.Name = ResourceStore.ResolveString(-415624138);
        this.budgetCheckBox.Size = new global::System.Drawing.Size(150, 17);
        this.budgetCheckBox.TabIndex = 0;
        this.budgetCheckBox.Text = UiText.BudgetSelectionOption();
        this.budgetCheckBox.UseVisualStyleBackColor = true;
        this.budgetCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // budgetSelector
        // 
        this.budgetSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.budgetSelector.Location = new global::System.Drawing.Point(3, 53);
        this.budgetSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.budgetSelector.Name = ResourceStore.ResolveString(-415501292);
        this.budgetSelector.Size = new global::System.Drawing.Size(836, 338);
        this.budgetSelector.TabIndex = 1;
        // 
        // fmaTab
        // 
        this.fmaTab.Controls.Add(this.fmaLayout);
        this.fmaTab.Location = new global::System.Drawing.Point(4, 22);
        this.fmaTab.Name = ResourceStore.ResolveString(-415562821);
        this.fmaTab.Size = new global::System.Drawing.Size(842, 394);
        this.fmaTab.TabIndex = 6;
        this.fmaTab.Text = UiText.FmaTab();
        this.fmaTab.UseVisualStyleBackColor = true;
        // 
        // fmaLayout
        // 
        this.fmaLayout.ColumnCount = 1;
        this.fmaLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.fmaLayout.Controls.Add(this.fmaHeaderPanel, 0, 0);
        this.fmaLayout.Controls.Add(this.fmaSelector, 0, 1);
        this.fmaLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.fmaLayout.Location = new global::System.Drawing.Point(0, 0);
        this.fmaLayout.Name = ResourceStore.ResolveString(-415501249);
        this.fmaLayout.RowCount = 2;
        this.fmaLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.fmaLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.fmaLayout.Size = new global::System.Drawing.Size(842, 394);
        this.fmaLayout.TabIndex = 3;
        // 
        // fmaHeaderPanel
        // 
        this.fmaHeaderPanel.Controls.Add(this.fmaHintLabel);
        this.fmaHeaderPanel.Controls.Add(this.fmaCheckBox);
        this.fmaHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.fmaHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.fmaHeaderPanel.Name = ResourceStore.ResolveString(-415536475);
        this.fmaHeaderPanel.Size = new global::System.Drawing.Size(836, 44);
        this.fmaHeaderPanel.TabIndex = 0;
        // 
        // fmaHintLabel
        // 
        this.fmaHintLabel.AutoSize = true;
        this.fmaHintLabel.Location = new global::System.Drawing.Point(2, 23);
        this.fmaHintLabel.Name = ResourceStore.ResolveString(-415537016);
        this.fmaHintLabel.Size = new global::System.Drawing.Size(717, 13);
        this.fmaHintLabel.TabIndex = 2;
        this.fmaHintLabel.Text = UiText.FmaSelectionHint();
        // 
        // fmaCheckBox
        // 
        this.fmaCheckBox.AutoSize = true;
        this.fmaCheckBox.Location = new global::System.Drawing.Point(0, 3);
        this.fmaCheckBox.Name = ResourceStore.ResolveString(-415502337);
        this.fmaCheckBox.Size = new global::System.Drawing.Size(165, 17);
        this.fmaCheckBox.TabIndex = 0;
        this.fmaCheckBox.Text = UiText.FmaSelectionOption();
        this.fmaCheckBox.UseVisualStyleBackColor = true;
        this.fmaCheckBox.CheckedChanged += new global::System.EventHandler(OnFmaCheckedChanged);
        // 
        // fmaSelector
        // 
        this.fmaSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.fmaSelector.Location = new global::System.Drawing.Point(3, 53);
        this.fmaSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.fmaSelector.Name = ResourceStore.ResolveString(-415501113);
        this.fmaSelector.Size = new global::System.Drawing.Size(836, 338);
        this.fmaSelector.TabIndex = 1;
        // 
        // contractorTab
        // 
        this.contractorTab.Controls.Add(this.contractorLayout);
        this.contractorTab.Location = new global::System.Drawing.Point(4, 22);
        this.contractorTab.Name = ResourceStore.ResolveString(-415501074);
        this.contractorTab.Size = new global::System.Drawing.Size(842, 394);
        this.contractorTab.TabIndex = 7;
        this.contractorTab.Text = UiText.ContractorTab();
        this.contractorTab.UseVisualStyleBackColor = true;
        // 
        // contractorLayout
        // 
        this.contractorLayout.ColumnCount = 1;
        this.contractorLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.contractorLayout.Controls.Add(this.contractorHeaderPanel, 0, 0);
        this.contractorLayout.Controls.Add(this.contractorSelector, 0, 1);
        this.contractorLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.contractorLayout.Location = new global::System.Drawing.Point(0, 0);
        this.contractorLayout.Name = ResourceStore.ResolveString(-415501061);
        this.contractorLayout.RowCount = 2;
        this.contractorLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.contractorLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.contractorLayout.Size = new global::System.Drawing.Size(842, 394);
        this.contractorLayout.TabIndex = 3;
        // 
        // contractorHeaderPanel
        // 
        this.contractorHeaderPanel.Controls.Add(this.contractorHintLabel);
        this.contractorHeaderPanel.Controls.Add(this.contractorCheckBox);
        this.contractorHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.contractorHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.contractorHeaderPanel.Name = ResourceStore.ResolveString(-415534402);
        this.contractorHeaderPanel.Size = new global::System.Drawing.Size(836, 44);
        this.contractorHeaderPanel.TabIndex = 0;
        // 
        // contractorHintLabel
        // 
        this.contractorHintLabel.AutoSize = true;
        this.contractorHintLabel.Location = new global::System.Drawing.Point(3, 23);
        this.contractorHintLabel.Name = ResourceStore.ResolveString(-415532073);
        this.contractorHintLabel.Size = new global::System.Drawing.Size(730, 13);
        this.contractorHintLabel.TabIndex = 2;
        this.contractorHintLabel.Text = UiText.ContractorSelectionHint();
        // 
        // contractorCheckBox
        // 
        this.contractorCheckBox.AutoSize = true;
        this.contractorCheckBox.Location = new global::System.Drawing.Point(3, 3);
        this.contractorCheckBox.Name = ResourceStore.ResolveString(-415623962);
        this.contractorCheckBox.Size = new global::System.Drawing.Size(177, 17);
        this.contractorCheckBox.TabIndex = 0;
        this.contractorCheckBox.Text = UiText.ContractorSelectionOption();
        this.contractorCheckBox.UseVisualStyleBackColor = true;
        this.contractorCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // contractorSelector
        // 
        this.contractorSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.contractorSelector.Location = new global::System.Drawing.Point(3, 53);
        this.contractorSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.contractorSelector.Name = ResourceStore.ResolveString(-415501181);
        this.contractorSelector.Size = new global::System.Drawing.Size(836, 338);
        this.contractorSelector.TabIndex = 1;
        // 
        // projectTab
        // 
        this.projectTab.Controls.Add(this.projectLayout);
        this.projectTab.Location = new global::System.Drawing.Point(4, 22);
        this.projectTab.Name = ResourceStore.ResolveString(-415560928);
        this.projectTab.Size = new global::System.Drawing.Size(842, 394);
        this.projectTab.TabIndex = 8;
        this.projectTab.Text = UiText.ProjectsTitle();
        this.projectTab.UseVisualStyleBackColor = true;
        // 
        // projectLayout
        // 
        this.projectLayout.ColumnCount = 1;
        this.projectLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.projectLayout.Controls.Add(this.projectHeaderPanel, 0, 0);
        this.projectLayout.Controls.Add(this.projectSelector, 0, 1);
        this.projectLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.projectLayout.Location = new global::System.Drawing.Point(0, 0);
        this.projectLayout.Name = ResourceStore.ResolveString(-415501150);
        this.projectLayout.RowCount = 2;
        this.projectLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.projectLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.projectLayout.Size = new global::System.Drawing.Size(842, 394);
        this.projectLayout.TabIndex = 3;
        // 
        // projectHeaderPanel
        // 
        this.projectHeaderPanel.Controls.Add(this.projectHintLabel);
        this.projectHeaderPanel.Controls.Add(this.projectCheckBox);
        this.projectHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.projectHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.projectHeaderPanel.Name = ResourceStore.ResolveString(-415534413);
        this.projectHeaderPanel.Size = new global::System.Drawing.Size(836, 44);
        this.projectHeaderPanel.TabIndex = 0;
        // 
        // projectHintLabel
        // 
        this.projectHintLabel.AutoSize = true;
        this.projectHintLabel.Location = new global::System.Drawing.Point(3, 23);
        this.projectHintLabel.Name = ResourceStore.ResolveString(-415545893);
        this.projectHintLabel.Size = new global::System.Drawing.Size(683, 13);
        this.projectHintLabel.TabIndex = 2;
        this.projectHintLabel.Text = UiText.ProjectSelectionHint();
        // 
        // projectCheckBox
        // 
        this.projectCheckBox.AutoSize = true;
        this.projectCheckBox.Location = new global::System.Drawing.Point(3, 3);
        this.projectCheckBox.Name = ResourceStore.ResolveString(-415624025);
        this.projectCheckBox.Size = new global::System.Drawing.Size(146, 17);
        this.projectCheckBox.TabIndex = 0;
        this.projectCheckBox.Text = UiText.ProjectSelectionOption();
        this.projectCheckBox.UseVisualStyleBackColor = true;
        this.projectCheckBox.CheckedChanged += new global::System.EventHandler(OnProjectCheckedChanged);
        // 
        // projectSelector
        // 
        this.projectSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.projectSelector.Location = new global::System.Drawing.Point(3, 53);
        this.projectSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.projectSelector.Name = ResourceStore.ResolveString(-415531689);
        this.projectSelector.Size = new global::System.Drawing.Size(836, 338);
        this.projectSelector.TabIndex = 1;
        // 
        // accountTab
        // 
        this.accountTab.Controls.Add(this.accountLayout);
        this.accountTab.Location = new global::System.Drawing.Point(4, 22);
        this.accountTab.Name = ResourceStore.ResolveString(-415558280);
        this.accountTab.Padding = new global::System.Windows.Forms.Padding(3);
        this.accountTab.Size = new global::System.Drawing.Size(842, 394);
        this.accountTab.TabIndex = 9;
        this.accountTab.Text = UiText.AccountLibraryTitle();
        this.accountTab.UseVisualStyleBackColor = true;
        // 
        // accountLayout
        // 
        this.accountLayout.ColumnCount = 1;
        this.accountLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.accountLayout.Controls.Add(this.accountHeaderPanel, 0, 0);
        this.accountLayout.Controls.Add(this.accountSelector, 0, 1);
        this.accountLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.accountLayout.Location = new global::System.Drawing.Point(3, 3);
        this.accountLayout.Name = ResourceStore.ResolveString(-415500469);
        this.accountLayout.RowCount = 2;
        this.accountLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.accountLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.accountLayout.Size = new global::System.Drawing.Size(836, 388);
        this.accountLayout.TabIndex = 0;
        // 
        // accountHeaderPanel
        // 
        this.accountHeaderPanel.Controls.Add(this.accountHintLabel);
        this.accountHeaderPanel.Controls.Add(this.accountCheckBox);
        this.accountHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.accountHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.accountHeaderPanel.Name = ResourceStore.ResolveString(-415531739);
        this.accountHeaderPanel.Size = new global::System.Drawing.Size(830, 44);
        this.accountHeaderPanel.TabIndex = 0;
        // 
        // accountHintLabel
        // 
        this.accountHintLabel.AutoSize = true;
        this.accountHintLabel.Location = new global::System.Drawing.Point(3, 23);
        this.accountHintLabel.Name = ResourceStore.ResolveString(-415545940);
        this.accountHintLabel.Size = new global::System.Drawing.Size(655, 13);
        this.accountHintLabel.TabIndex = 5;
        this.accountHintLabel.Text = UiText.AccountSelectionHint();
        // 
        // accountCheckBox
        // 
        this.accountCheckBox.AutoSize = true;
        this.accountCheckBox.Location = new global::System.Drawing.Point(7, 3);
        this.accountCheckBox.Name = ResourceStore.ResolveString(-415624146);
        this.accountCheckBox.Size = new global::System.Drawing.Size(131, 17);
        this.accountCheckBox.TabIndex = 3;
        this.accountCheckBox.Text = UiText.AccountSelectionOption();
        this.accountCheckBox.UseVisualStyleBackColor = true;
        this.accountCheckBox.CheckedChanged += new global::System.EventHandler(OnAccountCheckedChanged);
        // 
        // accountSelector
        // 
        this.accountSelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.accountSelector.Location = new global::System.Drawing.Point(3, 53);
        this.accountSelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.accountSelector.Name = ResourceStore.ResolveString(-415500436);
        this.accountSelector.Size = new global::System.Drawing.Size(830, 332);
        this.accountSelector.TabIndex = 1;
        // 
        // companyTab
        // 
        this.companyTab.Controls.Add(this.companyLayout);
        this.companyTab.Location = new global::System.Drawing.Point(4, 22);
        this.companyTab.Name = ResourceStore.ResolveString(-415500432);
        this.companyTab.Padding = new global::System.Windows.Forms.Padding(3);
        this.companyTab.Size = new global::System.Drawing.Size(842, 394);
        this.companyTab.TabIndex = 10;
        this.companyTab.Text = UiText.CompanyTab();
        this.companyTab.UseVisualStyleBackColor = true;
        // 
        // companyLayout
        // 
        this.companyLayout.ColumnCount = 1;
        this.companyLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.companyLayout.Controls.Add(this.companyHeaderPanel, 0, 0);
        this.companyLayout.Controls.Add(this.companySelector, 0, 1);
        this.companyLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.companyLayout.Location = new global::System.Drawing.Point(3, 3);
        this.companyLayout.Name = ResourceStore.ResolveString(-415500543);
        this.companyLayout.RowCount = 2;
        this.companyLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 50F));
        this.companyLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.companyLayout.Size = new global::System.Drawing.Size(836, 388);
        this.companyLayout.TabIndex = 0;
        // 
        // companyHeaderPanel
        // 
        this.companyHeaderPanel.Controls.Add(this.companyHintLabel);
        this.companyHeaderPanel.Controls.Add(this.companyCheckBox);
        this.companyHeaderPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.companyHeaderPanel.Location = new global::System.Drawing.Point(3, 3);
        this.companyHeaderPanel.Name = ResourceStore.ResolveString(-415500502);
        this.companyHeaderPanel.Size = new global::System.Drawing.Size(830, 44);
        this.companyHeaderPanel.TabIndex = 0;
        // 
        // companyHintLabel
        // 
        this.companyHintLabel.AutoSize = true;
        this.companyHintLabel.Location = new global::System.Drawing.Point(3, 23);
        this.companyHintLabel.Name = ResourceStore.ResolveString(-415555242);
        this.companyHintLabel.Size = new global::System.Drawing.Size(693, 13);
        this.companyHintLabel.TabIndex = 6;
        this.companyHintLabel.Text = UiText.CompanySelectionHint();
        // 
        // companyCheckBox
        // 
        this.companyCheckBox.AutoSize = true;
        this.companyCheckBox.Location = new global::System.Drawing.Point(3, 3);
        this.companyCheckBox.Name = ResourceStore.ResolveString(-415623971);
        this.companyCheckBox.Size = new global::System.Drawing.Size(150, 17);
        this.companyCheckBox.TabIndex = 0;
        this.companyCheckBox.Text = UiText.CompanySelectionOption();
        this.companyCheckBox.UseVisualStyleBackColor = true;
        this.companyCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // companySelector
        // 
        this.companySelector.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.companySelector.Location = new global::System.Drawing.Point(3, 53);
        this.companySelector.MinimumSize = new System.Drawing.Size(500, 200);
        this.companySelector.Name = ResourceStore.ResolveString(-415500488);
        this.companySelector.Size = new global::System.Drawing.Size(830, 332);
        this.companySelector.TabIndex = 1;
        // 
        // optionsTab
        // 
        this.optionsTab.Controls.Add(this.totalModeComboBox);
        this.optionsTab.Controls.Add(this.totalModeLabel);
        this.optionsTab.Controls.Add(this.optionsGroupBox);
        this.optionsTab.Controls.Add(this.primaryLevelComboBox);
        this.optionsTab.Controls.Add(this.secondaryLevelLabel);
        this.optionsTab.Controls.Add(this.holdingComboBox);
        this.optionsTab.Controls.Add(this.holdingLabel);
        this.optionsTab.Controls.Add(this.secondaryLevelComboBox);
        this.optionsTab.Controls.Add(this.primaryLevelLabel);
        this.optionsTab.Location = new global::System.Drawing.Point(4, 22);
        this.optionsTab.Name = ResourceStore.ResolveString(-415500323);
        this.optionsTab.Padding = new global::System.Windows.Forms.Padding(3);
        this.optionsTab.Size = new global::System.Drawing.Size(842, 394);
        this.optionsTab.TabIndex = 11;
        this.optionsTab.Text = UiText.ReportOptionsTab();
        this.optionsTab.UseVisualStyleBackColor = true;
        // 
        // totalModeComboBox
        // 
        this.totalModeComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.totalModeComboBox.FormattingEnabled = true;
        this.totalModeComboBox.Location = new global::System.Drawing.Point(305, 164);
        this.totalModeComboBox.Name = ResourceStore.ResolveString(-415500311);
        this.totalModeComboBox.Size = new global::System.Drawing.Size(557, 21);
        this.totalModeComboBox.TabIndex = 10;
        this.totalModeComboBox.SelectedIndexChanged += new global::System.EventHandler(OnTotalModeChanged);
        // 
        // totalModeLabel
        // 
        this.totalModeLabel.AutoSize = true;
        this.totalModeLabel.Location = new global::System.Drawing.Point(302, 148);
        this.totalModeLabel.Name = ResourceStore.ResolveString(-415554017);
        this.totalModeLabel.Size = new global::System.Drawing.Size(204, 13);
        this.totalModeLabel.TabIndex = 9;
        this.totalModeLabel.Text = UiText.TotalModeLabel();
        // 
        // optionsGroupBox
        // 
        this.optionsGroupBox.Controls.Add(this.companyGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.frcGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.accountGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.fmaGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.projectGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.budgetGroupCheckBox);
        this.optionsGroupBox.Controls.Add(this.contractorGroupCheckBox);
        this.optionsGroupBox.Location = new global::System.Drawing.Point(6, 6);
        this.optionsGroupBox.Name = ResourceStore.ResolveString(-415533221);
        this.optionsGroupBox.Size = new global::System.Drawing.Size(276, 178);
        this.optionsGroupBox.TabIndex = 7;
        this.optionsGroupBox.TabStop = false;
        this.optionsGroupBox.Text = UiText.ReportOptionsGroupTitle();
        // 
        // companyGroupCheckBox
        // 
        this.companyGroupCheckBox.AutoSize = true;
        this.companyGroupCheckBox.Location = new global::System.Drawing.Point(16, 157);
        this.companyGroupCheckBox.Name = ResourceStore.ResolveString(-415621867);
        this.companyGroupCheckBox.Size = new global::System.Drawing.Size(180, 17);
        this.companyGroupCheckBox.TabIndex = 8;
        this.companyGroupCheckBox.Text = UiText.CompanyGroupOption();
        this.companyGroupCheckBox.UseVisualStyleBackColor = true;
        this.companyGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // frcGroupCheckBox
        // 
        this.frcGroupCheckBox.AutoSize = true;
        this.frcGroupCheckBox.Location = new global::System.Drawing.Point(16, 19);
        this.frcGroupCheckBox.Name = ResourceStore.ResolveString(-415621646);
        this.frcGroupCheckBox.Size = new global::System.Drawing.Size(160, 17);
        this.frcGroupCheckBox.TabIndex = 1;
        this.frcGroupCheckBox.Text = UiText.FrcGroupOption();
        this.frcGroupCheckBox.UseVisualStyleBackColor = true;
        this.frcGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // accountGroupCheckBox
        // 
        this.accountGroupCheckBox.AutoSize = true;
        this.accountGroupCheckBox.Location = new global::System.Drawing.Point(16, 134);
        this.accountGroupCheckBox.Name = ResourceStore.ResolveString(-415502454);
        this.accountGroupCheckBox.Size = new global::System.Drawing.Size(167, 17);
        this.accountGroupCheckBox.TabIndex = 4;
        this.accountGroupCheckBox.Text = UiText.AccountGroupOption();
        this.accountGroupCheckBox.UseVisualStyleBackColor = true;
        this.accountGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // fmaGroupCheckBox
        // 
        this.fmaGroupCheckBox.AutoSize = true;
        this.fmaGroupCheckBox.Location = new global::System.Drawing.Point(16, 65);
        this.fmaGroupCheckBox.Name = ResourceStore.ResolveString(-415621658);
        this.fmaGroupCheckBox.Size = new global::System.Drawing.Size(195, 17);
        this.fmaGroupCheckBox.TabIndex = 1;
        this.fmaGroupCheckBox.Text = UiText.FmaGroupOption();
        this.fmaGroupCheckBox.UseVisualStyleBackColor = true;
        this.fmaGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // projectGroupCheckBox
        // 
        this.projectGroupCheckBox.AutoSize = true;
        this.projectGroupCheckBox.Location = new global::System.Drawing.Point(16, 111);
        this.projectGroupCheckBox.Name = ResourceStore.ResolveString(-415622142);
        this.projectGroupCheckBox.Size = new global::System.Drawing.Size(180, 17);
        this.projectGroupCheckBox.TabIndex = 1;
        this.projectGroupCheckBox.Text = UiText.ProjectGroupOption();
        this.projectGroupCheckBox.UseVisualStyleBackColor = true;
        this.projectGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // budgetGroupCheckBox
        // 
        this.budgetGroupCheckBox.AutoSize = true;
        this.budgetGroupCheckBox.Location = new global::System.Drawing.Point(16, 42);
        this.budgetGroupCheckBox.Name = ResourceStore.ResolveString(-415621874);
        this.budgetGroupCheckBox.Size = new global::System.Drawing.Size(184, 17);
        this.budgetGroupCheckBox.TabIndex = 1;
        this.budgetGroupCheckBox.Text = UiText.BudgetGroupOption();
        this.budgetGroupCheckBox.UseVisualStyleBackColor = true;
        this.budgetGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // contractorGroupCheckBox
        // 
        this.contractorGroupCheckBox.AutoSize = true;
        this.contractorGroupCheckBox.Location = new global::System.Drawing.Point(16, 88);
        this.contractorGroupCheckBox.Name = ResourceStore.ResolveString(-415621827);
        this.contractorGroupCheckBox.Size = new global::System.Drawing.Size(202, 17);
        this.contractorGroupCheckBox.TabIndex = 1;
        this.contractorGroupCheckBox.Text = UiText.ContractorGroupOption();
        this.contractorGroupCheckBox.UseVisualStyleBackColor = true;
        this.contractorGroupCheckBox.CheckedChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // primaryLevelComboBox
        // 
        this.primaryLevelComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.primaryLevelComboBox.FormattingEnabled = true;
        this.primaryLevelComboBox.Location = new global::System.Drawing.Point(305, 25);
        this.primaryLevelComboBox.Name = ResourceStore.ResolveString(-415500401);
        this.primaryLevelComboBox.Size = new global::System.Drawing.Size(557, 21);
        this.primaryLevelComboBox.TabIndex = 3;
        this.primaryLevelComboBox.SelectedValueChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // secondaryLevelLabel
        // 
        this.secondaryLevelLabel.AutoSize = true;
        this.secondaryLevelLabel.Location = new global::System.Drawing.Point(302, 98);
        this.secondaryLevelLabel.Name = ResourceStore.ResolveString(-415555402);
        this.secondaryLevelLabel.Size = new global::System.Drawing.Size(52, 13);
        this.secondaryLevelLabel.TabIndex = 7;
        this.secondaryLevelLabel.Text = UiText.ProjectsTitle();
        // 
        // holdingComboBox
        // 
        this.holdingComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.holdingComboBox.FormattingEnabled = true;
        this.holdingComboBox.Location = new global::System.Drawing.Point(305, 69);
        this.holdingComboBox.Name = ResourceStore.ResolveString(-415500374);
        this.holdingComboBox.Size = new global::System.Drawing.Size(557, 21);
        this.holdingComboBox.TabIndex = 4;
        this.holdingComboBox.SelectedValueChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // holdingLabel
        // 
        this.holdingLabel.AutoSize = true;
        this.holdingLabel.Location = new global::System.Drawing.Point(302, 53);
        this.holdingLabel.Name = ResourceStore.ResolveString(-415552144);
        this.holdingLabel.Size = new global::System.Drawing.Size(178, 13);
        this.holdingLabel.TabIndex = 6;
        this.holdingLabel.Text = UiText.HoldingModeLabel();
        // 
        // secondaryLevelComboBox
        // 
        this.secondaryLevelComboBox.DropDownStyle = global::System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.secondaryLevelComboBox.FormattingEnabled = true;
        this.secondaryLevelComboBox.Location = new global::System.Drawing.Point(305, 115);
        this.secondaryLevelComboBox.Name = ResourceStore.ResolveString(-415500708);
        this.secondaryLevelComboBox.Size = new global::System.Drawing.Size(557, 21);
        this.secondaryLevelComboBox.TabIndex = 3;
        this.secondaryLevelComboBox.SelectedValueChanged += new global::System.EventHandler((sender, args) =>
        {
            MarkModified();
        });
        // 
        // primaryLevelLabel
        // 
        this.primaryLevelLabel.AutoSize = true;
        this.primaryLevelLabel.Location = new global::System.Drawing.Point(302, 6);
        this.primaryLevelLabel.Name = ResourceStore.ResolveString(-415552029);
        this.primaryLevelLabel.Size = new global::System.Drawing.Size(73, 13);
        this.primaryLevelLabel.TabIndex = 5;
        this.primaryLevelLabel.Text = UiText.ContractorTab();
        // 
        // mainLayout
        // 
        this.mainLayout.ColumnCount = 1;
        this.mainLayout.ColumnStyles.Add(new global::System.Windows.Forms.ColumnStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.mainLayout.Controls.Add(this.tabControl, 0, 0);
        this.mainLayout.Controls.Add(this.buttonPanel, 0, 1);
        this.mainLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.mainLayout.Location = new global::System.Drawing.Point(0, 0);
        this.mainLayout.Name = ResourceStore.ResolveString(-415535620);
        this.mainLayout.RowCount = 2;
        this.mainLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Percent, 100F));
        this.mainLayout.RowStyles.Add(new global::System.Windows.Forms.RowStyle(global::System.Windows.Forms.SizeType.Absolute, 40F));
        this.mainLayout.Size = new global::System.Drawing.Size(856, 466);
        this.mainLayout.TabIndex = 1;
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.okButton);
        this.buttonPanel.Controls.Add(this.cancelButton);
        this.buttonPanel.Dock = global::System.Windows.Forms.DockStyle.Fill;
        this.buttonPanel.Location = new global::System.Drawing.Point(3, 429);
        this.buttonPanel.Name = ResourceStore.ResolveString(-415535719);
        this.buttonPanel.Size = new global::System.Drawing.Size(850, 34);
        this.buttonPanel.TabIndex = 1;
        // 
        // okButton
        // 
        this.okButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.Enabled = false;
        this.okButton.Image = global::Images.SaveImage();
        this.okButton.ImageAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
        this.okButton.Location = new global::System.Drawing.Point(654, 8);
        this.okButton.Name = ResourceStore.ResolveString(-415536784);
        this.okButton.Size = new global::System.Drawing.Size(106, 23);
        this.okButton.TabIndex = 4;
        this.okButton.Text = UiText.SubmitButtonText();
        this.okButton.UseVisualStyleBackColor = true;
        this.okButton.Click += new global::System.EventHandler(OnOkClick);
        // 
        // cancelButton
        // 
        this.cancelButton.Anchor = ((global::System.Windows.Forms.AnchorStyles)((global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Location = new global::System.Drawing.Point(766, 8);
        this.cancelButton.Name = ResourceStore.ResolveString(-415536299);
        this.cancelButton.Size = new global::System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 5;
        this.cancelButton.Text = UiText.CloseButtonCaption();
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new global::System.EventHandler((sender, args) =>
        {
            DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            Close();
        });
        // 
        // frcImages
        // 
        this.frcImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.frcImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.frcImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // budgetImages
        // 
        this.budgetImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.budgetImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.budgetImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // fmaImages
        // 
        this.fmaImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.fmaImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.fmaImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // contractorImages
        // 
        this.contractorImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.contractorImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.contractorImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // projectImages
        // 
        this.projectImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.projectImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.projectImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // accountImages
        // 
        this.accountImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.accountImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.accountImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // companyImages
        // 
        this.companyImages.ColorDepth = global::System.Windows.Forms.ColorDepth.Depth8Bit;
        this.companyImages.ImageSize = new global::System.Drawing.Size(16, 16);
        this.companyImages.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // unusedPeriodNameColumn
        // 
        this.unusedPeriodNameColumn.HeaderText = UiText.PeriodNameHeader();
        this.unusedPeriodNameColumn.MaxInputLength = 100;
        this.unusedPeriodNameColumn.Name = ResourceStore.ResolveString(-415532681);
        this.unusedPeriodNameColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.unusedPeriodNameColumn.Width = 200;
        // 
        // unusedPeriodTypeColumn
        // 
        this.unusedPeriodTypeColumn.DisplayStyle = global::System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
        this.unusedPeriodTypeColumn.HeaderText = UiText.PeriodTypeHeader();
        this.unusedPeriodTypeColumn.Name = ResourceStore.ResolveString(-415500676);
        this.unusedPeriodTypeColumn.Resizable = global::System.Windows.Forms.DataGridViewTriState.True;
        this.unusedPeriodTypeColumn.Width = 150;
        // 
        // unusedColumnTitleColumn
        // 
        this.unusedColumnTitleColumn.HeaderText = UiText.ColumnTitleHeader();
        this.unusedColumnTitleColumn.Name = ResourceStore.ResolveString(-415532784);
        this.unusedColumnTitleColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.unusedColumnTitleColumn.Width = 80;
        // 
        // unusedColumnPeriodColumn
        // 
        this.unusedColumnPeriodColumn.HeaderText = UiText.ColumnPeriodHeader();
        this.unusedColumnPeriodColumn.Name = ResourceStore.ResolveString(-415500770);
        this.unusedColumnPeriodColumn.Width = 80;
        // 
        // unusedColumnTypeColumn
        // 
        this.unusedColumnTypeColumn.HeaderText = UiText.ColumnTypeHeader();
        this.unusedColumnTypeColumn.Name = ResourceStore.ResolveString(-415500744);
        this.unusedColumnTypeColumn.Width = 80;
        // 
        // unusedColumnLockedColumn
        // 
        this.unusedColumnLockedColumn.HeaderText = UiText.ColumnLockedHeader();
        this.unusedColumnLockedColumn.Name = ResourceStore.ResolveString(-415532960);
        this.unusedColumnLockedColumn.Width = 90;
        // 
        // unusedColumnLockedClosedColumn
        // 
        this.unusedColumnLockedClosedColumn.HeaderText = UiText.ColumnLockedClosedHeader();
        this.unusedColumnLockedClosedColumn.Name = ResourceStore.ResolveString(-415500582);
        this.unusedColumnLockedClosedColumn.Width = 90;
        // 
        // unusedColumnSegmentationColumn
        // 
        this.unusedColumnSegmentationColumn.HeaderText = UiText.SegmentationHeader();
        this.unusedColumnSegmentationColumn.Name = ResourceStore.ResolveString(-415500556);
        this.unusedColumnSegmentationColumn.Width = 250;
        // 
        // unusedAvailableColumn
        // 
        this.unusedAvailableColumn.HeaderText = UiText.AvailableLibrariesHeader();
        this.unusedAvailableColumn.Name = ResourceStore.ResolveString(-415532751);
        this.unusedAvailableColumn.ReadOnly = true;
        this.unusedAvailableColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.unusedAvailableColumn.Width = 200;
        // 
        // unusedSelectedColumn
        // 
        this.unusedSelectedColumn.HeaderText = UiText.SelectedLibrariesHeader();
        this.unusedSelectedColumn.Name = ResourceStore.ResolveString(-415542328);
        this.unusedSelectedColumn.ReadOnly = true;
        this.unusedSelectedColumn.SortMode = global::System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.unusedSelectedColumn.Width = 200;
        // 
        // ReportEditorForm
        // 
        this.AcceptButton = this.okButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new global::System.Drawing.Size(896, 466);
        this.Controls.Add(this.mainLayout);
        this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStore.ResolveString(-415536972))));
        this.MinimumSize = new System.Drawing.Size(900, 500);
        this.Name = ResourceStore.ResolveString(-415538427);
        this.Text = UiText.ReportEditorTitle();
        this.FormClosing += new global::System.Windows.Forms.FormClosingEventHandler((sender, args) =>
        {
            if (returnDefinitionOnly)
            {
                return;
            }

            if (HasChanges() && !isSaved)
            {
                global::System.Windows.Forms.DialogResult answer = AppContext.AskYesNoCancel(UiText.ReportEditorSaveChangesQuestion());
                if (answer == global::System.Windows.Forms.DialogResult.Cancel)
                {
                    args.Cancel = true;
                    return;
                }
                else if (answer == global::System.Windows.Forms.DialogResult.Yes)
                {
                    if (!SaveDefinition())
                    {
                        args.Cancel = true;
                        return;
                    }
                    isSaved = true;
                    DialogResult = global::System.Windows.Forms.DialogResult.OK;
                }

                args.Cancel = false;
            }
        });
        this.FormClosed += new global::System.Windows.Forms.FormClosedEventHandler((sender, args) =>
        {
            if (returnDefinitionOnly)
            {
                return;
            }

            DelegateBridge.ConvertSequencedRecordToKeyedTextEntry(new SequencedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), reportDefinition.GetKind()));
        });
        this.Load += new global::System.EventHandler((sender, args) =>
        {
            if (returnDefinitionOnly)
            {
                if (AppContext.IsHoldingMode())
                {
                    tabControl.SelectedTab = periodsTab;
                    ActiveControl = periodsGrid;
                }

                else
                {
                    tabControl.SelectedTab = frcTab;
                    ActiveControl = frcSelector;
                }
            }

            else
            {
                ActiveControl = titleTextBox;
            }

            CenterPeriodButtons();
            UpdatePeriodButtons();
            CenterColumnButtons();
            UpdateColumnButtons();
            CenterTransferButtons();
            CenterOrderButtons();
            UpdateLibraryButtons();
        });
        this.tabControl.ResumeLayout(false);
        this.generalTab.ResumeLayout(false);
        this.generalTab.PerformLayout();
        this.periodsTab.ResumeLayout(false);
        this.periodsLayout.ResumeLayout(false);
        this.periodsGridPanel.ResumeLayout(false);
        this.periodsGridPanel.PerformLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.periodsGrid)).EndInit();
        this.periodsToolStrip.ResumeLayout(false);
        this.periodsToolStrip.PerformLayout();
        this.periodsMovePanel.ResumeLayout(false);
        this.columnsTab.ResumeLayout(false);
        this.columnsLayout.ResumeLayout(false);
        this.columnsGridPanel.ResumeLayout(false);
        this.columnsGridPanel.PerformLayout();
        ((global::System.ComponentModel.ISupportInitialize)(this.columnsGrid)).EndInit();
        this.columnsToolStrip.ResumeLayout(false);
        this.columnsToolStrip.PerformLayout();
        this.columnsMovePanel.ResumeLayout(false);
        this.librariesTab.ResumeLayout(false);
        this.librariesTabLayout.ResumeLayout(false);
        this.librariesLayout.ResumeLayout(false);
        ((global::System.ComponentModel.ISupportInitialize)(this.availableLibrariesGrid)).EndInit();
        ((global::System.ComponentModel.ISupportInitialize)(this.selectedLibrariesGrid)).EndInit();
        this.transferPanel.ResumeLayout(false);
        this.orderPanel.ResumeLayout(false);
        this.librariesHintPanel.ResumeLayout(false);
        this.librariesHintPanel.PerformLayout();
        this.frcTab.ResumeLayout(false);
        this.frcLayout.ResumeLayout(false);
        this.frcHeaderPanel.ResumeLayout(false);
        this.frcHeaderPanel.PerformLayout();
        this.budgetTab.ResumeLayout(false);
        this.budgetLayout.ResumeLayout(false);
        this.budgetHeaderPanel.ResumeLayout(false);
        this.budgetHeaderPanel.PerformLayout();
        this.fmaTab.ResumeLayout(false);
        this.fmaLayout.ResumeLayout(false);
        this.fmaHeaderPanel.ResumeLayout(false);
        this.fmaHeaderPanel.PerformLayout();
        this.contractorTab.ResumeLayout(false);
        this.contractorLayout.ResumeLayout(false);
        this.contractorHeaderPanel.ResumeLayout(false);
        this.contractorHeaderPanel.PerformLayout();
        this.projectTab.ResumeLayout(false);
        this.projectLayout.ResumeLayout(false);
        this.projectHeaderPanel.ResumeLayout(false);
        this.projectHeaderPanel.PerformLayout();
        this.accountTab.ResumeLayout(false);
        this.accountLayout.ResumeLayout(false);
        this.accountHeaderPanel.ResumeLayout(false);
        this.accountHeaderPanel.PerformLayout();
        this.companyTab.ResumeLayout(false);
        this.companyLayout.ResumeLayout(false);
        this.companyHeaderPanel.ResumeLayout(false);
        this.companyHeaderPanel.PerformLayout();
        this.optionsTab.ResumeLayout(false);
        this.optionsTab.PerformLayout();
        this.optionsGroupBox.ResumeLayout(false);
        this.optionsGroupBox.PerformLayout();
        this.mainLayout.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
