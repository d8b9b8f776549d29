/*
 * Shows budget templates in a tree grid, either as a single list window inside the main MDI form
 * or as a modal picker that returns the chosen template. LoadItems fetches groups and templates in
 * one backend request and builds the root rows, and AddChildRows recurses into nested groups. Both
 * apply the same rules for hidden items, and hidden rows get a strike-through font when hiding is
 * supported. The base class drives editing, deleting, moving and creating through the overrides
 * here. Each of them sends one DelegateBridge request and shows the result's description when its
 * mode is not Success. Permission checks combine the license, the administrator role and the
 * template edit and view rights.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary> 
/// Представление шаблонов
/// </summary> 
internal class BudgetTemplateListForm : CatalogPickerForm
{
    /// <summary>
    /// The one list-mode form that ShowOrFocus reuses. It is cleared on FormClosed in list mode and
    /// when the first load fails, so a later call builds a new form.
    /// </summary>
    private static BudgetTemplateListForm instance;
    /// <summary>
    /// Root-level templates from the last successful LoadItems; set to null when a load fails.
    /// </summary>
    private PageRecord[] budgetTemplates;
    /// <summary>
    /// Index list from the last successful load; CanEditItem lets a user without edit rights edit a
    /// template whose identifier appears here.
    /// </summary>
    private int[] hostBudgetIds;
    private IContainer components;
    private NameColumn nameColumn;
    private CustomTextColumn commentColumn;
    /// <summary>
    /// Created on the first SelectRecord call and reused by every later call.
    /// </summary>
    private static FormFactory formFactory;

    /// <summary>
    /// A group whose order index equals this value is left out of the tree together with its whole
    /// subtree. With the default null nothing is skipped, because comparing null with an int yields
    /// false.
    /// </summary>
    private int? budgetId = null;

    /// <summary> 
    /// Конструктор представления 
    /// </summary> 
    protected BudgetTemplateListForm(FormMode mode)
        : base(mode)
    {
        InitializeComponent();

        Text = UiText.GetTemplatesTitle();
        UpdateDropState();
        InitView();

        // Only list mode subscribes to audit entries; ShowOrFocus removes the handler after a
        // failed first load, and the FormClosed handler removes it when the window closes.
        if (mode == FormMode.TaskList)
        {
            AppContext.AddEntryHandler(new EntryAction(this.FillOnBudgetStateChanged));
        }
    }

    /// <summary> 
    /// Обработчик события - изменение состояния бюджета 
    /// </summary> 
    private void FillOnBudgetStateChanged(AuditEntry2 e)
    {
        // Reloads only for Closed entries in list mode, and only when the base reports the shown
        // data as stale.
        if (GetMode() == FormMode.TaskList && e.GetKind() == EventKind.Closed)
        {
            if (!IsDataStale())
            {
                return;
            }

            ReloadCatalog();
        }
    }

    protected override bool CanOpen()
    {
        return AppContext.GetSession().CanViewTemplates();
    }

    /// <summary> 
    /// Добавление дочерних групп и шаблонов в строку таблицы 
    /// </summary> 
    private void AddChildRows(TreeGridRow parentRow, CategoryNode parentGroup)
    {
        if (parentGroup.GetChildren2() == null)
        {
            return;
        }

        // Subgroups are added before templates, so in each parent the groups appear above the
        // templates.
        foreach (CategoryNode group in parentGroup.GetChildren2())
        {
            if (budgetId == group.GetOrderIndex())
            {
                continue;
            }

            // An item is shown unless hiding is supported, the hidden-items filter is unchecked
            // and the item is hidden. For example, a hidden group with that filter unchecked is
            // skipped together with all its descendants, because the recursion runs only inside
            // this branch.
            if (!IsFilterSupported() || IsFilterChecked() || !group.GetIsHidden())
            {
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(group.GetLabel());
                row.SetImageIndex(0);
                row.Tag = group;
                row.SetMarked(true);

                // Hidden items that are shown because the filter is checked get the strike-through
                // font on their first cell.
                if (IsFilterSupported() && group.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }

                AddChildRows(row, group);
            }
        }

        foreach (PageRecord template in parentGroup.GetDetails())
        {
            // Templates pass the item filter before the hidden rule is applied; groups are never
            // passed through PassesItemFilter.
            if (PassesItemFilter(template))
            {
                if (!IsFilterSupported() || IsFilterChecked() || !template.GetIsHidden())
                {
                    // The second cell holds the summary flattened to one line; the row's tag keeps
                    // the template for later actions.
                    TreeGridRow row = parentRow.GetChildRows().AddValuesRow(new object[] { template.GetTitle(), DateComboHelper.ToSingleLine(template.GetSummary()) });
                    row.Tag = template;
                    // Templates use image index 2 and groups use index 0.
                    row.SetImageIndex(2);

                    if (IsFilterSupported() && template.GetIsHidden())
                    {
                        row.GetCells()[0].Style.Font = GetStrikeFont();
                    }
                }
            }
        }
    }

    /// <summary> 
    /// Заполнение таблицы группами и шаблонами 
    /// </summary> 
    protected override bool LoadItems()
    {
        // One request keyed by the session's limit and owner id returns the catalog: top-level
        // groups from GetRows, top-level templates from GetColumns and the id list from
        // GetIndexes.
        TableRecord2 table = DelegateBridge.ConvertBlobRecord5ToTableRecord2(new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        // On failure the error is shown, the cached templates are dropped and the grid is emptied,
        // and false tells the caller the load failed.
        if (table.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(table.GetDescription());
            this.budgetTemplates = null;
            Grid.GetRootRows().Clear();
            return false;
        }

        this.budgetTemplates = table.GetColumns();
        this.hostBudgetIds = table.GetIndexes();

        // The grid is cleared only after a successful request, and then rebuilt from scratch on
        // each call.
        Grid.GetRootRows().Clear();

        foreach (CategoryNode group in table.GetRows())
        {
            if (budgetId == group.GetOrderIndex())
            {
                continue;
            }

            if (!IsFilterSupported() || IsFilterChecked() || !group.GetIsHidden())
            {
                TreeGridRow row = Grid.GetRootRows().AddTextRow(group.GetLabel());
                row.Tag = group;
                row.SetImageIndex(0);
                row.SetMarked(true);

                if (IsFilterSupported() && group.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }

                AddChildRows(row, group);
            }
        }

        foreach (PageRecord template in table.GetColumns())
        {
            if (PassesItemFilter(template))
            {
                if (!IsFilterSupported() || IsFilterChecked() || !template.GetIsHidden())
                {
                    TreeGridRow row = Grid.GetRootRows().AddValuesRow(new object[] { template.GetTitle(), DateComboHelper.ToSingleLine(template.GetSummary()) });
                    row.Tag = template;
                    row.SetImageIndex(2);

                    if (IsFilterSupported() && template.GetIsHidden())
                    {
                        row.GetCells()[0].Style.Font = GetStrikeFont();
                    }
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Opens the edit dialog for the template's number and returns the dialog's result; the item is
    /// cast to PageRecord.
    /// </summary>
    protected override bool CanSelect(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }

        PageRecord template = (PageRecord)item;
        return EditDialog.ShowById(template.GetNumber());
    }

    /// <summary>
    /// Opens the edit dialog by the group's order index and returns its result.
    /// </summary>
    protected override bool IsValidCode(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }

        CategoryNode group = (CategoryNode)(object)item;
        return EditDialog.ShowById(group.GetOrderIndex());
    }

    /// <summary>
    /// Sends a request carrying the template's number; if the mode is not Success, it shows the
    /// error and returns false.
    /// </summary>
    protected override bool TryRemove(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }

        PageRecord template = (PageRecord)item;
        ParameterEntry result = DelegateBridge.ConvertTaggedBlob2ToParameterEntry(new TaggedBlob2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), template.GetNumber()));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Same pattern as TryRemove, but for a group, keyed by its order index.
    /// </summary>
    protected override bool CanDeleteNode(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }

        CategoryNode group = (CategoryNode)(object)item;
        DescriptorRecord result = DelegateBridge.ConvertIndexedBlob3ToDescriptorRecord(new IndexedBlob3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetOrderIndex()));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }

        return true;
    }

    /// <summary>
    /// When PreserveSelection is set, any StatefulRecordBase tag counts as a selection; otherwise
    /// only template rows count, so group rows do not.
    /// </summary>
    public override bool HasSelectedRow()
    {
        if (PreserveSelection)
        {
            return Grid.GetCurrentRow().Tag is StatefulRecordBase;
        }

        return Grid.GetCurrentRow().Tag is PageRecord;
    }

    /// <summary>
    /// The id comes from the dialog for a new item through ShowNew's out parameter.
    /// </summary>
    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return EditDialog.ShowNew(out id);
    }

    protected override bool TryGetNextId(out int id)
    {
        id = -1;
        return EditDialog.ShowNew(out id);
    }

    /// <summary>
    /// Opens the group editor and passes back the id it reports; a null item returns false.
    /// </summary>
    protected override bool TryGetId(NodeBase item, out int id)
    {
        id = -1;
        if (item == null)
        {
            return false;
        }

        CategoryNode group = (CategoryNode)(object)item;
        return EditDialog.ShowEdit(group, out id);
    }

    protected override bool TryGetRowId(ColumnSetBase item, out int id)
    {
        id = -1;
        if (item == null)
        {
            return false;
        }

        CategoryNode group = (CategoryNode)(object)item;
        return EditDialog.ShowEdit(group, out id);
    }

    /// <summary> 
    /// Открытие представления (или активация уже открытого) 
    /// </summary> 
    public static void ShowOrFocus()
    {
        // An open list form is reloaded and brought to the front instead of opening a second one.
        if (instance != null)
        {
            instance.ReloadCatalog();
            instance.BringToFront();
            return;
        }

        // The form becomes an MDI child of the main window before its first load.
        instance = new BudgetTemplateListForm(FormMode.TaskList);
        instance.MdiParent = AppContext.GetMainForm();
        // If the first load fails, the handler subscribed in the constructor is removed and the
        // form disposed and forgotten, so the next call starts over.
        if (!instance.LoadCatalog(false))
        {
            AppContext.RemoveEntryHandler(new EntryAction(instance.FillOnBudgetStateChanged));
            instance.Dispose();
            instance = null;
            return;
        }

        instance.ApplyStartupState();
        instance.Show();
    }

    /// <summary> 
    /// Функция открытия представления для выбора шаблона 
    /// </summary> 
    public static PageRecord SelectTemplate(int? selectedBudgetTemplateId, int? budgetId, out bool isConfirmed)
    {
        // Same as SelectTemplateWithFilter with no item filter.
        return SelectTemplateWithFilter(selectedBudgetTemplateId, budgetId, out isConfirmed, null);
    }

    /// <summary> 
    /// Функция открытия представления для выбора шаблона 
    /// </summary> 
    public static PageRecord SelectTemplateWithFilter(int? selectedBudgetTemplateId, int? budgetId, out bool isConfirmed, ItemPredicate filter)
    {
        // isConfirmed stays true only when the dialog returns OK with a current row, or returns
        // Ignore. A failed load, any other result, or OK without a current row sets it to false.
        isConfirmed = true;

        BudgetTemplateListForm aBudgetTemplates = new BudgetTemplateListForm(FormMode.TaskPicker);

        try
        {
            // LoadItems reads budgetId while building rows, so the excluded group must be set
            // before LoadCatalog.
            aBudgetTemplates.budgetId = budgetId;
            aBudgetTemplates.ItemFilter = filter;

            if (!aBudgetTemplates.LoadCatalog(false))
            {
                isConfirmed = false;

                return null;
            }

            // Selects the row of the given template before the dialog is shown.
            aBudgetTemplates.SelectRowById(selectedBudgetTemplateId, false);
            DialogResult dr = aBudgetTemplates.ShowDialog();

            if (dr == DialogResult.OK)
            {
                if (aBudgetTemplates.Grid.GetCurrentRow() != null)
                {
                    // The current row's tag is returned as the chosen template.
                    return (PageRecord)aBudgetTemplates.Grid.GetCurrentRow().Tag;
                }
            }
            else if (dr == DialogResult.Ignore)
            {
                // Ignore returns null with isConfirmed still true, unlike a cancel, which ends
                // with isConfirmed false.
                return null;
            }
        }
        finally
        {
            // The picker form is disposed on every path, including the early returns.
            aBudgetTemplates.Dispose();
        }

        isConfirmed = false;

        return null;
    }

    /// <summary>
    /// Picking is done by the shared PickItem routine, using a factory that creates forms of this
    /// type.
    /// </summary>
    public static StatefulRecordBase SelectRecord(int? selectedId, out bool isConfirmed)
    {
        if (formFactory == null)
        {
            formFactory = new FormFactory(CreateForm);
        }

        return PickItem(formFactory, selectedId, out isConfirmed);
    }

    /// <summary>
    /// Only rows tagged with a group pass this check; template rows and rows without a tag return
    /// false.
    /// </summary>
    protected override bool CanDeleteRow(TreeGridRow row)
    {
        if (row == null)
        {
            return false;
        }

        if (row.Tag == null)
        {
            return false;
        }

        if (row.Tag is CategoryNode)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sends a request by the group's order index or the template's number, depending on the row's
    /// tag; rows with neither tag return false.
    /// </summary>
    protected override bool TryActivateItem(TreeGridRow row)
    {
        CategoryNode group = row.Tag as CategoryNode;
        if (group != null)
        {
            DetailedRecord groupResult = DelegateBridge.ConvertEntryQueryToDetailedRecord(new EntryQuery(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetOrderIndex()));
            if (groupResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(groupResult.GetDescription());
                return false;
            }

            return true;
        }

        PageRecord template = row.Tag as PageRecord;
        if (template != null)
        {
            TemplateRecord templateResult = DelegateBridge.ConvertIndexedBlobRecordToTemplateRecord(new IndexedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), template.GetNumber()));
            if (templateResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(templateResult.GetDescription());
                return false;
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Errors are shown but not returned; nothing happens for rows tagged with neither type.
    /// </summary>
    protected override void RemoveItem(TreeGridRow row)
    {
        CategoryNode group = row.Tag as CategoryNode;
        if (group != null)
        {
            KeyedTextEntry groupResult = DelegateBridge.ConvertEntryQueryToKeyedTextEntry(new EntryQuery(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetOrderIndex()));
            if (groupResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(groupResult.GetDescription());
            }

            return;
        }

        PageRecord template = row.Tag as PageRecord;
        if (template != null)
        {
            KeyedTextEntry templateResult = DelegateBridge.ConvertIndexedBlobRecordToKeyedTextEntry(new IndexedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), template.GetNumber()));
            if (templateResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(templateResult.GetDescription());
            }
        }
    }

    /// <summary>
    /// Sends the moved group or template with the target group's order index as the new parent,
    /// then reloads the catalog even when the request failed.
    /// </summary>
    protected override void MoveRow(TreeGridRow row, TreeGridRow targetRow)
    {
        CategoryNode targetGroup = targetRow.Tag as CategoryNode;
        CategoryNode group = row.Tag as CategoryNode;
        if (group != null)
        {
            // The group's label is sent unchanged and only the parent index is new; for templates
            // the title and summary are sent unchanged the same way.
            GroupItem groupResult = DelegateBridge.ConvertDetailedBlobToGroupItem(new DetailedBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetOrderIndex(), group.GetLabel(), targetGroup.GetOrderIndex(), false, null));
            if (groupResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(groupResult.GetDescription());
            }

            ReloadCatalog();
            return;
        }

        PageRecord template = row.Tag as PageRecord;
        if (template != null)
        {
            StatusResponse templateResult = DelegateBridge.ConvertSerializedRecordToStatusResponse(new SerializedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), template.GetNumber(), template.GetTitle(), targetGroup.GetOrderIndex(), template.GetSummary(), false, null));
            if (templateResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(templateResult.GetDescription());
            }

            ReloadCatalog();
        }
    }

    /// <summary>
    /// Opens the group or template editor. After a save the catalog is reloaded and the edited id
    /// selected, with the second argument true for groups and false for templates.
    /// </summary>
    protected override void OnRowDoubleClick(TreeGridRow row)
    {
        int id = -1;
        CategoryNode group = row.Tag as CategoryNode;
        if (group != null)
        {
            if (EditDialog.ShowEdit(group, out id))
            {
                LoadCatalog(false);
                SelectRowById(id, true);
            }

            return;
        }

        PageRecord template = row.Tag as PageRecord;
        if (template != null && EditDialog.ShowFromRecord(template, out id))
        {
            LoadCatalog(false);
            SelectRowById(id, false);
        }
    }

    protected override bool AllowsFilter()
    {
        return true;
    }

    protected override CatalogKind GetDefaultMode()
    {
        return CatalogKind.BudgetTemplates;
    }

    /// <summary>
    /// The tree mode follows the edit right.
    /// </summary>
    protected override bool IsTreeMode()
    {
        return CanEdit();
    }

    protected override bool AllowsEdit()
    {
        return true;
    }

    /// <summary>
    /// Export writes two columns, title and summary, each through TextOrEmpty; both lambdas cast
    /// every exported item to PageRecord.
    /// </summary>
    protected override ExportColumn[] CreateExportColumns()
    {
        ExportColumn[] columns = new ExportColumn[2];
        columns[0] = new ExportColumn(ImportField.BudgetName, (column, item) => TextOrEmpty(column, ((PageRecord)item).GetTitle()));
        columns[1] = new ExportColumn(ImportField.BudgetComment, (column, item) => TextOrEmpty(column, ((PageRecord)item).GetSummary()));
        return columns;
    }

    protected override bool SupportsHiding()
    {
        return true;
    }

    protected override ActionKind GetExportFormat()
    {
        return ActionKind.BudgetTemplate;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Adds the name and comment columns to the inherited grid, each sized to its preferred width
    /// plus 5 pixels. It also registers a FormClosed handler that, in list mode, clears the shared
    /// instance and unsubscribes from audit entries, so ShowOrFocus builds a fresh form next time.
    /// </summary>
    private void InitializeComponent()
    {
        nameColumn = new NameColumn();
        commentColumn = new CustomTextColumn();
        ((ISupportInitialize)Grid).BeginInit();
        this.SuspendLayout();
        Grid.Columns.AddRange(new DataGridViewColumn[] { nameColumn, commentColumn });
        Grid.SetShowLines(true);
        nameColumn.SetImage(null);
        nameColumn.HeaderText = UiText.GetNameHeader();
        nameColumn.Name = ResourceStore.ResolveString(-415593758);
        nameColumn.ReadOnly = true;
        nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        nameColumn.Width = nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        commentColumn.HeaderText = UiText.GetCommentHeader();
        commentColumn.Name = ResourceStore.ResolveString(-415593741);
        commentColumn.ReadOnly = true;
        commentColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        commentColumn.Width = commentColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        FormClosed += (sender, e) =>
        {
            if (GetMode() == FormMode.TaskList)
            {
                instance = null;
                AppContext.RemoveEntryHandler(new EntryAction(this.FillOnBudgetStateChanged));
            }
        };
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(500, 300);
        this.Name = ResourceStore.ResolveString(-415593825);
        this.Text = ResourceStore.ResolveString(-415593825);
        ((ISupportInitialize)Grid).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Adds the template icon to the image list; the insert, insert-sibling and open buttons are
    /// shown only when editing is allowed.
    /// </summary>
    private void InitView()
    {
        IconList.Images.Add(ImageResources.GetTemplateIcon());
        if (CanEdit())
        {
            InsertButton.Visible = true;
            InsertSiblingButton.Visible = true;
            OpenButton.Visible = true;
        }
    }

    protected override bool AllowsClose()
    {
        return true;
    }

    /// <summary>
    /// The busy state is shown through ItemSelectionForm3 for the templates catalog; HideBusy
    /// passes false to end it.
    /// </summary>
    protected override void ShowBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.BudgetTemplates, true);
    }

    protected override void HideBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.BudgetTemplates, false);
    }

    /// <summary>
    /// Creating requires a valid license and either the administrator role or the template edit
    /// right; CanCopyItem applies the same rule.
    /// </summary>
    protected override bool CanCreateItem()
    {
        if (!AppContext.GetLicense().IsValid())
        {
            return false;
        }

        if (AppContext.GetSession().IsAdministrator())
        {
            return true;
        }

        if (AppContext.GetSession().CanEditTemplates())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// A non-template item or a missing session returns false. Administrators and editors may edit
    /// any template; other users only a template whose identifier is in hostBudgetIds. For example,
    /// identifier 7 with ids {3, 7} returns true.
    /// </summary>
    protected override bool CanEditItem(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }

        PageRecord template = item as PageRecord;
        if (template == null)
        {
            return false;
        }

        if (AppContext.GetSession() == null)
        {
            return false;
        }

        if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditTemplates())
        {
            return true;
        }

        if (hostBudgetIds == null)
        {
            return false;
        }

        return hostBudgetIds.Any(id => id == template.GetIdentifier());
    }

    protected override bool CanCopyItem()
    {
        if (!AppContext.GetLicense().IsValid())
        {
            return false;
        }

        if (AppContext.GetSession().IsAdministrator())
        {
            return true;
        }

        if (AppContext.GetSession().CanEditTemplates())
        {
            return true;
        }

        return false;
    }

    protected override bool AllowsReorder()
    {
        return true;
    }

    /// <summary>
    /// Sends an insert request with the group's label and the given parent id; it returns the id
    /// from the result's reference, or -1 after showing the error.
    /// </summary>
    protected override int GetItemSequence(ColumnSetBase item, int? parentId)
    {
        CategoryNode group = (object)item as CategoryNode;
        ReferenceRecord2 result = DelegateBridge.ConvertInsertEntryRequestToReferenceRecord2(new InsertEntryRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetLabel(), parentId, null));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return -1;
        }

        return result.Reference().GetId();
    }

    /// <summary>
    /// Sends the template's title, the parent id and the summary; it returns the code of the
    /// result's value, or -1 after showing the error.
    /// </summary>
    protected override int CreateItemSequence(StatefulRecordBase item, int parentId)
    {
        PageRecord template = (object)item as PageRecord;
        SerializedValue result = DelegateBridge.ConvertCatalogRequestToSerializedValue(new CatalogRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), template.GetTitle(), parentId, template.GetSummary(), null));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return -1;
        }

        return result.GetValue().GetCode();
    }

    /// <summary>
    /// Factory that SelectRecord hands to FormFactory.
    /// </summary>
    private static CatalogPickerForm CreateForm(FormMode mode)
    {
        return new BudgetTemplateListForm(mode);
    }
}
