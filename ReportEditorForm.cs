/*
 * Lets a user edit one report definition across tabs for general data, periods, columns, the
 * ordered list of libraries, per-library item selections and report options, and either saves it
 * to the server or hands the edited definition back to the caller. The constructor fills every
 * control from the ReportPackage while isLoading silences change events; after that, each edit
 * goes through MarkModified or UpdateModifiedState, which enable the OK button and mark the window
 * title. A column row stores its period as the period grid's own DataGridViewRow object, so every
 * period move or reload must refresh the column combo's list and re-point those cells. On OK,
 * ValidateInput gates BuildDefinition, which turns grid rows into numbered periods and columns,
 * and templates write and read the same controls through one XML exchange routine.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

public sealed partial class ReportEditorForm : Form
{
    /// <summary>
    /// Package the form was opened with; it supplies the folder and item lists for every library
    /// selector as well as the starting definition.
    /// </summary>
    private ReportPackage reportPackage;
    /// <summary>
    /// Definition as loaded, which the form never replaces. HasChanges compares the general-tab
    /// fields against it, the window title and print titles use its title, and BuildDefinition
    /// copies its kind into the new definition.
    /// </summary>
    private ReportDefinition reportDefinition;
    /// <summary>
    /// True while the constructor or LoadTemplate fills controls. MarkModified and
    /// UpdateModifiedState ignore the events raised then, and new column rows skip their default
    /// segmentation.
    /// </summary>
    private bool isLoading;
    /// <summary>
    /// Sticky flag set by MarkModified; once it is true, HasChanges reports changes even if the
    /// user undoes the edit.
    /// </summary>
    private bool isModified;
    /// <summary>
    /// True when the dialog only returns an edited definition to the caller instead of saving it.
    /// In that mode the general tab is removed, OK is enabled from the start, change tracking is
    /// off, and the closing and closed handlers return at once.
    /// </summary>
    private bool returnDefinitionOnly;
    /// <summary>
    /// Set after a successful save so that the FormClosing handler, which tests HasChanges together
    /// with this flag, does not ask to save again.
    /// </summary>
    private bool isSaved;
    /// <summary>
    /// Guards against subscribing OnComboValueChanged more than once to the period grid's combo
    /// editing control; a DataGridView reuses one editing control while the cell type stays the
    /// same, so one subscription covers every later edit.
    /// </summary>
    private bool periodComboHooked;
    /// <summary>
    /// Same guard for the column grid's combo editing control, kept separately because each grid
    /// hosts its own editing control.
    /// </summary>
    private bool columnComboHooked;

    /// <summary>
    /// Order matters here: isLoading is raised before InitializeComponent and lowered only at the
    /// end, so the many TextChanged, CheckedChanged, RowsAdded and SelectedValueChanged events
    /// raised while controls are filled neither mark the report as modified nor touch the title and
    /// OK button.
    /// </summary>
    public ReportEditorForm(ReportPackage package, bool returnDefinitionOnly)
    {
        isLoading = true;
        this.returnDefinitionOnly = returnDefinitionOnly;
        InitializeComponent();
        AlignGeneralLabels();
        // Both grid toolbars are made visible here in every mode.
        periodsToolStrip.Visible = true;
        columnsToolStrip.Visible = true;
        // In definition-only mode OK returns the definition rather than saving it, so the button
        // gets its own text, loses the save image and is enabled at once; the general tab with
        // title, folder, description and template buttons is removed because those fields are not
        // edited in this mode.
        if (this.returnDefinitionOnly)
        {
            okButton.Text = UiText.DefinitionOnlyOkText();
            okButton.Image = null;
            okButton.Enabled = true;
            tabControl.TabPages.Remove(generalTab);
        }
        // Holding mode keeps only the company library tab among the library tabs; otherwise the
        // company tab is the one removed. FillAvailableLibraries follows the same split and offers
        // the company library only in holding mode.
        if (AppContext.IsHoldingMode())
        {
            tabControl.TabPages.Remove(frcTab);
            tabControl.TabPages.Remove(budgetTab);
            tabControl.TabPages.Remove(fmaTab);
            tabControl.TabPages.Remove(contractorTab);
            tabControl.TabPages.Remove(projectTab);
            tabControl.TabPages.Remove(accountTab);
        }
        else
        {
            tabControl.TabPages.Remove(companyTab);
        }
        // The available-libraries grid is filled before any definition data is read; the library
        // order from the definition is applied further down by moving rows out of it.
        FillAvailableLibraries();
        reportPackage = package;
        reportDefinition = reportPackage.GetSettings();

        // Each combo column gets its value type and its value and display members before its
        // DataSource. The option lists come from the nested option classes, which pair the enum
        // value stored in the cell with a localized name.
        periodTypeColumn.ValueType = typeof(TortaRo.Common.PeriodType);
        periodTypeColumn.ValueMember = ResourceStore.ResolveString(-415627936);
        periodTypeColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
        periodTypeColumn.DataSource = PeriodTypeOption.GetPeriodTypeOptions();
        columnTypeColumn.ValueType = typeof(TortaRo.Common.ReportColumnType);
        columnTypeColumn.ValueMember = ResourceStore.ResolveString(-415611287);
        columnTypeColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
        columnTypeColumn.DataSource = ColumnTypeOption.GetColumnTypeOptions();
        // Period cells in the column grid hold the period grid's DataGridViewRow itself, not a
        // name or id. This column's DataSource is assigned only after the periods are loaded,
        // because GetPeriodItems reads the current period rows.
        columnPeriodColumn.ValueType = typeof(DataGridViewRow);
        columnPeriodColumn.ValueMember = ResourceStore.ResolveString(-415627246);
        columnPeriodColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
        columnSegmentationColumn.ValueType = typeof(TortaRo.Common.ReportColumnSegmentationType);
        columnSegmentationColumn.ValueMember = ResourceStore.ResolveString(-415502470);
        columnSegmentationColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
        columnSegmentationColumn.DataSource = SegmentationOption.GetSegmentationOptions();

        // The title shown in the window is built from the stored title; it is rebuilt the same way
        // by ShowModifiedState and ShowUnmodifiedState.
        this.Text = string.Format(UiText.ReportEditorTitleFormat(), reportDefinition.GetTitle());
        titleTextBox.Text = reportDefinition.GetTitle();
        // The folder picker keeps the folder id and shows the caption; HasChanges later compares
        // the picker's id with GetParentId.
        folderPicker.SetSelectedId(reportDefinition.GetParentId());
        folderPicker.SetText(reportDefinition.GetCaption());
        // The description box is filled from GetCode and compared with it again in HasChanges.
        descriptionTextBox.Text = reportDefinition.GetCode();

        // Every image list gets the same three images in the same order: closed group, open group,
        // then the library-specific item image.
        frcImages.Images.Add(ImageResources.GroupClosedImage());
        frcImages.Images.Add(ImageResources.GroupOpenImage());
        frcImages.Images.Add(ImageResources.PaymentTemplateImage());
        budgetImages.Images.Add(ImageResources.GroupClosedImage());
        budgetImages.Images.Add(ImageResources.GroupOpenImage());
        budgetImages.Images.Add(ImageResources.BudgetTemplateImage());
        fmaImages.Images.Add(ImageResources.GroupClosedImage());
        fmaImages.Images.Add(ImageResources.GroupOpenImage());
        fmaImages.Images.Add(ImageResources.FmaItemImage());
        contractorImages.Images.Add(ImageResources.GroupClosedImage());
        contractorImages.Images.Add(ImageResources.GroupOpenImage());
        contractorImages.Images.Add(ImageResources.ContractorItemImage());
        projectImages.Images.Add(ImageResources.GroupClosedImage());
        projectImages.Images.Add(ImageResources.GroupOpenImage());
        projectImages.Images.Add(ImageResources.ProjectImage());
        accountImages.Images.Add(ImageResources.GroupClosedImage());
        accountImages.Images.Add(ImageResources.GroupOpenImage());
        accountImages.Images.Add(ImageResources.PageItemImage());
        companyImages.Images.Add(ImageResources.GroupClosedImage());
        companyImages.Images.Add(ImageResources.GroupOpenImage());
        companyImages.Images.Add(ImageResources.PageItemImage());

        // Both level combos use the same value and display members; their option lists differ only
        // in the wording of the non-empty and empty entries. SelectedValue is assigned after
        // DataSource so the stored value can be matched against the list.
        primaryLevelComboBox.ValueMember = ResourceStore.ResolveString(-415502591);
        primaryLevelComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
        primaryLevelComboBox.DataSource = SelectKindOption.GetSelectKindOptions();
        primaryLevelComboBox.SelectedValue = reportDefinition.GetPrimaryLevel();
        secondaryLevelComboBox.ValueMember = ResourceStore.ResolveString(-415502591);
        secondaryLevelComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
        secondaryLevelComboBox.DataSource = SelectKindOption.GetSelectKindOptions2();
        secondaryLevelComboBox.SelectedValue = reportDefinition.GetSecondaryLevel();
        holdingComboBox.ValueMember = ResourceStore.ResolveString(-415502574);
        holdingComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
        holdingComboBox.DataSource = HoldingSelectOption.GetHoldingSelectOptions();
        holdingComboBox.SelectedValue = reportDefinition.GetStatus();
        totalModeComboBox.ValueMember = ResourceStore.ResolveString(-415502534);
        totalModeComboBox.DisplayMember = ResourceStore.ResolveString(-415602742);
        totalModeComboBox.DataSource = ProgressiveTypeOption.GetProgressiveTypeOptions();
        totalModeComboBox.SelectedValue = reportDefinition.GetMode();

        // Maps each stored period's id to the grid row created for it. The column loop below finds
        // a column's period row through this map using the column's GetOrder value.
        Dictionary<int, DataGridViewRow> periodsById = new Dictionary<int, DataGridViewRow>();
        foreach (ColumnInfo period in reportDefinition.GetBlocks())
        {
            int rowIndex = periodsGrid.Rows.Add(new object[] { period.GetName(), period.GetPeriodType() });
            periodsById[period.GetId()] = periodsGrid.Rows[rowIndex];
        }
        // Has to run after the period loop and before the column rows are added, so that the combo
        // list already holds the rows those cells will reference.
        columnPeriodColumn.DataSource = GetPeriodItems();
        foreach (ReportColumnInfo column in reportDefinition.GetEntries())
        {
            DataGridViewRow periodRow = null;
            // When no period has that value, TryGetValue leaves periodRow null and the column gets
            // an empty period cell, which ValidateInput reports later.
            periodsById.TryGetValue(column.GetOrder(), out periodRow);
            columnsGrid.Rows.Add(new object[] { column.GetTitle(), periodRow, column.GetColumnType(), column.GetIsHidden(), column.GetIsSummed(), column.GetSegmentation() });
        }

        // Each library rule's root id serves as that library's position in the selected-libraries
        // list, with a negative value meaning not selected. Sorting by that position and selecting
        // in sorted order rebuilds the list order; for example Budget at 0 and FRC at 1, with the
        // rest at -1, gives Budget first and then FRC.
        ColumnEntry[] entries = new ColumnEntry[]
        {
            new ColumnEntry { SortOrder = reportDefinition.GetDefaultRule().GetRootId(), Kind = ColumnKind.FrcColumn },
            new ColumnEntry { SortOrder = reportDefinition.GetActiveRule().GetRootId(), Kind = ColumnKind.Budget },
            new ColumnEntry { SortOrder = reportDefinition.GetFallbackRule().GetRootId(), Kind = ColumnKind.FmaColumn },
            new ColumnEntry { SortOrder = reportDefinition.GetOverrideRule().GetRootId(), Kind = ColumnKind.Contractor },
            new ColumnEntry { SortOrder = reportDefinition.GetExtraRule().GetRootId(), Kind = ColumnKind.Project },
            new ColumnEntry { SortOrder = reportDefinition.GetOwnerRule().GetRootId(), Kind = ColumnKind.Acount },
            new ColumnEntry { SortOrder = reportDefinition.GetReferenceRule().GetRootId(), Kind = ColumnKind.Company }
        };
        Array.Sort(entries, new Comparison<ColumnEntry>(CompareColumnEntries));
        for (int i = 0; i < entries.Length; i++)
        {
            // Negative positions sort to the front but are skipped, so only selected libraries
            // move to the right-hand grid.
            if (entries[i].SortOrder >= 0)
            {
                SelectLibrary(entries[i].Kind);
            }
        }

        // Each library has two flags taken from its rule: the group option shown on the options
        // tab and the all-selected flag shown at the top of the library's own tab.
        frcGroupCheckBox.Checked = reportDefinition.GetDefaultRule().GetOption();
        frcCheckBox.Checked = reportDefinition.GetDefaultRule().IsAllSelected();
        budgetGroupCheckBox.Checked = reportDefinition.GetActiveRule().GetOption();
        budgetCheckBox.Checked = reportDefinition.GetActiveRule().IsAllSelected();
        fmaGroupCheckBox.Checked = reportDefinition.GetFallbackRule().GetOption();
        fmaCheckBox.Checked = reportDefinition.GetFallbackRule().IsAllSelected();
        contractorGroupCheckBox.Checked = reportDefinition.GetOverrideRule().GetOption();
        contractorCheckBox.Checked = reportDefinition.GetOverrideRule().IsAllSelected();
        projectGroupCheckBox.Checked = reportDefinition.GetExtraRule().GetOption();
        projectCheckBox.Checked = reportDefinition.GetExtraRule().IsAllSelected();
        accountGroupCheckBox.Checked = reportDefinition.GetOwnerRule().GetOption();
        accountCheckBox.Checked = reportDefinition.GetOwnerRule().IsAllSelected();
        companyGroupCheckBox.Checked = reportDefinition.GetReferenceRule().GetOption();
        companyCheckBox.Checked = reportDefinition.GetReferenceRule().IsAllSelected();
        // Selectors are configured last; they read both the package lists and the checked ids of
        // the stored definition.
        InitializeSelectors();
        // isLoading is lowered before UpdateModifiedState so that this call computes the real
        // state; right after opening, HasChanges is false, so OK is disabled and the plain title
        // is shown.
        isLoading = false;
        UpdateModifiedState();
    }

    /// <summary>
    /// Orders library entries by ascending position; used by the constructor and by template
    /// loading to rebuild the selected-libraries order.
    /// </summary>
    private int CompareColumnEntries(ColumnEntry first, ColumnEntry second)
    {
        return first.SortOrder.CompareTo(second.SortOrder);
    }

    /// <summary>
    /// Pairs each general-tab label with its input and lets ControlLayout.AlignLabels line them up;
    /// layout is suspended during the change and resumed with an immediate layout pass.
    /// </summary>
    private void AlignGeneralLabels()
    {
        this.SuspendLayout();
        ControlBinding[] bindings = new ControlBinding[3];
        ControlBinding titleBinding = new ControlBinding();
        titleBinding.SetLabel(titleLabel);
        titleBinding.SetControl(titleTextBox);
        bindings[0] = titleBinding;
        ControlBinding folderBinding = new ControlBinding();
        folderBinding.SetLabel(folderLabel);
        folderBinding.SetControl(folderPicker);
        bindings[1] = folderBinding;
        ControlBinding descriptionBinding = new ControlBinding();
        descriptionBinding.SetLabel(descriptionLabel);
        descriptionBinding.SetControl(descriptionTextBox);
        bindings[2] = descriptionBinding;
        ControlLayout.AlignLabels(bindings);
        this.ResumeLayout(true);
    }

    /// <summary>
    /// Configures one ItemSelectorControl per library in the same way: a report title for printing,
    /// a change callback, casts that turn the package's folder and item objects into display text,
    /// the package lists, and the folder and item ids checked in the stored definition. Selectors
    /// whose tabs were removed are configured too, because BuildDefinition reads all seven
    /// selections.
    /// </summary>
    private void InitializeSelectors()
    {
        ItemSelectorControl.SelectorOptions frcOptions = new ItemSelectorControl.SelectorOptions();
        frcOptions.ReportTitle = string.Format(UiText.FrcSelectorReportTitleFormat(), reportDefinition.GetTitle());
        // Selector edits go through MarkModified like every other change, so they count only
        // outside loading and outside definition-only mode.
        frcOptions.SelectionChanged = () => MarkModified();
        // The casts assume the package returns that library's own folder and item types; an object
        // of another type would make the cast throw when the text is requested.
        frcOptions.FolderTextSelector = folder => ((GroupNode)folder).GetName();
        frcOptions.ItemTextSelector = item => ((Listing)item).GetTitle();
        frcOptions.Folders = reportPackage.GetSections();
        frcOptions.Items = reportPackage.GetItems();
        frcOptions.Title = UiText.FrcLibraryTitle();
        frcOptions.CheckedFolderIds = reportDefinition.GetIndexes();
        frcOptions.CheckedItemIds = reportDefinition.GetOffsets();
        frcOptions.Subtitle = UiText.SelectButtonText();
        frcOptions.Images = frcImages;
        frcSelector.LoadOptions(frcOptions);

        ItemSelectorControl.SelectorOptions budgetOptions = new ItemSelectorControl.SelectorOptions();
        budgetOptions.ReportTitle = string.Format(UiText.BudgetSelectorReportTitleFormat(), reportDefinition.GetTitle());
        budgetOptions.SelectionChanged = () => MarkModified();
        budgetOptions.FolderTextSelector = folder => ((CategoryNode)folder).GetLabel();
        budgetOptions.ItemTextSelector = item => ((PageRecord)item).GetTitle();
        budgetOptions.Folders = reportPackage.GetGroups();
        budgetOptions.Items = reportPackage.GetRules();
        budgetOptions.Title = UiText.BudgetLibraryTitle();
        budgetOptions.CheckedFolderIds = reportDefinition.GetLengths();
        budgetOptions.CheckedItemIds = reportDefinition.GetWidths();
        budgetOptions.Subtitle = UiText.SelectButtonText();
        budgetOptions.Images = budgetImages;
        budgetSelector.LoadOptions(budgetOptions);

        ItemSelectorControl.SelectorOptions fmaOptions = new ItemSelectorControl.SelectorOptions();
        fmaOptions.ReportTitle = string.Format(UiText.FmaSelectorReportTitleFormat(), reportDefinition.GetTitle());
        fmaOptions.SelectionChanged = () => MarkModified();
        fmaOptions.FolderTextSelector = folder => ((CategoryNode3)folder).GetName();
        fmaOptions.ItemTextSelector = item => ((TableDefinition3)item).GetName();
        fmaOptions.Folders = reportPackage.GetDimensions();
        fmaOptions.Items = reportPackage.GetMetrics();
        fmaOptions.Title = UiText.FmaLibraryTitle();
        fmaOptions.CheckedFolderIds = reportDefinition.GetHeights();
        fmaOptions.CheckedItemIds = reportDefinition.GetFlags();
        fmaOptions.Subtitle = UiText.SelectButtonText();
        fmaOptions.Images = fmaImages;
        fmaSelector.LoadOptions(fmaOptions);

        ItemSelectorControl.SelectorOptions contractorOptions = new ItemSelectorControl.SelectorOptions();
        contractorOptions.ReportTitle = string.Format(UiText.ContractorSelectorReportTitleFormat(), reportDefinition.GetTitle());
        contractorOptions.SelectionChanged = () => MarkModified();
        contractorOptions.FolderTextSelector = folder => ((NavigationNode)folder).GetTitle();
        contractorOptions.ItemTextSelector = item => ((AccountChoice)item).GetName();
        contractorOptions.Folders = reportPackage.GetSeries();
        contractorOptions.Items = reportPackage.GetOrderings();
        contractorOptions.Title = UiText.ContractorLibraryTitle();
        contractorOptions.CheckedFolderIds = reportDefinition.GetMarks();
        contractorOptions.CheckedItemIds = reportDefinition.GetOrders();
        contractorOptions.Subtitle = UiText.SelectButtonText();
        contractorOptions.Images = contractorImages;
        contractorSelector.LoadOptions(contractorOptions);

        ItemSelectorControl.SelectorOptions projectOptions = new ItemSelectorControl.SelectorOptions();
        projectOptions.ReportTitle = string.Format(UiText.ProjectSelectorReportTitleFormat(), reportDefinition.GetTitle());
        projectOptions.SelectionChanged = () => MarkModified();
        projectOptions.FolderTextSelector = folder => ((TreeNode2)folder).GetName();
        projectOptions.ItemTextSelector = item => ((ReportRow)item).GetTitle();
        projectOptions.Folders = reportPackage.GetFolders();
        projectOptions.Items = reportPackage.GetCalculations();
        projectOptions.Title = UiText.ProjectLibraryTitle();
        projectOptions.CheckedFolderIds = reportDefinition.GetSizes();
        projectOptions.CheckedItemIds = reportDefinition.GetCounts();
        projectOptions.Subtitle = UiText.SelectButtonText();
        projectOptions.Images = projectImages;
        projectSelector.LoadOptions(projectOptions);

        ItemSelectorControl.SelectorOptions accountOptions = new ItemSelectorControl.SelectorOptions();
        accountOptions.ReportTitle = string.Format(UiText.AccountSelectorReportTitleFormat(), reportDefinition.GetTitle());
        accountOptions.SelectionChanged = () => MarkModified();
        accountOptions.FolderTextSelector = folder => ((ReportNode)folder).GetName();
        accountOptions.ItemTextSelector = item => ((ItemDetails)item).GetLabel();
        accountOptions.Folders = reportPackage.GetLevels();
        accountOptions.Items = reportPackage.GetAttributes();
        accountOptions.Title = UiText.AccountLibraryTitle();
        accountOptions.CheckedFolderIds = reportDefinition.GetKeys();
        accountOptions.CheckedItemIds = reportDefinition.GetGroups();
        accountOptions.Subtitle = UiText.SelectButtonText();
        accountOptions.Images = accountImages;
        accountSelector.LoadOptions(accountOptions);

        ItemSelectorControl.SelectorOptions companyOptions = new ItemSelectorControl.SelectorOptions();
        companyOptions.ReportTitle = string.Format(UiText.CompanySelectorReportTitleFormat(), reportDefinition.GetTitle());
        companyOptions.SelectionChanged = () => MarkModified();
        companyOptions.FolderTextSelector = folder => ((Folder)folder).GetName();
        companyOptions.ItemTextSelector = item => ((ColumnDefinition)item).GetName();
        companyOptions.Folders = reportPackage.GetHierarchies();
        companyOptions.Items = reportPackage.GetJoins();
        companyOptions.Title = UiText.CompanyLibraryTitle();
        companyOptions.CheckedFolderIds = reportDefinition.GetTags();
        companyOptions.CheckedItemIds = reportDefinition.GetWeights();
        companyOptions.Subtitle = UiText.SelectButtonText();
        companyOptions.Images = companyImages;
        companySelector.LoadOptions(companyOptions);
    }

    /// <summary>
    /// Builds the list behind the column grid's period combo: one RowItem per period row, leaving
    /// out the last row, which is the grid's new-row placeholder. With three real periods the grid
    /// has four rows and the array gets three items. Callers reassign this list whenever the period
    /// rows change, so the combo offers only current rows.
    /// </summary>
    private RowItem[] GetPeriodItems()
    {
        // The size assumes the placeholder row is present as the last row of the period grid.
        RowItem[] items = new RowItem[periodsGrid.Rows.Count - 1];
        for (int i = 0; i < periodsGrid.Rows.Count - 1; i++)
        {
            items[i] = new RowItem(periodsGrid.Rows[i]);
        }
        return items;
    }

    /// <summary>
    /// Loads the package for the given report id; if the result code is not Success it shows the
    /// returned description and returns false. Otherwise it opens the full editor, which saves on
    /// its own, and returns true only when the dialog ends with OK, which happens after a
    /// successful save.
    /// </summary>
    public static bool ShowNewReport(int reportId)
    {
        ReportPackage package = DelegateBridge.ConvertAccessCheckRequestToReportPackage(new AccessCheckRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), reportId, true, true));
        if (package.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(package.GetDescription());
            return false;
        }
        using (ReportEditorForm form = new ReportEditorForm(package, false))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Opens the editor in definition-only mode and, on OK, returns the definition built from the
    /// controls without saving it; returns null when loading fails or the user cancels.
    /// BuildDefinition runs inside the using block, before the form and its controls are disposed.
    /// </summary>
    public static ReportDefinition ShowEditReport(int reportId)
    {
        ReportPackage package = DelegateBridge.ConvertAccessCheckRequestToReportPackage(new AccessCheckRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), reportId, false, true));
        if (package.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(package.GetDescription());
            return null;
        }
        using (ReportEditorForm form = new ReportEditorForm(package, true))
        {
            if (form.ShowDialog() == DialogResult.OK)
            {
                return form.BuildDefinition();
            }
        }
        return null;
    }

    /// <summary>
    /// Lets the user pick a report profile; a null entry returns null, otherwise the profile's
    /// GetIdentifier2 value is the report id passed to ShowEditReport.
    /// </summary>
    public static ReportDefinition PickAndEditReport()
    {
        bool cancelled = false;
        ProfileEntry entry = ReportPicker.PickProfile(null, null, out cancelled, null);
        if (entry == null)
        {
            return null;
        }
        return ShowEditReport(entry.GetIdentifier2());
    }

    /// <summary>
    /// Records a user edit: it is ignored in definition-only mode and during loading; otherwise it
    /// sets the sticky isModified flag and refreshes the title and the OK button.
    /// </summary>
    private void MarkModified()
    {
        if (returnDefinitionOnly)
        {
            return;
        }
        if (isLoading)
        {
            return;
        }
        isModified = true;
        UpdateModifiedState();
    }

    /// <summary>
    /// Decides whether there is anything to save. Structural edits to periods, columns, libraries,
    /// options and selections count through isModified, while the title, folder and description are
    /// compared live with the stored definition. So retyping the original title returns to the
    /// unmodified state, but undoing a grid edit does not.
    /// </summary>
    private bool HasChanges()
    {
        if (returnDefinitionOnly)
        {
            return false;
        }
        if (isModified)
        {
            return true;
        }
        if (titleTextBox.Text != reportDefinition.GetTitle())
        {
            return true;
        }
        if (folderPicker.GetSelectedId() != reportDefinition.GetParentId())
        {
            return true;
        }
        if (descriptionTextBox.Text != reportDefinition.GetCode())
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Enables OK and appends a separator and the modified suffix to a title built from the stored
    /// report title, not from the title being edited.
    /// </summary>
    private void ShowModifiedState()
    {
        if (returnDefinitionOnly)
        {
            return;
        }
        okButton.Enabled = true;
        this.Text = string.Format(UiText.ReportEditorTitleFormat(), reportDefinition.GetTitle()) + ResourceStore.ResolveString(-415565613) + UiText.ReportModifiedSuffix();
    }

    /// <summary>
    /// Restores the plain title and disables OK, so an unchanged report cannot be saved.
    /// </summary>
    private void ShowUnmodifiedState()
    {
        if (returnDefinitionOnly)
        {
            return;
        }
        okButton.Enabled = false;
        this.Text = string.Format(UiText.ReportEditorTitleFormat(), reportDefinition.GetTitle());
    }

    /// <summary>
    /// Central refresh used by text edits and by MarkModified. It does nothing while loading or in
    /// definition-only mode, where OK stays enabled as the constructor left it.
    /// </summary>
    private void UpdateModifiedState()
    {
        if (isLoading)
        {
            return;
        }
        if (returnDefinitionOnly)
        {
            return;
        }
        if (HasChanges())
        {
            ShowModifiedState();
            return;
        }
        ShowUnmodifiedState();
    }

    /// <summary>
    /// Title edits only refresh the state instead of calling MarkModified, so HasChanges can
    /// compare the text with the stored title and fall back to unmodified.
    /// </summary>
    private void OnTitleTextChanged(object sender, EventArgs args)
    {
        UpdateModifiedState();
    }

    /// <summary>
    /// Checks the whole editor in a fixed order and stops at the first problem: it shows the
    /// message, selects the tab and, where there is one, moves the current cell to the offending
    /// cell. Returns true only when every rule passes; BuildDefinition relies on that, since it
    /// casts cell values without null checks.
    /// </summary>
    private bool ValidateInput()
    {
        // The period grid lets the user add rows, so its last row is the new-row placeholder; a
        // count of 0 or 1 means there is no real period.
        if (periodsGrid.Rows.Count == 0 || periodsGrid.Rows.Count == 1)
        {
            AppContext.ShowError(UiText.ReportNoPeriods());
            tabControl.SelectedTab = periodsTab;
            return false;
        }
        // Each real period needs a non-empty name and a chosen type; the placeholder row is
        // skipped.
        foreach (DataGridViewRow row in periodsGrid.Rows)
        {
            if (row.IsNewRow)
            {
                continue;
            }
            object name = row.Cells[periodNameColumn.Index].Value;
            if (name == null || string.IsNullOrEmpty(name.ToString()))
            {
                AppContext.ShowError(UiText.PeriodNameRequired());
                tabControl.SelectedTab = periodsTab;
                periodsGrid.CurrentCell = row.Cells[periodNameColumn.Index];
                return false;
            }
            if (row.Cells[periodTypeColumn.Index].Value == null)
            {
                AppContext.ShowError(UiText.PeriodTypeRequired());
                tabControl.SelectedTab = periodsTab;
                periodsGrid.CurrentCell = row.Cells[periodTypeColumn.Index];
                return false;
            }
        }

        // Same placeholder rule for the column grid: one row or none means no real column.
        if (columnsGrid.Rows.Count == 0 || columnsGrid.Rows.Count == 1)
        {
            AppContext.ShowError(UiText.ReportNoColumns());
            tabControl.SelectedTab = columnsTab;
            return false;
        }
        // Used as a set of period rows referenced by at least one column; the string value is
        // never read. It is filled during the column loop and checked against the period grid
        // afterwards.
        Dictionary<DataGridViewRow, string> usedPeriods = new Dictionary<DataGridViewRow, string>();
        bool isFirstColumn = true;
        foreach (DataGridViewRow row in columnsGrid.Rows)
        {
            if (row.IsNewRow)
            {
                continue;
            }
            // Only the first real column is checked for the two lock flags, and either flag set
            // there is an error. Check cells that were never touched hold null and count as
            // unchecked.
            if (isFirstColumn)
            {
                object lockedValue = row.Cells[columnLockedColumn.Index].Value;
                if (lockedValue != null && (bool)lockedValue)
                {
                    AppContext.ShowError(UiText.FirstColumnLockedError());
                    tabControl.SelectedTab = columnsTab;
                    columnsGrid.CurrentCell = row.Cells[columnLockedColumn.Index];
                    return false;
                }
                object lockedClosedValue = row.Cells[columnLockedClosedColumn.Index].Value;
                if (lockedClosedValue != null && (bool)lockedClosedValue)
                {
                    AppContext.ShowError(UiText.FirstColumnLockedClosedError());
                    tabControl.SelectedTab = columnsTab;
                    columnsGrid.CurrentCell = row.Cells[columnLockedClosedColumn.Index];
                    return false;
                }
                isFirstColumn = false;
            }
            object title = row.Cells[columnTitleColumn.Index].Value;
            if (title == null || string.IsNullOrEmpty(title.ToString()))
            {
                AppContext.ShowError(UiText.ColumnTitleRequired());
                tabControl.SelectedTab = columnsTab;
                columnsGrid.CurrentCell = row.Cells[columnTitleColumn.Index];
                return false;
            }
            // The period cell holds a period grid row; a null value or any other type means no
            // period was chosen.
            DataGridViewRow periodRow = row.Cells[columnPeriodColumn.Index].Value as DataGridViewRow;
            if (periodRow == null)
            {
                AppContext.ShowError(UiText.ColumnPeriodRequired());
                tabControl.SelectedTab = columnsTab;
                columnsGrid.CurrentCell = row.Cells[columnPeriodColumn.Index];
                return false;
            }
            usedPeriods[periodRow] = null;
            object typeValue = row.Cells[columnTypeColumn.Index].Value;
            if (typeValue == null)
            {
                AppContext.ShowError(UiText.ColumnTypeRequired());
                tabControl.SelectedTab = columnsTab;
                columnsGrid.CurrentCell = row.Cells[columnTypeColumn.Index];
                return false;
            }
            // A month plan column needs a period whose type is neither a single date nor a date
            // range, so Month, Year and MonthRange pass. The period row's type cell was already
            // checked for null in the period loop above.
            if ((TortaRo.Common.ReportColumnType)typeValue == TortaRo.Common.ReportColumnType.MonthPlan)
            {
                TortaRo.Common.PeriodType periodType = (TortaRo.Common.PeriodType)periodRow.Cells[periodTypeColumn.Index].Value;
                if (periodType == TortaRo.Common.PeriodType.Date || periodType == TortaRo.Common.PeriodType.DateRange)
                {
                    AppContext.ShowError(UiText.MonthPlanNeedsMonthPeriod());
                    tabControl.SelectedTab = columnsTab;
                    columnsGrid.CurrentCell = row.Cells[columnTypeColumn.Index];
                    return false;
                }
            }
            object segmentationValue = row.Cells[columnSegmentationColumn.Index].Value;
            if (segmentationValue == null)
            {
                AppContext.ShowError(UiText.ColumnSegmentationRequired());
                tabControl.SelectedTab = columnsTab;
                columnsGrid.CurrentCell = row.Cells[columnSegmentationColumn.Index];
                return false;
            }
            // A segmented column is accepted only when it is the report's only real column. With
            // two real columns and either of them segmented, the count below reaches 2 and
            // validation fails.
            if ((TortaRo.Common.ReportColumnSegmentationType)segmentationValue != TortaRo.Common.ReportColumnSegmentationType.NoSegmentation)
            {
                int columnCount = 0;
                foreach (DataGridViewRow otherRow in columnsGrid.Rows)
                {
                    if (!otherRow.IsNewRow)
                    {
                        columnCount++;
                    }
                }
                if (columnCount > 1)
                {
                    AppContext.ShowError(UiText.SegmentationColumnsError());
                    tabControl.SelectedTab = columnsTab;
                    columnsGrid.CurrentCell = row.Cells[columnSegmentationColumn.Index];
                    return false;
                }
            }
        }

        // Every real period has to be used by at least one column; the first unused one is
        // reported and selected.
        foreach (DataGridViewRow row in periodsGrid.Rows)
        {
            if (!row.IsNewRow && !usedPeriods.ContainsKey(row))
            {
                AppContext.ShowError(UiText.PeriodNotUsed());
                tabControl.SelectedTab = periodsTab;
                periodsGrid.CurrentCell = row.Cells[periodNameColumn.Index];
                return false;
            }
        }

        // The selected-libraries grid has no placeholder row, so zero rows means no library was
        // chosen.
        if (selectedLibrariesGrid.Rows.Count == 0)
        {
            AppContext.ShowError(UiText.ReportNoLibraries());
            tabControl.SelectedTab = librariesTab;
            return false;
        }
        // Combining the empty primary level with the in-holding or not-in-holding filter is
        // rejected; the message is built from the two option names and the contractor tab is
        // selected.
        SelectionMode2 primaryLevel = (SelectionMode2)primaryLevelComboBox.SelectedValue;
        SelectionMode holdingMode = (SelectionMode)holdingComboBox.SelectedValue;
        if (primaryLevel == SelectionMode2.SelectEmpty)
        {
            if (holdingMode == SelectionMode.SelectInHolding)
            {
                AppContext.ShowError(string.Format(UiText.EmptyLevelHoldingErrorFormat(), UiText.ContractorEmptyOption(), UiText.InHoldingOption()));
                tabControl.SelectedTab = contractorTab;
                return false;
            }
            if (holdingMode == SelectionMode.SelectNotInHolding)
            {
                AppContext.ShowError(string.Format(UiText.EmptyLevelHoldingErrorFormat(), UiText.ContractorEmptyOption(), UiText.NotInHoldingOption()));
                tabControl.SelectedTab = contractorTab;
                return false;
            }
        }
        // GetLibraryPosition returns -1 when the company library is not selected. Position 0 is
        // allowed and any later position is an error, so company can only come first.
        int companyPosition = GetLibraryPosition(ColumnKind.Company);
        if (companyPosition > 0)
        {
            AppContext.ShowError(UiText.CompanyLibraryNotFirstError());
            tabControl.SelectedTab = librariesTab;
            return false;
        }
        // Any total mode other than None requires exactly one real column and the account library,
        // placed first, or second right after company. For example, Company, Account, Budget
        // passes, while Budget, Account fails with the position error.
        TotalMode totalMode = (TotalMode)totalModeComboBox.SelectedValue;
        if (totalMode != TotalMode.None)
        {
            int columnCount = 0;
            foreach (DataGridViewRow row in columnsGrid.Rows)
            {
                if (!row.IsNewRow)
                {
                    columnCount++;
                }
            }
            if (columnCount > 1)
            {
                AppContext.ShowError(UiText.ProgressiveTotalColumnsError());
                tabControl.SelectedTab = columnsTab;
                return false;
            }
            int accountPosition = GetLibraryPosition(ColumnKind.Acount);
            if (accountPosition < 0)
            {
                AppContext.ShowError(UiText.ProgressiveTotalAccountMissingError());
                tabControl.SelectedTab = librariesTab;
                return false;
            }
            if (companyPosition == 0)
            {
                if (accountPosition != 1)
                {
                    AppContext.ShowError(UiText.ProgressiveTotalAccountPositionError());
                    tabControl.SelectedTab = librariesTab;
                    return false;
                }
            }
            else if (accountPosition != 0)
            {
                AppContext.ShowError(UiText.ProgressiveTotalAccountPositionError());
                tabControl.SelectedTab = librariesTab;
                return false;
            }
            // The progressive total also requires all three option combos to be set to select all,
            // and the all-selected boxes for FRC, budget, FMA, contractor and project to be
            // ticked; the account and company boxes are not tested here.
            SelectionMode2 secondaryLevel = (SelectionMode2)secondaryLevelComboBox.SelectedValue;
            if (primaryLevel != SelectionMode2.SelectAll || holdingMode != SelectionMode.SelectAll || secondaryLevel != SelectionMode2.SelectAll)
            {
                AppContext.ShowError(UiText.ProgressiveTotalLevelsError());
                tabControl.SelectedTab = optionsTab;
                return false;
            }
            if (!frcCheckBox.Checked)
            {
                AppContext.ShowError(UiText.ProgressiveTotalFrcError());
                tabControl.SelectedTab = frcTab;
                return false;
            }
            if (!budgetCheckBox.Checked)
            {
                AppContext.ShowError(UiText.ProgressiveTotalBudgetError());
                tabControl.SelectedTab = budgetTab;
                return false;
            }
            if (!fmaCheckBox.Checked)
            {
                AppContext.ShowError(UiText.ProgressiveTotalFmaError());
                tabControl.SelectedTab = fmaTab;
                return false;
            }
            if (!contractorCheckBox.Checked)
            {
                AppContext.ShowError(UiText.ProgressiveTotalContractorError());
                tabControl.SelectedTab = contractorTab;
                return false;
            }
            if (!projectCheckBox.Checked)
            {
                AppContext.ShowError(UiText.ProgressiveTotalProjectError());
                tabControl.SelectedTab = projectTab;
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Turns the controls into a new ReportDefinition, or returns null when validation fails. Each
    /// library's options carry its all-selected flag, its position in the selected grid (-1 if
    /// absent) and its group flag. Periods and columns are renumbered from 0 in grid order, so a
    /// column refers to its period by that new index and not by any id loaded earlier.
    /// </summary>
    private ReportDefinition BuildDefinition()
    {
        if (!ValidateInput())
        {
            return null;
        }
        ColumnOptions frcOptions = new ColumnOptions(frcCheckBox.Checked, GetLibraryPosition(ColumnKind.FrcColumn), frcGroupCheckBox.Checked);
        ColumnOptions budgetOptions = new ColumnOptions(budgetCheckBox.Checked, GetLibraryPosition(ColumnKind.Budget), budgetGroupCheckBox.Checked);
        ColumnOptions fmaOptions = new ColumnOptions(fmaCheckBox.Checked, GetLibraryPosition(ColumnKind.FmaColumn), fmaGroupCheckBox.Checked);
        ColumnOptions contractorOptions = new ColumnOptions(contractorCheckBox.Checked, GetLibraryPosition(ColumnKind.Contractor), contractorGroupCheckBox.Checked);
        ColumnOptions projectOptions = new ColumnOptions(projectCheckBox.Checked, GetLibraryPosition(ColumnKind.Project), projectGroupCheckBox.Checked);
        ColumnOptions accountOptions = new ColumnOptions(accountCheckBox.Checked, GetLibraryPosition(ColumnKind.Acount), accountGroupCheckBox.Checked);
        ColumnOptions companyOptions = new ColumnOptions(companyCheckBox.Checked, GetLibraryPosition(ColumnKind.Company), companyGroupCheckBox.Checked);

        // The array size leaves out the placeholder row, and the loop skips that row, so exactly
        // Rows.Count - 1 slots are filled.
        ColumnInfo[] periods = new ColumnInfo[periodsGrid.Rows.Count - 1];
        int periodIndex = 0;
        Dictionary<DataGridViewRow, int> periodIndexes = new Dictionary<DataGridViewRow, int>();
        foreach (DataGridViewRow row in periodsGrid.Rows)
        {
            if (!row.IsNewRow)
            {
                // The unchecked ToString and enum cast rely on ValidateInput having rejected empty
                // names and types.
                periods[periodIndex] = new ColumnInfo(periodIndex, row.Cells[periodNameColumn.Index].Value.ToString(), ColumnInfo.ToPeriodValue((TortaRo.Common.PeriodType)row.Cells[periodTypeColumn.Index].Value));
                // Records the index given to each period row so that columns can be translated
                // below; if the second real period row gets index 1, every column pointing at that
                // row gets period position 1.
                periodIndexes[row] = periodIndex;
                periodIndex++;
            }
        }

        ReportColumnInfo[] columns = new ReportColumnInfo[columnsGrid.Rows.Count - 1];
        int columnIndex = 0;
        foreach (DataGridViewRow row in columnsGrid.Rows)
        {
            if (!row.IsNewRow)
            {
                // Indexing the dictionary directly relies on ValidateInput: every real column has
                // a period row, and that row is a real period row numbered above.
                int periodPosition = periodIndexes[(DataGridViewRow)row.Cells[columnPeriodColumn.Index].Value];
                bool locked = false;
                // The lock flags stay false when the check cell was never touched and holds null.
                object lockedValue = row.Cells[columnLockedColumn.Index].Value;
                if (lockedValue != null)
                {
                    locked = (bool)lockedValue;
                }
                bool lockedClosed = false;
                object lockedClosedValue = row.Cells[columnLockedClosedColumn.Index].Value;
                if (lockedClosedValue != null)
                {
                    lockedClosed = (bool)lockedClosedValue;
                }
                columns[columnIndex] = new ReportColumnInfo(columnIndex, row.Cells[columnTitleColumn.Index].Value.ToString(), periodPosition, ReportColumnInfo.ToColumnTypeValue((TortaRo.Common.ReportColumnType)row.Cells[columnTypeColumn.Index].Value), locked, lockedClosed, (TortaRo.Common.ReportColumnSegmentationType)row.Cells[columnSegmentationColumn.Index].Value);
                columnIndex++;
            }
        }

        // Selections are read from all seven selectors, including those whose tabs were removed
        // for the current mode.
        ItemSelectorControl.SelectionResult frcSelection = frcSelector.GetSelection();
        ItemSelectorControl.SelectionResult budgetSelection = budgetSelector.GetSelection();
        ItemSelectorControl.SelectionResult fmaSelection = fmaSelector.GetSelection();
        ItemSelectorControl.SelectionResult contractorSelection = contractorSelector.GetSelection();
        ItemSelectorControl.SelectionResult projectSelection = projectSelector.GetSelection();
        ItemSelectorControl.SelectionResult accountSelection = accountSelector.GetSelection();
        ItemSelectorControl.SelectionResult companySelection = companySelector.GetSelection();
        // The kind is copied from the loaded definition, the folder id and caption come from the
        // picker, and the holding-mode flag is read from the application context at build time.
        return new ReportDefinition(
            reportDefinition.GetKind(),
            titleTextBox.Text,
            folderPicker.GetSelectedId(),
            folderPicker.GetText(),
            descriptionTextBox.Text,
            frcOptions,
            budgetOptions,
            fmaOptions,
            contractorOptions,
            projectOptions,
            periods,
            columns,
            frcSelection.SelectedFolderIds,
            frcSelection.SelectedItemIds,
            budgetSelection.SelectedFolderIds,
            budgetSelection.SelectedItemIds,
            fmaSelection.SelectedFolderIds,
            fmaSelection.SelectedItemIds,
            contractorSelection.SelectedFolderIds,
            contractorSelection.SelectedItemIds,
            projectSelection.SelectedFolderIds,
            projectSelection.SelectedItemIds,
            accountOptions,
            accountSelection.SelectedFolderIds,
            accountSelection.SelectedItemIds,
            (SelectionMode2)primaryLevelComboBox.SelectedValue,
            (SelectionMode2)secondaryLevelComboBox.SelectedValue,
            (SelectionMode)holdingComboBox.SelectedValue,
            (TotalMode)totalModeComboBox.SelectedValue,
            companySelection.SelectedFolderIds,
            companySelection.SelectedItemIds,
            companyOptions,
            AppContext.IsHoldingMode());
    }

    /// <summary>
    /// Validates and builds the definition, sends it through DelegateBridge, and on a Success code
    /// notifies the application that the report changed and informs the user. Returns false on a
    /// validation failure or a server error, after showing the server's description, which keeps
    /// the dialog open in OnOkClick and makes the FormClosing handler cancel the close.
    /// </summary>
    private bool SaveDefinition()
    {
        ReportDefinition definition = BuildDefinition();
        if (definition == null)
        {
            return false;
        }
        ScalarNode result = DelegateBridge.ConvertReportLayoutRecordToScalarNode(new ReportLayoutRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), definition));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        AppContext.NotifyReportChanged(definition.GetKind());
        AppContext.ShowInfo(UiText.ReportSaved());
        return true;
    }

    /// <summary>
    /// In definition-only mode OK only validates and closes with OK, and ShowEditReport then builds
    /// the definition itself. Otherwise the form closes only after a successful save, with isSaved
    /// set first so that FormClosing does not prompt.
    /// </summary>
    private void OnOkClick(object sender, EventArgs args)
    {
        if (returnDefinitionOnly)
        {
            if (!ValidateInput())
            {
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
            return;
        }
        if (SaveDefinition())
        {
            isSaved = true;
            DialogResult = DialogResult.OK;
            Close();
        }
    }

    /// <summary>
    /// Centres two stacked buttons in a panel while keeping their vertical gap. With the period
    /// buttons: a 64 x 382 panel and 38 x 36 buttons at tops 104 and 155 give left (64 - 38) / 2 =
    /// 13, gap 155 - 104 - 36 = 15, total 36 * 2 + 15 = 87, top (382 - 87) / 2 = 147 and second top
    /// 147 + 36 + 15 = 198.
    /// </summary>
    private void CenterButtons(Panel panel, Button firstButton, Button secondButton)
    {
        int left = (panel.Width - firstButton.Width) / 2;
        firstButton.Left = left;
        secondButton.Left = left;
        // The gap is read from the positions before anything moves, so repeated calls on each
        // resize keep it unchanged.
        int gap = secondButton.Top - firstButton.Top - firstButton.Height;
        int totalHeight = firstButton.Height * 2 + gap;
        int top = (panel.Height - totalHeight) / 2;
        firstButton.Top = top;
        secondButton.Top = top + firstButton.Height + gap;
    }

    /// <summary>
    /// Called on form load and whenever the period move panel is resized.
    /// </summary>
    private void CenterPeriodButtons()
    {
        CenterButtons(periodsMovePanel, periodUpButton, periodDownButton);
    }

    private void CenterColumnButtons()
    {
        CenterButtons(columnsMovePanel, columnUpButton, columnDownButton);
    }

    /// <summary>
    /// Enables the move and delete buttons of a grid whose last row is the new-row placeholder.
    /// Delete is off on the placeholder; up is off on the first row and on the placeholder; down is
    /// off on the placeholder and on the last real row, which cannot pass it. With three real rows,
    /// row 0 can only go down and row 2 only up; with no current cell all three are off.
    /// </summary>
    private void UpdateMoveButtons(DataGridView grid, Button upButton, Button downButton, ToolStripButton deleteButton)
    {
        if (grid.CurrentCell == null)
        {
            upButton.Enabled = false;
            downButton.Enabled = false;
            deleteButton.Enabled = false;
            return;
        }
        int rowIndex = grid.CurrentCell.RowIndex;
        deleteButton.Enabled = rowIndex != grid.Rows.Count - 1;
        upButton.Enabled = !(rowIndex == 0 || rowIndex == grid.Rows.Count - 1);
        downButton.Enabled = !(rowIndex == grid.Rows.Count - 1 || rowIndex == grid.Rows.Count - 2);
    }

    private void UpdateColumnButtons()
    {
        UpdateMoveButtons(columnsGrid, columnUpButton, columnDownButton, columnDeleteButton);
    }

    private void UpdatePeriodButtons()
    {
        UpdateMoveButtons(periodsGrid, periodUpButton, periodDownButton, periodDeleteButton);
    }

    /// <summary>
    /// Keeps the up and down buttons centred as the panel is resized.
    /// </summary>
    private void OnPeriodsMovePanelResize(object sender, EventArgs args)
    {
        CenterPeriodButtons();
    }

    /// <summary>
    /// Collects the column rows whose period cell references the given period row and empties those
    /// cells. It is called before a period row is moved, because the move replaces the row object;
    /// clearing first leaves no cell pointing at a row that is about to be removed, and
    /// ReattachColumnsToPeriod then points them at the replacement.
    /// </summary>
    private List<DataGridViewRow> DetachColumnsFromPeriod(DataGridViewRow periodRow)
    {
        List<DataGridViewRow> linkedColumns = new List<DataGridViewRow>();
        foreach (DataGridViewRow row in columnsGrid.Rows)
        {
            if (row.IsNewRow)
            {
                continue;
            }
            DataGridViewRow linkedPeriod = row.Cells[columnPeriodColumn.Index].Value as DataGridViewRow;
            // Cell values are compared by reference, so only columns pointing at this exact row
            // instance are collected.
            if (linkedPeriod != null && linkedPeriod == periodRow)
            {
                linkedColumns.Add(row);
                row.Cells[columnPeriodColumn.Index].Value = null;
            }
        }
        return linkedColumns;
    }

    /// <summary>
    /// Refreshes the combo list from the current period rows first, so that the replacement row is
    /// one of the choices, and then assigns it to every column that pointed at the moved period.
    /// </summary>
    private void ReattachColumnsToPeriod(List<DataGridViewRow> linkedColumns, DataGridViewRow periodRow)
    {
        columnPeriodColumn.DataSource = GetPeriodItems();
        foreach (DataGridViewRow row in linkedColumns)
        {
            row.Cells[columnPeriodColumn.Index].Value = periodRow;
        }
    }

    /// <summary>
    /// Keeps the move and delete buttons in step with the current period cell.
    /// </summary>
    private void OnPeriodsSelectionChanged(object sender, EventArgs args)
    {
        UpdatePeriodButtons();
    }

    /// <summary>
    /// Shared by the combo editors of both grids, so a value picked from a drop-down list counts as
    /// a change as soon as the selection moves.
    /// </summary>
    private void OnComboValueChanged(object sender, EventArgs args)
    {
        MarkModified();
    }

    /// <summary>
    /// Deletes the current period after confirmation. Nothing happens without a current cell or on
    /// the placeholder row, and a period still referenced by any column is kept: the user is shown
    /// the title of the first such column instead.
    /// </summary>
    private void DeletePeriod()
    {
        if (periodsGrid.CurrentCell == null)
        {
            return;
        }
        if (periodsGrid.CurrentCell.RowIndex == periodsGrid.Rows.Count - 1)
        {
            return;
        }
        DataGridViewRow periodRow = periodsGrid.CurrentCell.OwningRow;
        foreach (DataGridViewRow row in columnsGrid.Rows)
        {
            // The comparison is by reference against the period row itself, the same value the
            // column combo stores.
            if (row.Cells[columnPeriodColumn.Index].Value == periodRow)
            {
                object title = row.Cells[columnTitleColumn.Index].Value;
                AppContext.ShowInfo(string.Format(UiText.PeriodInUseFormat(), title != null ? title.ToString() : string.Empty));
                return;
            }
        }
        if (AppContext.AskYesNo(UiText.ConfirmDeletePeriod()) == DialogResult.Yes)
        {
            periodsGrid.Rows.RemoveAt(periodRow.Index);
            MarkModified();
        }
    }

    /// <summary>
    /// Copies the period grid to the clipboard under a title built from the stored report title.
    /// </summary>
    private void OnPeriodPreviewClick(object sender, EventArgs args)
    {
        ClipboardHelper.CopyGrid(periodsGrid, string.Format(UiText.PeriodsPrintTitleFormat(), reportDefinition.GetTitle()));
    }

    private void OnPeriodPrintClick(object sender, EventArgs args)
    {
        AppContext.PrintGrid(periodsGrid, string.Format(UiText.PeriodsPrintTitleFormat(), reportDefinition.GetTitle()));
    }

    /// <summary>
    /// Keyboard shortcuts for the period grid: Delete removes the current period with the checks of
    /// DeletePeriod, Ctrl+F opens the grid search, Ctrl+P prints and Ctrl+X copies the grid to the
    /// clipboard.
    /// </summary>
    private void OnPeriodsKeyDown(object sender, KeyEventArgs args)
    {
        if (args.KeyCode == Keys.Delete)
        {
            DeletePeriod();
        }
        if (args.Control && args.KeyCode == Keys.F)
        {
            GridFinder.Show(periodsGrid);
        }
        if (args.Control && args.KeyCode == Keys.P)
        {
            AppContext.PrintGrid(periodsGrid, string.Format(UiText.PeriodsPrintTitleFormat(), reportDefinition.GetTitle()));
        }
        if (args.Control && args.KeyCode == Keys.X)
        {
            ClipboardHelper.CopyGrid(periodsGrid, string.Format(UiText.PeriodsPrintTitleFormat(), reportDefinition.GetTitle()));
        }
    }

    /// <summary>
    /// A new period row counts as a change; rows added while loading are ignored by MarkModified.
    /// </summary>
    private void OnPeriodsRowsAdded(object sender, DataGridViewRowsAddedEventArgs args)
    {
        MarkModified();
    }

    /// <summary>
    /// Edits to a period's name or type count as changes, except during loading.
    /// </summary>
    private void OnPeriodsCellValueChanged(object sender, DataGridViewCellEventArgs args)
    {
        MarkModified();
    }

    private void OnColumnsMovePanelResize(object sender, EventArgs args)
    {
        CenterColumnButtons();
    }

    /// <summary>
    /// Moves the current column one row up by inserting a copy of its six cell values above it and
    /// removing the original. The row at index 2 is copied to index 1, the original shifts to 3 and
    /// is removed, leaving the copy at 1, which becomes current. Cells are copied by position, so
    /// the order must match the grid's six columns.
    /// </summary>
    private void OnColumnUpClick(object sender, EventArgs args)
    {
        if (columnsGrid.CurrentCell == null)
        {
            return;
        }
        // The first row cannot go up, and the placeholder row cannot move at all.
        if (columnsGrid.CurrentCell.RowIndex == 0 || columnsGrid.CurrentCell.RowIndex == columnsGrid.Rows.Count - 1)
        {
            return;
        }
        DataGridViewRow row = columnsGrid.CurrentCell.OwningRow;
        int newIndex = row.Index - 1;
        columnsGrid.Rows.Insert(newIndex, new object[] { row.Cells[0].Value, row.Cells[1].Value, row.Cells[2].Value, row.Cells[3].Value, row.Cells[4].Value, row.Cells[5].Value });
        columnsGrid.Rows.Remove(row);
        columnsGrid.CurrentCell = columnsGrid.Rows[newIndex].Cells[0];
        UpdateColumnButtons();
        MarkModified();
    }

    /// <summary>
    /// For the type, period and segmentation combos, one click starts editing and opens the
    /// drop-down list. The period list is rebuilt just before, so that it matches the current
    /// period rows.
    /// </summary>
    private void OnColumnsCellClick(object sender, DataGridViewCellEventArgs args)
    {
        if (args.ColumnIndex == columnTypeColumn.Index || args.ColumnIndex == columnPeriodColumn.Index || args.ColumnIndex == columnSegmentationColumn.Index)
        {
            if (args.RowIndex >= 0)
            {
                columnsGrid.BeginEdit(true);
                if (columnsGrid.EditingControl != null)
                {
                    if (args.ColumnIndex == columnPeriodColumn.Index)
                    {
                        columnPeriodColumn.DataSource = GetPeriodItems();
                    }
                    ComboBox comboBox = (ComboBox)columnsGrid.EditingControl;
                    // The editing combo is reused by the grid, so the change handler is attached
                    // only on the first edit.
                    if (!columnComboHooked)
                    {
                        comboBox.SelectedValueChanged += new EventHandler(OnComboValueChanged);
                        columnComboHooked = true;
                    }
                    comboBox.DroppedDown = true;
                }
            }
        }
    }

    /// <summary>
    /// Deletes the current column after confirmation; the placeholder row and a missing current
    /// cell are ignored. There is no dependency check, since no other row refers to column rows.
    /// </summary>
    private void DeleteColumn()
    {
        if (columnsGrid.CurrentCell == null)
        {
            return;
        }
        if (columnsGrid.CurrentCell.RowIndex == columnsGrid.Rows.Count - 1)
        {
            return;
        }
        if (AppContext.AskYesNo(UiText.ConfirmDeleteColumn()) != DialogResult.Yes)
        {
            return;
        }
        columnsGrid.Rows.RemoveAt(columnsGrid.CurrentCell.RowIndex);
        MarkModified();
    }

    private void OnColumnPageSetupClick(object sender, EventArgs args)
    {
        AppContext.PrintGridPreview(columnsGrid, string.Format(UiText.ColumnsPrintTitleFormat(), reportDefinition.GetTitle()));
    }

    /// <summary>
    /// When the user starts a new column row, the row just above the new placeholder, at index
    /// Count - 2, gets NoSegmentation so its segmentation cell is not left empty. During loading
    /// this default is skipped, since the loaders set segmentation themselves.
    /// </summary>
    private void OnColumnsRowsAdded(object sender, DataGridViewRowsAddedEventArgs args)
    {
        MarkModified();
        if (isLoading)
        {
            return;
        }
        columnsGrid.Rows[columnsGrid.Rows.Count - 2].Cells[columnSegmentationColumn.Index].Value = TortaRo.Common.ReportColumnSegmentationType.NoSegmentation;
    }

    /// <summary>
    /// Any cell edit in the column grid counts as a change, except during loading.
    /// </summary>
    private void OnColumnsCellValueChanged(object sender, DataGridViewCellEventArgs args)
    {
        MarkModified();
    }

    /// <summary>
    /// Adds one row per library to the left-hand grid and keeps the ColumnKind in the row's Tag;
    /// the Tag, not the text, identifies the library everywhere else. Company is added only in
    /// holding mode, so outside it GetLibraryPosition(Company) stays -1.
    /// </summary>
    private void FillAvailableLibraries()
    {
        int rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.FrcLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.FrcColumn;
        rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.BudgetLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.Budget;
        rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.FmaLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.FmaColumn;
        rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.ContractorLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.Contractor;
        rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.ProjectLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.Project;
        rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.AccountLibraryTitle() });
        availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.Acount;
        if (AppContext.IsHoldingMode())
        {
            rowIndex = availableLibrariesGrid.Rows.Add(new object[] { UiText.CompanyLibraryTitle() });
            availableLibrariesGrid.Rows[rowIndex].Tag = ColumnKind.Company;
        }
    }

    /// <summary>
    /// Moves the row with the given kind from the available grid to the end of the selected grid. A
    /// kind that is not in the available grid is ignored, so calling this in sorted order builds
    /// the selected list without duplicates.
    /// </summary>
    private void SelectLibrary(ColumnKind kind)
    {
        int foundIndex = -1;
        for (int i = 0; i < availableLibrariesGrid.Rows.Count; i++)
        {
            object tag = availableLibrariesGrid.Rows[i].Tag;
            if (tag != null && (ColumnKind)tag == kind)
            {
                foundIndex = i;
                break;
            }
        }
        if (foundIndex < 0)
        {
            return;
        }
        DataGridViewRow row = availableLibrariesGrid.Rows[foundIndex];
        object rowTag = row.Tag;
        // Adding by values copies only the cell text; the Tag is copied separately so that the
        // library can still be identified.
        int newIndex = selectedLibrariesGrid.Rows.Add(new object[] { row.Cells[0].Value });
        selectedLibrariesGrid.Rows[newIndex].Tag = rowTag;
        availableLibrariesGrid.Rows.Remove(row);
    }

    /// <summary>
    /// Index of the kind in the selected grid, which is its position in the report, or -1 when it
    /// is not selected. Validation, BuildDefinition and templates all use this value.
    /// </summary>
    private int GetLibraryPosition(ColumnKind kind)
    {
        for (int i = 0; i < selectedLibrariesGrid.Rows.Count; i++)
        {
            object tag = selectedLibrariesGrid.Rows[i].Tag;
            if (tag != null && (ColumnKind)tag == kind)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Called on load and whenever the transfer panel is resized.
    /// </summary>
    private void CenterTransferButtons()
    {
        CenterButtons(transferPanel, addLibraryButton, removeLibraryButton);
    }

    private void CenterOrderButtons()
    {
        CenterButtons(orderPanel, libraryUpButton, libraryDownButton);
    }

    /// <summary>
    /// The selected grid has no placeholder row, so only the first and last real rows limit
    /// movement.
    /// </summary>
    private void UpdateOrderButtons()
    {
        if (selectedLibrariesGrid.CurrentCell == null)
        {
            libraryUpButton.Enabled = false;
            libraryDownButton.Enabled = false;
            return;
        }
        libraryUpButton.Enabled = selectedLibrariesGrid.CurrentCell.RowIndex != 0;
        libraryDownButton.Enabled = selectedLibrariesGrid.CurrentCell.RowIndex != selectedLibrariesGrid.Rows.Count - 1;
    }

    /// <summary>
    /// Each transfer button is enabled only while its source grid has a current cell; an emptied
    /// grid has none, so its button turns off.
    /// </summary>
    private void UpdateTransferButtons()
    {
        addLibraryButton.Enabled = availableLibrariesGrid.CurrentCell != null;
        removeLibraryButton.Enabled = selectedLibrariesGrid.CurrentCell != null;
    }

    /// <summary>
    /// Called when the selection changes in either library grid, after each transfer or move, when
    /// the libraries tab is selected and on form load.
    /// </summary>
    private void UpdateLibraryButtons()
    {
        UpdateOrderButtons();
        UpdateTransferButtons();
    }

    /// <summary>
    /// Moves the current selected library back to the end of the available list, keeping its Tag.
    /// </summary>
    private void OnRemoveLibraryClick(object sender, EventArgs args)
    {
        if (selectedLibrariesGrid.CurrentCell == null)
        {
            return;
        }
        DataGridViewRow row = selectedLibrariesGrid.CurrentCell.OwningRow;
        object kind = row.Tag;
        int newIndex = availableLibrariesGrid.Rows.Add(new object[] { row.Cells[0].Value });
        availableLibrariesGrid.Rows[newIndex].Tag = kind;
        selectedLibrariesGrid.Rows.Remove(row);
        UpdateLibraryButtons();
        MarkModified();
    }

    /// <summary>
    /// Moves the current library up by inserting a copy above it and removing the original. At
    /// index 2 the copy goes to 1, the original shifts to 3 and is removed, and the copy becomes
    /// current. The Tag is copied because inserting by values does not carry it over.
    /// </summary>
    private void OnLibraryUpClick(object sender, EventArgs args)
    {
        if (selectedLibrariesGrid.CurrentCell == null)
        {
            return;
        }
        if (selectedLibrariesGrid.CurrentCell.RowIndex == 0)
        {
            return;
        }
        DataGridViewRow row = selectedLibrariesGrid.CurrentCell.OwningRow;
        object kind = row.Tag;
        int newIndex = row.Index - 1;
        selectedLibrariesGrid.Rows.Insert(newIndex, new object[] { row.Cells[0].Value });
        selectedLibrariesGrid.Rows[newIndex].Tag = kind;
        selectedLibrariesGrid.Rows.Remove(row);
        selectedLibrariesGrid.CurrentCell = selectedLibrariesGrid.Rows[newIndex].Cells[0];
        UpdateLibraryButtons();
        MarkModified();
    }

    /// <summary>
    /// Moves the current library down: inserting at Index + 2 places the copy after the next row,
    /// and removing the original shifts it back by one, so it ends at newIndex - 1. With three rows
    /// and the current row at 0, the copy is inserted at 2, the original is removed and the copy
    /// ends at 1.
    /// </summary>
    private void OnLibraryDownClick(object sender, EventArgs args)
    {
        if (selectedLibrariesGrid.CurrentCell == null)
        {
            return;
        }
        if (selectedLibrariesGrid.CurrentCell.RowIndex == selectedLibrariesGrid.Rows.Count - 1)
        {
            return;
        }
        DataGridViewRow row = selectedLibrariesGrid.CurrentCell.OwningRow;
        object kind = row.Tag;
        int newIndex = row.Index + 2;
        selectedLibrariesGrid.Rows.Insert(newIndex, new object[] { row.Cells[0].Value });
        selectedLibrariesGrid.Rows[newIndex].Tag = kind;
        selectedLibrariesGrid.Rows.Remove(row);
        selectedLibrariesGrid.CurrentCell = selectedLibrariesGrid.Rows[newIndex - 1].Cells[0];
        UpdateLibraryButtons();
        MarkModified();
    }

    private void OnFmaCheckedChanged(object sender, EventArgs args)
    {
        MarkModified();
    }

    private void OnProjectCheckedChanged(object sender, EventArgs args)
    {
        MarkModified();
    }

    private void OnAccountCheckedChanged(object sender, EventArgs args)
    {
        MarkModified();
    }

    /// <summary>
    /// One routine both writes and reads a template, choosing the direction by IsCreatingNew. It
    /// covers the title, description, library check boxes, library order, option combos, periods
    /// and columns; the folder and the library item selections are not stored, and after a read all
    /// selections are cleared.
    /// </summary>
    private void ExchangeTemplate(XmlSettingsStore store)
    {
        // When writing, a text element holding SystemDefaults.GetCompositeKey() is added before
        // anything else.
        if (store.IsCreatingNew())
        {
            store.AddTextElement(ResourceStore.ResolveString(-415553274), SystemDefaults.GetCompositeKey());
        }
        // These Bind calls run in both directions with the same keys, while the sections below
        // branch on IsCreatingNew explicitly.
        store.BindTextBox(ResourceStore.ResolveString(-415625483), titleTextBox);
        store.BindTextBox(ResourceStore.ResolveString(-415502400), descriptionTextBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415621646), frcGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415502356), frcCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415621874), budgetGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415624138), budgetCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415621658), fmaGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415502337), fmaCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415621827), contractorGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415623962), contractorCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415622142), projectGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415624025), projectCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415502454), accountGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415624146), accountCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415621867), companyGroupCheckBox);
        store.BindCheckBox(ResourceStore.ResolveString(-415623971), companyCheckBox);

        // Writes each library's position in the selected grid, -1 when it is not selected; this is
        // the same representation the constructor reads from the definition's rule root ids.
        if (store.IsCreatingNew())
        {
            store.WriteInt(ResourceStore.ResolveString(-415502446), GetLibraryPosition(ColumnKind.FrcColumn));
            store.WriteInt(ResourceStore.ResolveString(-415502431), GetLibraryPosition(ColumnKind.Budget));
            store.WriteInt(ResourceStore.ResolveString(-415502413), GetLibraryPosition(ColumnKind.FmaColumn));
            store.WriteInt(ResourceStore.ResolveString(-415502782), GetLibraryPosition(ColumnKind.Contractor));
            store.WriteInt(ResourceStore.ResolveString(-415502744), GetLibraryPosition(ColumnKind.Project));
            store.WriteInt(ResourceStore.ResolveString(-415502725), GetLibraryPosition(ColumnKind.Acount));
            store.WriteInt(ResourceStore.ResolveString(-415502842), GetLibraryPosition(ColumnKind.Company));
        }
        else
        {
            // A read rebuilds both library grids from scratch: the available list is refilled and
            // the kinds are selected in ascending stored position. A missing key reads as -1 and
            // leaves that library unselected.
            availableLibrariesGrid.Rows.Clear();
            selectedLibrariesGrid.Rows.Clear();
            FillAvailableLibraries();
            ColumnEntry[] entries = new ColumnEntry[]
            {
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502446), -1), Kind = ColumnKind.FrcColumn },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502431), -1), Kind = ColumnKind.Budget },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502413), -1), Kind = ColumnKind.FmaColumn },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502782), -1), Kind = ColumnKind.Contractor },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502744), -1), Kind = ColumnKind.Project },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502725), -1), Kind = ColumnKind.Acount },
                new ColumnEntry { SortOrder = store.ReadInt(ResourceStore.ResolveString(-415502842), -1), Kind = ColumnKind.Company }
            };
            Array.Sort(entries, new Comparison<ColumnEntry>(CompareColumnEntries));
            for (int i = 0; i < entries.Length; i++)
            {
                if (entries[i].SortOrder >= 0)
                {
                    SelectLibrary(entries[i].Kind);
                }
            }
        }

        // The option combos are stored as the integer values of their enums; on a read the integer
        // is cast back to the enum and assigned as SelectedValue.
        if (store.IsCreatingNew())
        {
            store.SaveClampedInt(ResourceStore.ResolveString(-415502831), (int)(SelectionMode2)primaryLevelComboBox.SelectedValue, 0, 0, 2);
            store.SaveClampedInt(ResourceStore.ResolveString(-415502796), (int)(SelectionMode2)secondaryLevelComboBox.SelectedValue, 0, 0, 2);
            store.SaveClampedInt(ResourceStore.ResolveString(-415502628), (int)(SelectionMode)holdingComboBox.SelectedValue, 0, 0, 4);
            store.SaveClampedInt(ResourceStore.ResolveString(-415502594), (int)(TotalMode)totalModeComboBox.SelectedValue, 0, 0, 2);
        }
        else
        {
            primaryLevelComboBox.SelectedValue = (SelectionMode2)store.LoadClampedInt(ResourceStore.ResolveString(-415502831), 0, 0, 2);
            secondaryLevelComboBox.SelectedValue = (SelectionMode2)store.LoadClampedInt(ResourceStore.ResolveString(-415502796), 0, 0, 2);
            holdingComboBox.SelectedValue = (SelectionMode)store.LoadClampedInt(ResourceStore.ResolveString(-415502628), 0, 0, 4);
            totalModeComboBox.SelectedValue = (TotalMode)store.LoadClampedInt(ResourceStore.ResolveString(-415502594), 0, 0, 2);
        }

        // Periods are written with ids from 1 in grid order, and the map lets each column write
        // the id of its period row. With periods A and B given ids 1 and 2, a column pointing at B
        // writes 2; a column without a period writes -1.
        if (store.IsCreatingNew())
        {
            store.EnterElement(ResourceStore.ResolveString(-415502696));
            Dictionary<DataGridViewRow, int> periodIds = new Dictionary<DataGridViewRow, int>();
            int nextPeriodId = 1;
            foreach (DataGridViewRow row in periodsGrid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                store.EnterElement(ResourceStore.ResolveString(-415502674));
                int periodId = nextPeriodId;
                nextPeriodId++;
                periodIds[row] = periodId;
                store.WriteInt(ResourceStore.ResolveString(-415502685), periodId);
                object name = row.Cells[periodNameColumn.Index].Value;
                store.AddTextElement(ResourceStore.ResolveString(-415502670), name != null ? name.ToString() : string.Empty);
                object periodTypeValue = row.Cells[periodTypeColumn.Index].Value;
                // A period without a type is written as -1 before the clamped save.
                int periodType = -1;
                if (periodTypeValue != null)
                {
                    periodType = (int)(TortaRo.Common.PeriodType)periodTypeValue;
                }
                store.SaveClampedInt(ResourceStore.ResolveString(-415627936), periodType, 0, 0, 4);
                store.LeaveElement();
            }
            store.LeaveElement();

            store.EnterElement(ResourceStore.ResolveString(-415504061));
            foreach (DataGridViewRow row in columnsGrid.Rows)
            {
                if (row.IsNewRow)
                {
                    continue;
                }
                store.EnterElement(ResourceStore.ResolveString(-415611002));
                object title = row.Cells[columnTitleColumn.Index].Value;
                store.AddTextElement(ResourceStore.ResolveString(-415610981), title != null ? title.ToString() : string.Empty);
                int periodId = -1;
                object periodValue = row.Cells[columnPeriodColumn.Index].Value;
                if (periodValue != null)
                {
                    periodIds.TryGetValue((DataGridViewRow)periodValue, out periodId);
                }
                store.WriteInt(ResourceStore.ResolveString(-415504047), periodId);
                // A column without a type is written as -1, and its lock flags as false when their
                // cells were never touched.
                int columnType = -1;
                object columnTypeValue = row.Cells[columnTypeColumn.Index].Value;
                if (columnTypeValue != null)
                {
                    columnType = (int)(TortaRo.Common.ReportColumnType)columnTypeValue;
                }
                store.WriteInt(ResourceStore.ResolveString(-415611287), columnType);
                bool locked = false;
                object lockedValue = row.Cells[columnLockedColumn.Index].Value;
                if (lockedValue != null)
                {
                    locked = (bool)lockedValue;
                }
                store.WriteBool(ResourceStore.ResolveString(-415504002), locked);
                bool lockedClosed = false;
                object lockedClosedValue = row.Cells[columnLockedClosedColumn.Index].Value;
                if (lockedClosedValue != null)
                {
                    lockedClosed = (bool)lockedClosedValue;
                }
                store.WriteBool(ResourceStore.ResolveString(-415504123), lockedClosed);
                // A missing segmentation is written as 0.
                int segmentation = 0;
                object segmentationValue = row.Cells[columnSegmentationColumn.Index].Value;
                if (segmentationValue != null)
                {
                    segmentation = (int)(TortaRo.Common.ReportColumnSegmentationType)segmentationValue;
                }
                store.WriteInt(ResourceStore.ResolveString(-415504084), segmentation);
                store.LeaveElement();
            }
            store.LeaveElement();
        }
        else
        {
            // Columns are cleared before periods, because column cells hold references to period
            // rows.
            columnsGrid.Rows.Clear();
            periodsGrid.Rows.Clear();
            // Maps the ids read from the template to the period rows created for them, so that
            // column elements can be linked to their period.
            Dictionary<int, DataGridViewRow> periodsById = new Dictionary<int, DataGridViewRow>();
            if (store.EnterElement(ResourceStore.ResolveString(-415502696)))
            {
                XmlNodeList periodNodes = store.FindElements(ResourceStore.ResolveString(-415502674));
                foreach (XmlNode periodNode in periodNodes)
                {
                    store.SetCurrentElement((XmlElement)periodNode);
                    int rowIndex = periodsGrid.Rows.Add();
                    DataGridViewRow row = periodsGrid.Rows[rowIndex];
                    // A period without an id reads as 0, and a duplicate id leaves the later row
                    // in the map.
                    int periodId = store.ReadInt(ResourceStore.ResolveString(-415502685), 0);
                    periodsById[periodId] = row;
                    row.Cells[periodNameColumn.Index].Value = store.GetText(ResourceStore.ResolveString(-415502670));
                    // Types outside 0 to 4 leave the type cell empty, which ValidateInput reports
                    // later.
                    int periodType = store.ReadInt(ResourceStore.ResolveString(-415627936), -1);
                    if (periodType >= 0 && periodType <= 4)
                    {
                        row.Cells[periodTypeColumn.Index].Value = (TortaRo.Common.PeriodType)periodType;
                    }
                    store.LeaveElement();
                }
                store.LeaveElement();
            }
            // Must run after all periods are added and before any column's period cell is set, so
            // that the referenced rows are already in the combo list.
            columnPeriodColumn.DataSource = GetPeriodItems();
            if (store.EnterElement(ResourceStore.ResolveString(-415504061)))
            {
                XmlNodeList columnNodes = store.FindElements(ResourceStore.ResolveString(-415611002));
                foreach (XmlNode columnNode in columnNodes)
                {
                    store.SetCurrentElement((XmlElement)columnNode);
                    int rowIndex = columnsGrid.Rows.Add();
                    DataGridViewRow row = columnsGrid.Rows[rowIndex];
                    row.Cells[columnTitleColumn.Index].Value = store.GetText(ResourceStore.ResolveString(-415610981));
                    // A negative or unknown period id leaves the column's period cell empty.
                    int periodId = store.ReadInt(ResourceStore.ResolveString(-415504047), -1);
                    DataGridViewRow periodRow = null;
                    if (periodId >= 0)
                    {
                        periodsById.TryGetValue(periodId, out periodRow);
                    }
                    if (periodRow != null)
                    {
                        row.Cells[columnPeriodColumn.Index].Value = periodRow;
                    }
                    // Column types outside 0 to 4 leave the type cell empty; the lock flags
                    // default to false when their keys are missing.
                    int columnType = store.ReadInt(ResourceStore.ResolveString(-415611287), -1);
                    if (columnType >= 0 && columnType <= 4)
                    {
                        row.Cells[columnTypeColumn.Index].Value = (TortaRo.Common.ReportColumnType)columnType;
                    }
                    row.Cells[columnLockedColumn.Index].Value = store.ReadBool(ResourceStore.ResolveString(-415504002), false);
                    row.Cells[columnLockedClosedColumn.Index].Value = store.ReadBool(ResourceStore.ResolveString(-415504123), false);
                    // A segmentation outside 0 to 4, or a missing one, falls back to
                    // NoSegmentation, so unlike the other cells this one is always filled.
                    int segmentation = store.ReadInt(ResourceStore.ResolveString(-415504084), -1);
                    if (segmentation >= 0 && segmentation <= 4)
                    {
                        row.Cells[columnSegmentationColumn.Index].Value = (TortaRo.Common.ReportColumnSegmentationType)segmentation;
                    }
                    else
                    {
                        row.Cells[columnSegmentationColumn.Index].Value = TortaRo.Common.ReportColumnSegmentationType.NoSegmentation;
                    }
                    store.LeaveElement();
                }
                store.LeaveElement();
            }
        }

        // After a read, every library selector is cleared, since the template carries no item
        // selections.
        if (!store.IsCreatingNew())
        {
            frcSelector.ClearSelection();
            budgetSelector.ClearSelection();
            fmaSelector.ClearSelection();
            contractorSelector.ClearSelection();
            projectSelector.ClearSelection();
            accountSelector.ClearSelection();
            companySelector.ClearSelection();
        }
    }

    /// <summary>
    /// Creates a new store, fills it from the controls and saves it to a file; SaveToFile gets the
    /// same pair of string ids that LoadTemplate passes to BrowseOpenFile.
    /// </summary>
    private void SaveTemplate()
    {
        XmlSettingsStore store = new XmlSettingsStore(ResourceStore.ResolveString(-415504079));
        store.CreateNew();
        ExchangeTemplate(store);
        store.SaveToFile(ResourceStore.ResolveString(-415547660), ResourceStore.ResolveString(-415547762));
    }

    /// <summary>
    /// Returns if the user does not open a file. isLoading is raised around the read, so the many
    /// control events neither mark modification nor set default segmentation, and the report is
    /// then marked modified once.
    /// </summary>
    private void LoadTemplate()
    {
        XmlSettingsStore store = new XmlSettingsStore(ResourceStore.ResolveString(-415504079));
        if (!store.BrowseOpenFile(ResourceStore.ResolveString(-415547660), ResourceStore.ResolveString(-415547762)))
        {
            return;
        }
        isLoading = true;
        ExchangeTemplate(store);
        isLoading = false;
        MarkModified();
    }

    private void OnSaveTemplateClick(object sender, EventArgs args)
    {
        SaveTemplate();
    }

    /// <summary>
    /// Changing the total mode counts as an edit; the mode also decides whether the
    /// progressive-total checks in ValidateInput run.
    /// </summary>
    private void OnTotalModeChanged(object sender, EventArgs args)
    {
        MarkModified();
    }

    #region Приватные вложенные классы

    /// <summary>
    /// Список контрагентов холдинга.
    /// </summary>
    private sealed class HoldingSelectOption
    {
        /// <summary>
        /// Тип выбора контрагентов холдинга.
        /// </summary>
        /// <value>Тип выбора контрагентов холдинга.</value>
        private SelectionMode holdingSelectKind;

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        private string name;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="holdingSelectKind">
        /// Тип выбора контрагентов холдинга.
        /// </param>
        /// <param name="name">
        /// Название.
        /// </param>
        private HoldingSelectOption(SelectionMode holdingSelectKind, string name)
        {
            this.holdingSelectKind = holdingSelectKind;
            this.name = name;
        }

        /// <summary>
        /// Тип выбора контрагентов холдинга.
        /// </summary>
        /// <value>Тип выбора контрагентов холдинга.</value>
        public SelectionMode HoldingSelectKind
        {
            get
            {
                return holdingSelectKind;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Возвращает список доступных типов выбора контрагентов холдинга.
        /// </summary>
        /// <returns>Список доступных типов выбора контрагентов холдинга.</returns>
        public static ReportEditorForm.HoldingSelectOption[] GetHoldingSelectOptions()
        {
            // The order of these calls is the order shown in the holding combo; the first entry,
            // select all, is the only holding value the progressive-total check accepts.
            global::System.Collections.Generic.List<ReportEditorForm.HoldingSelectOption> options = new global::System.Collections.Generic.List<ReportEditorForm.HoldingSelectOption>();
            options.Add(new ReportEditorForm.HoldingSelectOption(SelectionMode.SelectAll, UiText.HoldingAllOption()));
            options.Add(new ReportEditorForm.HoldingSelectOption(SelectionMode.SelectInHolding, UiText.InHoldingOption()));
            options.Add(new ReportEditorForm.HoldingSelectOption(SelectionMode.SelectNotInHolding, UiText.NotInHoldingOption()));
            options.Add(new ReportEditorForm.HoldingSelectOption(SelectionMode.SelectInHoldingOrEmpty, UiText.InHoldingOrEmptyOption()));
            options.Add(new ReportEditorForm.HoldingSelectOption(SelectionMode.SelectNotInHoldingOrEmpty, UiText.NotInHoldingOrEmptyOption()));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Список типов колонок.
    /// </summary>
    private sealed class ColumnTypeOption
    {
        /// <summary>
        /// Тип колонки.
        /// </summary>
        /// <value>Тип колонки.</value>
        private global::TortaRo.Common.ReportColumnType columnType;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="columnType">
        /// Тип колонки.
        /// </param>
        public ColumnTypeOption(global::TortaRo.Common.ReportColumnType columnType)
        {
            this.columnType = columnType;
        }

        /// <summary>
        /// Тип колонки.
        /// </summary>
        /// <value>Тип колонки.</value>
        public global::TortaRo.Common.ReportColumnType ColumnType
        {
            get
            {
                return columnType;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Возвращает строковое представление значения.
        /// </summary>
        /// <returns>Строковое представление значения.</returns>
        public override string ToString()
        {
            // Maps each column type to its localized name; Name returns this text, so the combo
            // text comes from this switch.
            switch (columnType)
            {
                case global::TortaRo.Common.ReportColumnType.MonthPlan:
                    return UiText.ColumnTypeMonthPlan();
                case global::TortaRo.Common.ReportColumnType.YearPlan:
                    return UiText.ColumnTypeYearPlan();
                case global::TortaRo.Common.ReportColumnType.Fact:
                    return UiText.FactText();
                case global::TortaRo.Common.ReportColumnType.MonthPrediction:
                    return UiText.ColumnTypeMonthPrediction();
                case global::TortaRo.Common.ReportColumnType.YearPrediction:
                    return UiText.ColumnTypeYearPrediction();
            }

            // A column type not listed in the switch gets an empty name.
            return string.Empty;
        }

        /// <summary>
        /// Возвращает список доступных типов колонок.
        /// </summary>
        /// <returns>Список доступных типов колонок.</returns>
        public static ReportEditorForm.ColumnTypeOption[] GetColumnTypeOptions()
        {
            // The order of these calls is the order shown in the column type combo, with Fact
            // first.
            global::System.Collections.Generic.List<ReportEditorForm.ColumnTypeOption> options = new global::System.Collections.Generic.List<ReportEditorForm.ColumnTypeOption>();
            options.Add(new ReportEditorForm.ColumnTypeOption(global::TortaRo.Common.ReportColumnType.Fact));
            options.Add(new ReportEditorForm.ColumnTypeOption(global::TortaRo.Common.ReportColumnType.MonthPlan));
            options.Add(new ReportEditorForm.ColumnTypeOption(global::TortaRo.Common.ReportColumnType.YearPlan));
            options.Add(new ReportEditorForm.ColumnTypeOption(global::TortaRo.Common.ReportColumnType.MonthPrediction));
            options.Add(new ReportEditorForm.ColumnTypeOption(global::TortaRo.Common.ReportColumnType.YearPrediction));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Список объектов из библиотеки.
    /// </summary>
    private sealed class SelectKindOption
    {
        /// <summary>
        /// Тип выбора объектов из библиотеки.
        /// </summary>
        /// <value>Тип выбора объектов из библиотеки.</value>
        private SelectionMode2 selectKind;

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        private string name;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="selectKind">
        /// Тип выбора объектов из библиотеки.
        /// </param>
        /// <param name="name">
        /// Название.
        /// </param>
        private SelectKindOption(SelectionMode2 selectKind, string name)
        {
            this.selectKind = selectKind;
            this.name = name;
        }

        /// <summary>
        /// Тип выбора объектов из библиотеки.
        /// </summary>
        /// <value>Тип выбора объектов из библиотеки.</value>
        public SelectionMode2 SelectKind
        {
            get
            {
                return selectKind;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Возвращает список доступных типов выбора объектов из библиотек.
        /// </summary>
        /// <returns>Список доступных типов выбора объектов из библиотек.</returns>
        public static ReportEditorForm.SelectKindOption[] GetSelectKindOptions()
        {
            // Options for the primary level combo; the values match GetSelectKindOptions2, and
            // only the wording of the non-empty and empty entries differs.
            global::System.Collections.Generic.List<ReportEditorForm.SelectKindOption> options = new global::System.Collections.Generic.List<ReportEditorForm.SelectKindOption>();
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectAll, UiText.SelectAllOption()));
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectNotEmpty, UiText.ContractorNotEmptyOption()));
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectEmpty, UiText.ContractorEmptyOption()));
            return options.ToArray();
        }

        /// <summary>
        /// Возвращает список доступных типов выбора объектов из библиотек.
        /// </summary>
        /// <returns>Список доступных типов выбора объектов из библиотек.</returns>
        public static ReportEditorForm.SelectKindOption[] GetSelectKindOptions2()
        {
            // Options for the secondary level combo, with project wording for the non-empty and
            // empty entries.
            global::System.Collections.Generic.List<ReportEditorForm.SelectKindOption> options = new global::System.Collections.Generic.List<ReportEditorForm.SelectKindOption>();
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectAll, UiText.SelectAllOption()));
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectNotEmpty, UiText.ProjectNotEmptyOption()));
            options.Add(new ReportEditorForm.SelectKindOption(SelectionMode2.SelectEmpty, UiText.ProjectEmptyOption()));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Библиотека.
    /// </summary>
    private enum ColumnKind
    {
        /// <summary>
        /// ФРЦ.
        /// </summary>
        FrcColumn = 0,

        /// <summary>
        /// Бюджет.
        /// </summary>
        Budget = 1,
        
        /// <summary>
        /// ФМА.
        /// </summary>
        FmaColumn = 2,
        
        /// <summary>
        /// Контрагент.
        /// </summary>
        Contractor = 3,
        
        /// <summary>
        /// Проект.
        /// </summary>
        Project = 4,
        
        /// <summary>
        /// Счёт.
        /// </summary>
        Acount = 5,
        
        /// <summary>
        /// Компания.
        /// </summary>
        Company = 6
    }

    /// <summary>
    /// Данные для сортировки колонок библиотек.
    /// </summary>
    private sealed class ColumnEntry
    {
        /// <summary>
        /// Библиотека.
        /// </summary>
        public ReportEditorForm.ColumnKind Kind;

        /// <summary>
        /// Индекс.
        /// </summary>
        public int SortOrder = -1;
    }

    /// <summary>
    /// Тип периода.
    /// </summary>
    private sealed class PeriodTypeOption
    {
        /// <summary>
        /// Тип периода.
        /// </summary>
        /// <value>Тип периода.</value>
        private global::TortaRo.Common.PeriodType periodType;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="periodType">
        /// Тип периода.
        /// </param>
        public PeriodTypeOption(global::TortaRo.Common.PeriodType periodType)
        {
            this.periodType = periodType;
        }

        /// <summary>
        /// Тип периода.
        /// </summary>
        /// <value>Тип периода.</value>
        public global::TortaRo.Common.PeriodType PeriodType
        {
            get
            {
                return periodType;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return ToString();
            }
        }

        /// <summary>
        /// Возвращает строковое представление значения.
        /// </summary>
        /// <returns>Строковое представление значения.</returns>
        public override string ToString()
        {
            // Maps each period type to its localized name; Name returns this text, and a type not
            // listed gets an empty string.
            switch (periodType)
            {
                case global::TortaRo.Common.PeriodType.Date:
                    return UiText.DateText();
                case global::TortaRo.Common.PeriodType.Month:
                    return UiText.PeriodTypeMonth();
                case global::TortaRo.Common.PeriodType.Year:
                    return UiText.PeriodTypeYear();
                case global::TortaRo.Common.PeriodType.DateRange:
                    return UiText.PeriodTypeDateRange();
                case global::TortaRo.Common.PeriodType.MonthRange:
                    return UiText.PeriodTypeMonthRange();
            }

            return string.Empty;
        }

        /// <summary>
        /// Возвращает список доступных типов периодов.
        /// </summary>
        /// <returns>Список доступных типов периодов.</returns>
        public static ReportEditorForm.PeriodTypeOption[] GetPeriodTypeOptions()
        {
            // The order of these calls is the order shown in the period type combo.
            global::System.Collections.Generic.List<ReportEditorForm.PeriodTypeOption> options = new global::System.Collections.Generic.List<ReportEditorForm.PeriodTypeOption>();
            options.Add(new ReportEditorForm.PeriodTypeOption(global::TortaRo.Common.PeriodType.Date));
            options.Add(new ReportEditorForm.PeriodTypeOption(global::TortaRo.Common.PeriodType.Month));
            options.Add(new ReportEditorForm.PeriodTypeOption(global::TortaRo.Common.PeriodType.Year));
            options.Add(new ReportEditorForm.PeriodTypeOption(global::TortaRo.Common.PeriodType.DateRange));
            options.Add(new ReportEditorForm.PeriodTypeOption(global::TortaRo.Common.PeriodType.MonthRange));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Тип прогрессивного итога.
    /// </summary>
    private sealed class ProgressiveTypeOption
    {
        /// <summary>
        /// Тип прогрессивного итога.
        /// </summary>
        /// <value>Тип прогрессивного итога.</value>
        private TotalMode progressiveType;

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        private string name;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="progressiveType">
        /// Тип прогрессивного итога.
        /// </param>
        /// <param name="name">
        /// Название.
        /// </param>
        public ProgressiveTypeOption(TotalMode progressiveType, string name)
        {
            this.progressiveType = progressiveType;
            this.name = name;
        }

        /// <summary>
        /// Тип прогрессивного итога.
        /// </summary>
        /// <value>Тип прогрессивного итога.</value>
        public TotalMode ProgressiveType
        {
            get
            {
                return progressiveType;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Возвращает список доступных типов прогрессивного итога.
        /// </summary>
        /// <returns>Список доступных типов прогрессивного итога.</returns>
        public static ReportEditorForm.ProgressiveTypeOption[] GetProgressiveTypeOptions()
        {
            // None is the only mode for which ValidateInput skips the progressive-total checks.
            global::System.Collections.Generic.List<ReportEditorForm.ProgressiveTypeOption> options = new global::System.Collections.Generic.List<ReportEditorForm.ProgressiveTypeOption>();
            options.Add(new ReportEditorForm.ProgressiveTypeOption(TotalMode.None, UiText.ProgressiveTotalNone()));
            options.Add(new ReportEditorForm.ProgressiveTypeOption(TotalMode.ProgressiveTotal, UiText.ProgressiveTotalOption()));
            options.Add(new ReportEditorForm.ProgressiveTypeOption(TotalMode.ProgressiveTotalWithStartSum, UiText.ProgressiveTotalWithStartSumOption()));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Тип сегментации.
    /// </summary>
    private sealed class SegmentationOption
    {
        /// <summary>
        /// Тип сегментации.
        /// </summary>
        /// <value>Тип сегментации.</value>
        private global::TortaRo.Common.ReportColumnSegmentationType segmentationType;

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        private string name;
        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="segmentationType">
        /// Тип сегментации.
        /// </param>
        /// <param name="name">
        /// Название.
        /// </param>
        public SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType segmentationType, string name)
        {
            this.segmentationType = segmentationType;
            this.name = name;
        }

        /// <summary>
        /// Тип сегментации.
        /// </summary>
        /// <value>Тип сегментации.</value>
        public global::TortaRo.Common.ReportColumnSegmentationType SegmentationType
        {
            get
            {
                return segmentationType;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Возвращает список доступных типов сегментации.
        /// </summary>
        /// <returns>Список доступных типов сегментации.</returns>
        public static ReportEditorForm.SegmentationOption[] GetSegmentationOptions()
        {
            // NoSegmentation is listed first; new column rows and template reads fall back to it.
            global::System.Collections.Generic.List<ReportEditorForm.SegmentationOption> options = new global::System.Collections.Generic.List<ReportEditorForm.SegmentationOption>();
            options.Add(new ReportEditorForm.SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType.NoSegmentation, UiText.SegmentationNone()));
            options.Add(new ReportEditorForm.SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType.ByDays, UiText.SegmentationByDays()));
            options.Add(new ReportEditorForm.SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType.ByMonths, UiText.SegmentationByMonths()));
            options.Add(new ReportEditorForm.SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn, UiText.SegmentationByDaysWithTotal()));
            options.Add(new ReportEditorForm.SegmentationOption(global::TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn, UiText.SegmentationByMonthsWithTotal()));
            return options.ToArray();
        }
    }

    /// <summary>
    /// Период для выбора в колонке отчёта.
    /// </summary>
    private sealed class RowItem
    {
        /// <summary>
        /// Строка для заполнения в таблице.
        /// </summary>
        /// <value>Строка для заполнения в таблице.</value>
        private global::System.Windows.Forms.DataGridViewRow row;

        
        /// <summary>
        /// Создаёт объект.
        /// </summary>
        /// <param name="row">
        /// Строка для заполнения в таблице.
        /// </param>
        public RowItem(global::System.Windows.Forms.DataGridViewRow row)
        {
            // Keeps the period row itself, so the item stays tied to that row object even after
            // its name is edited; a moved period gets a new row and needs a fresh list from
            // GetPeriodItems.
            this.row = row;
        }

        /// <summary>
        /// Строка для заполнения в таблице.
        /// </summary>
        /// <value>Строка для заполнения в таблице.</value>
        public global::System.Windows.Forms.DataGridViewRow Row
        {
            get
            {
                return row;
            }
        }

        /// <summary>
        /// Название.
        /// </summary>
        /// <value>Название.</value>
        public string Name
        {
            get
            {
                // Reads cell 0, the period name, and gives an empty string while the name is still
                // null. The period combo shows this text.
                return row.Cells[0].Value != null ? row.Cells[0].Value.ToString() : string.Empty;
            }
        }
    }

    #endregion
}
