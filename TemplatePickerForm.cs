/*
 * Lists payment register templates and their folders in a tree grid, and serves both as a single
 * MDI list window and as a modal picker. LoadItems fetches the folder tree and the root-level
 * templates from the service through DelegateBridge. It then builds rows recursively through
 * AddChildRows, applying the excluded folder, the item filter and the hidden-item filter. The
 * overrides supply the dialogs and service calls behind create, edit, copy, enable, disable, move
 * and delete, and each service call shows the reply's description on failure. In list mode,
 * activeInstance tracks the open window and OnAuditEntry stays registered from construction until
 * the window closes or its first load fails.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using System.Collections.Generic;



/// <summary>
/// Payment register template select dialog
/// </summary>
class TemplatePickerForm : CatalogPickerForm {
    /// <summary>
    /// Active instance
    /// </summary>
    private static TemplatePickerForm activeInstance;

    /// <summary>
    /// Payment register templates
    /// </summary>
    private Listing[] templates;

    // Designer fields
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// Grid columns in display order: name, code, person, comment. The values rows built in
    /// LoadItems and AddChildRows fill them in that same order.
    /// </summary>
    private NameColumn nameColumn;

    private CustomTextColumn codeColumn;

    private CustomTextColumn personColumn;

    private CustomTextColumn commentColumn;

    /// <summary>
    /// Factory used by the picker
    /// </summary>
    private static CatalogPickerForm.FormFactory formFactory;

    /// <summary>
    /// Folder that is left out of the list
    /// </summary>
    private int? excludedGroup = null;
    /// <summary>
    /// Constructor
    /// </summary>
    protected TemplatePickerForm(CatalogPickerForm.FormMode mode)
    : base(mode) {
        // IDE

        this.InitializeComponent();

        // Text

        this.Text = UiText.TemplatePickerTitle();

        // Init

        base.UpdateDropState();

        // IDE

        this.InitializeView();

        // Register master data handler
        if (mode == CatalogPickerForm.FormMode.TaskList) {
            // Only the list window listens for master data events. The FormClosed handler undoes
            // this registration, and so does OpenSingleton when the first load fails, so a
            // picker-mode dialog never holds a handler.
            AppContext.AddEntryHandler(new EntryAction(this.OnAuditEntry));
        }
    }

    /// <summary>
    /// Shows the dialog or brings the open one to front
    /// </summary>
    public static void OpenSingleton() {
        // An open list window is reloaded and raised instead of opening a second one. The
        // FormClosed handler clears activeInstance, so the next call after closing builds a new
        // window.
        if (TemplatePickerForm.activeInstance != null) {
            TemplatePickerForm.activeInstance.ReloadCatalog();
            TemplatePickerForm.activeInstance.BringToFront();
            return;
        }

        // List mode makes the constructor register OnAuditEntry.
        TemplatePickerForm.activeInstance = new TemplatePickerForm(CatalogPickerForm.FormMode.TaskList);
        TemplatePickerForm.activeInstance.MdiParent = AppContext.GetMainWindow();

        // When the first load fails, the half-built window is torn down: its handler is removed,
        // the form is disposed and the slot is cleared so that a later call can try again.
        if (!TemplatePickerForm.activeInstance.LoadCatalog(false)) {
            AppContext.RemoveEntryHandler(new EntryAction(TemplatePickerForm.activeInstance.OnAuditEntry));
            TemplatePickerForm.activeInstance.Dispose();
            TemplatePickerForm.activeInstance = null;
        } else {
            // Only a window that loaded successfully gets its startup state and is shown.
            TemplatePickerForm.activeInstance.ApplyStartupState();
            TemplatePickerForm.activeInstance.Show();
        }
    }

    /// <summary>
    /// Select a payment register template
    /// </summary>
    public static Listing SelectItem(int? selectedId, int? excludedGroup, out bool success) {
        // Behaves like SelectItemWithFilter with no item filter.
        return TemplatePickerForm.SelectItemWithFilter(selectedId, excludedGroup, out success, null);
    }

    /// <summary>
    /// Select a payment register template with an item filter
    /// </summary>
    public static Listing SelectItemWithFilter(int? selectedId, int? excludedGroup, out bool success, ItemPredicate filter) {
        // success starts true. It is set to false on a load failure or when the dialog ends
        // without a usable choice. An Ignore result returns null with success still true.
        success = true;
        TemplatePickerForm form = new TemplatePickerForm(CatalogPickerForm.FormMode.TaskPicker);

        try {
            // Set before loading, because LoadItems and AddChildRows read excludedGroup while they
            // build rows.
            form.excludedGroup = excludedGroup;
            form.ItemFilter = filter;

            // A failed load returns before the dialog opens; the finally block still disposes the
            // form.
            if (!form.LoadCatalog(false)) {
                success = false;
                return null;
            }

            // Preselects the row for selectedId before the modal loop starts.
            form.SelectRowById(selectedId, false);

            DialogResult result = form.ShowDialog();

            // OK with a current row returns that row's template. OK with no current row falls
            // through to the failure result below, and so does any result other than OK or Ignore,
            // such as Cancel.
            if (result == DialogResult.OK) {
                if (form.Grid.GetCurrentRow() != null) {
                    return (Listing)form.Grid.GetCurrentRow().Tag;
                }
            } else if (result == DialogResult.Ignore) {
                return null;
            }
        } finally {
            // Runs on every return path, so the modal form is disposed even when a template is
            // returned.
            form.Dispose();
        }

        success = false;
        return null;
    }

    /// <summary>
    /// Pick a payment register template
    /// </summary>
    public static StatefulRecordBase PickItem(int? selectedId, out bool success) {
        // The factory delegate is created once and kept in the static field for every later call.
        if (TemplatePickerForm.formFactory == null) {
            TemplatePickerForm.formFactory = new CatalogPickerForm.FormFactory(TemplatePickerForm.CreateForm);
        }
        // The base picker builds its form through the factory, so each pick gets a fresh
        // TemplatePickerForm in whatever mode the base passes to CreateForm.
        return CatalogPickerForm.PickItem(TemplatePickerForm.formFactory, selectedId, out success);
    }

    /// <summary>
    /// Reloads the list when master data changed
    /// </summary>
    private void OnAuditEntry(AuditEntry2 entry) {
        // Reacts only in list mode and only to master data events; every other kind of entry is
        // ignored.
        if (base.GetMode() == CatalogPickerForm.FormMode.TaskList &&
            entry.GetKind() == EventKind.MasterData) {

            // Skips the reload when the base reports that the data is not stale.
            if (!base.IsDataStale()) return;

            base.ReloadCatalog();
        }
    }

    /// <summary>
    /// Open permission
    /// </summary>
    protected override bool CanOpen() {
        // Opening depends only on the session's entry-editing right; there is no administrator or
        // licence check here.
        return AppContext.GetSession().CanEditEntries();
    }

    /// <summary>
    /// Adds the child folders and templates of a folder
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow, GroupNode group) {
        // A folder without a child list ends here, before its templates; the tree the service
        // builds gives every folder a child list, empty at worst.
        if (group.GetChildren7() == null) {
            return;
        }

        foreach (GroupNode child in group.GetChildren7()) {
            // Skips a child folder whose level equals excludedGroup, together with its whole
            // subtree, because the recursion below is never reached for it. Example: excludedGroup
            // 7 drops the folder with level 7 and everything inside it.
            if (this.excludedGroup.HasValue) {
                int? excluded = this.excludedGroup;
                int level = child.GetLevel();
                if (excluded.GetValueOrDefault() == level &&
                    excluded.HasValue) {
                    continue;
                }
            }

            // Visibility rule shared by every row: a node is shown when the hidden filter is
            // unsupported, when the filter is checked, or when the node is not hidden. With the
            // filter supported but unchecked, a hidden folder is dropped along with its subtree.
            // With the filter checked, it is shown in strike-through.
            if (!base.IsFilterSupported() || base.IsFilterChecked() || !child.GetIsHidden()) {
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetName());
                // Image index 0 marks folders; template rows use index 2.
                row.SetImageIndex(0);
                row.Tag = child;
                row.SetMarked(true);

                if (base.IsFilterSupported() && child.GetIsHidden()) {
                    row.GetCells()[0].Style.Font = base.GetStrikeFont();
                }

                // Recurses depth first, so a folder's subfolders and templates are placed under
                // its row before the next sibling folder is added.
                this.AddChildRows(row, child);
            }
        }

        // Inside each folder, templates come after subfolders. A template must pass the item
        // filter first and then the same hidden rule that folders use.
        foreach (Listing listing in group.GetTags()) {
            if (base.PassesItemFilter(listing)) {
                if (!base.IsFilterSupported() || base.IsFilterChecked() || !listing.GetIsHidden()) {
                    // Cell values follow the column order; the reference is flattened to a single
                    // line for the comment cell.
                    TreeGridRow row = parentRow.GetChildRows().AddValuesRow(new object[] { listing.GetTitle(), listing.GetCode(), listing.GetLabel(), DateComboHelper.ToSingleLine(listing.GetReference()) });
                    row.Tag = listing;
                    row.SetImageIndex(2);

                    if (base.IsFilterSupported() && listing.GetIsHidden()) {
                        row.GetCells()[0].Style.Font = base.GetStrikeFont();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Loads the hierarchical list
    /// </summary>
    protected override bool LoadItems() {
        // Requests the template tree for the session's owner, passing the session limit and owner
        // id.
        TableDefinition4 table = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        // On failure the error text is shown, the cached templates are dropped and the grid is
        // emptied, so no stale rows remain.
        if (table.GetMode() != ResultCode.Success) {
            AppContext.ShowError(table.GetDescription());
            this.templates = null;
            base.Grid.GetRootRows().Clear();
            return false;
        }
        // Root rows are cleared only after a successful reply, and the grid is then rebuilt from
        // scratch.
        this.templates = table.GetColumns();
        base.Grid.GetRootRows().Clear();

        // Root folders get the same excluded-folder and hidden-node checks as child folders do in
        // AddChildRows.
        foreach (GroupNode group in table.GetNodes()) {
            if (this.excludedGroup.HasValue) {
                int? excluded = this.excludedGroup;
                int level = group.GetLevel();
                if (excluded.GetValueOrDefault() == level &&
                    excluded.HasValue) {
                    continue;
                }
            }

            if (!base.IsFilterSupported() || base.IsFilterChecked() || !group.GetIsHidden()) {
                TreeGridRow row = base.Grid.GetRootRows().AddTextRow(group.GetName());
                row.Tag = group;
                row.SetImageIndex(0);
                row.SetMarked(true);

                if (base.IsFilterSupported() && group.GetIsHidden()) {
                    row.GetCells()[0].Style.Font = base.GetStrikeFont();
                }

                this.AddChildRows(row, group);
            }
        }

        // Templates outside any folder come from the reply's columns and are appended after all
        // root folders.
        foreach (Listing listing in table.GetColumns()) {
            if (base.PassesItemFilter(listing)) {
                if (!base.IsFilterSupported() || base.IsFilterChecked() || !listing.GetIsHidden()) {
                    TreeGridRow row = base.Grid.GetRootRows().AddValuesRow(new object[] { listing.GetTitle(), listing.GetCode(), listing.GetLabel(), DateComboHelper.ToSingleLine(listing.GetReference()) });
                    row.Tag = listing;
                    row.SetImageIndex(2);

                    if (base.IsFilterSupported() && listing.GetIsHidden()) {
                        row.GetCells()[0].Style.Font = base.GetStrikeFont();
                    }
                }
            }
        }

        // Returns true even when the reply holds no folders or templates, which leaves the grid
        // empty.
        return true;
    }

    /// <summary>
    /// Edits the template of a hierarchy node
    /// </summary>
    protected override bool CanSelect(NodeBase node) {
        if (node == null) {
            return false;
        }

        // The node is cast to a template; the edit dialog opens by its number, and the dialog's
        // result is returned.
        Listing listing = (Listing)node;

        return EditItemDialog.EditItemById(listing.GetNumber());
    }

    /// <summary>
    /// Edits the folder of a hierarchy node
    /// </summary>
    protected override bool IsValidCode(NodeBase node) {
        if (node == null) {
            return false;
        }

        // The folder is edited by its level, the same value that the other folder calls here pass
        // to the service.
        GroupNode group = (GroupNode)node;

        return TemplateGroupRules.EditById(group.GetLevel());
    }

    /// <summary>
    /// Deletes the template of a hierarchy node
    /// </summary>
    protected override bool TryRemove(NodeBase node) {
        if (node == null) {
            return false;
        }

        Listing listing = (Listing)node;

        // Sends the session limit, the owner id and the template number. Only a Success reply
        // counts as a deletion.
        ChoiceEntry result = DelegateBridge.ConvertFlaggedPayload2ToChoiceEntry(new FlaggedPayload2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetNumber()));
        if (result.GetMode() != ResultCode.Success) {
            AppContext.ShowError(result.GetDescription());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Deletes the folder of a hierarchy node
    /// </summary>
    protected override bool CanDeleteNode(NodeBase node) {
        if (node == null) {
            return false;
        }

        GroupNode group = (GroupNode)node;

        // Folder deletion passes the folder's level where template deletion passes a number.
        ObjectNode result = DelegateBridge.ConvertBinaryRecordToObjectNode(new BinaryRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetLevel()));
        if (result.GetMode() != ResultCode.Success) {
            AppContext.ShowError(result.GetDescription());
            return false;
        }

        return true;
    }

    /// <summary>
    /// Whether the selected row holds a selectable object
    /// </summary>
    public override bool HasSelectedRow() {
        // With PreserveSelection on, any row holding a stateful record counts as selectable.
        // Otherwise only template rows do, so folder rows are rejected.
        if (this.PreserveSelection) {
            return base.Grid.GetCurrentRow().Tag is StatefulRecordBase;
        } else {
            return base.Grid.GetCurrentRow().Tag is Listing;
        }
    }

    /// <summary>
    /// Creates a new template
    /// </summary>
    protected override bool TryGetSelectedId(out int id) {
        id = -1;
        // The new template's id comes back through the dialog's out argument.
        return EditItemDialog.CreateItem(out id);
    }

    /// <summary>
    /// Creates a new folder
    /// </summary>
    protected override bool TryGetNextId(out int id) {
        id = -1;
        return TemplateGroupRules.Create(out id);
    }

    /// <summary>
    /// Creates a new template inside a folder
    /// </summary>
    protected override bool TryGetId(NodeBase node, out int id) {
        id = -1;
        // Without a folder, id stays -1 and nothing is created.
        if (node == null) {
            return false;
        }

        GroupNode group = (GroupNode)node;

        // The folder is handed to the dialog so that the new template is placed inside it.
        return EditItemDialog.SelectItem(group, out id);
    }

    /// <summary>
    /// Creates a new subfolder
    /// </summary>
    protected override bool TryGetRowId(ColumnSetBase columns, out int id) {
        id = -1;
        if (columns == null) {
            return false;
        }

        // The column set is cast to a folder, which becomes the parent of the new subfolder.
        GroupNode group = (GroupNode)columns;

        return TemplateGroupRules.CreateIn(group, out id);
    }

    /// <summary>
    /// Whether the row holds a folder
    /// </summary>
    protected override bool CanDeleteRow(TreeGridRow row) {
        if (row == null) {
            return false;
        }

        // Rows without a tag and rows holding a template both give false; only folder rows
        // qualify.
        if (row.Tag == null) {
            return false;
        }

        return row.Tag is GroupNode;
    }

    /// <summary>
    /// Enables a folder or a payment register template
    /// </summary>
    protected override bool TryActivateItem(TreeGridRow row) {
        // Folders are checked first. A row tag that is neither a folder nor a template returns
        // false without any service call.
        GroupNode group = row.Tag as GroupNode;
        if (group != null) {
            StructRecord groupResult = DelegateBridge.ConvertAmountRecord3ToStructRecord(new AmountRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetLevel()));
            if (groupResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(groupResult.GetDescription());
                return false;
            }
            return true;
        }

        Listing listing = row.Tag as Listing;
        if (listing != null) {
            // Templates are enabled by their number, while folders above are enabled by their
            // level.
            FetchResult listingResult = DelegateBridge.ConvertBlobRecord2ToFetchResult(new BlobRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetNumber()));
            if (listingResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(listingResult.GetDescription());
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Disables a folder or a payment register template
    /// </summary>
    protected override void RemoveItem(TreeGridRow row) {
        // Dispatches the same way as TryActivateItem, but failures are only shown. The caller gets
        // no result, and the grid is not reloaded here.
        GroupNode group = row.Tag as GroupNode;
        if (group != null) {
            KeyedTextEntry groupResult = DelegateBridge.ConvertAmountRecord3ToKeyedTextEntry(new AmountRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetLevel()));

            if (groupResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(groupResult.GetDescription());
            }

            return;
        }

        Listing listing = row.Tag as Listing;
        if (listing != null) {
            KeyedTextEntry listingResult = DelegateBridge.ConvertBlobRecord2ToKeyedTextEntry(new BlobRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetNumber()));
            if (listingResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(listingResult.GetDescription());
            }
        }
    }

    /// <summary>
    /// Moves a folder or a payment register template into another folder
    /// </summary>
    protected override void MoveRow(TreeGridRow row, TreeGridRow targetRow) {
        // The target row's folder supplies the new parent level for both folders and templates.
        GroupNode targetGroup = targetRow.Tag as GroupNode;

        GroupNode group = row.Tag as GroupNode;
        if (group != null) {
            // The folder keeps its name; only its parent changes.
            ModifyResult groupResult = DelegateBridge.ConvertRecordEntry3ToModifyResult(new RecordEntry3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetLevel(), group.GetName(), targetGroup.GetLevel(), false, null));
            if (groupResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(groupResult.GetDescription());
            }

            // Reloads whether or not the move succeeded, so the grid always reflects the service's
            // state after the attempt.
            this.ReloadCatalog();

            return;
        }

        Listing listing = row.Tag as Listing;
        if (listing != null) {
            // A template move resends its title, code, label and reference unchanged, together
            // with the target folder's level.
            ObjectResponse listingResult = DelegateBridge.ConvertExtendedRecordPacketToObjectResponse(new ExtendedRecordPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetNumber(), listing.GetTitle(), targetGroup.GetLevel(), listing.GetCode(), listing.GetLabel(), listing.GetReference(), false, null));
            if (listingResult.GetMode() != ResultCode.Success) {
                AppContext.ShowError(listingResult.GetDescription());
            }

            this.ReloadCatalog();
        }
    }

    /// <summary>
    /// Edits the folder or template of a double clicked row
    /// </summary>
    protected override void OnRowDoubleClick(TreeGridRow row) {
        int id = -1;

        GroupNode group = row.Tag as GroupNode;
        if (group != null) {
            // After a successful edit the catalog is reloaded and the row for the returned id is
            // selected again. Folders pass true as the second argument, and templates pass false.
            if (TemplateGroupRules.Edit(group, out id)) {
                this.LoadCatalog(false);
                this.SelectRowById(id, true);
            }

            return;
        }

        Listing listing = row.Tag as Listing;
        if (listing != null) {
            if (EditItemDialog.EditItem(listing, out id)) {
                this.LoadCatalog(false);
                this.SelectRowById(id, false);
            }

            return;
        }
    }

    /// <summary>
    /// Filter on/active
    /// </summary>
    protected override bool AllowsFilter() {
        return true;
    }

    /// <summary>
    /// Catalog kind
    /// </summary>
    protected override CatalogKind GetDefaultMode() {
        return CatalogKind.PaymentRegisterTemplate;
    }

    /// <summary>
    /// Tree mode
    /// </summary>
    protected override bool IsTreeMode() {
        // The tree layout follows the base form's edit right.
        return base.CanEdit();
    }

    /// <summary>
    /// Editing allowed
    /// </summary>
    protected override bool AllowsEdit() {
        return true;
    }

    /// <summary>
    /// List of export columns
    /// </summary>
    protected override CatalogPickerForm.ExportColumn[] CreateExportColumns() {
        // Four export columns in grid order: name, code, responsible person and comment. Each one
        // reads a Listing field through TextOrEmpty.
        CatalogPickerForm.ExportColumn[] columns = new CatalogPickerForm.ExportColumn[4];

        // Each reader casts the node to Listing, so only template nodes can be exported through
        // these columns.
        columns[0] = new CatalogPickerForm.ExportColumn(ImportField.FRCName, (ColumnDefinition2 column, NodeBase node) => {
            return TextOrEmpty(column, ((Listing)node).GetTitle());
        });

        columns[1] = new CatalogPickerForm.ExportColumn(ImportField.FRCCode, (ColumnDefinition2 column, NodeBase node) => {
            return TextOrEmpty(column, ((Listing)node).GetCode());
        });

        columns[2] = new CatalogPickerForm.ExportColumn(ImportField.FRCRespPerson, (ColumnDefinition2 column, NodeBase node) => {
            return TextOrEmpty(column, ((Listing)node).GetLabel());
        });

        // The comment column uses the ReferenceText method instead of a lambda. It exports the raw
        // reference, not the single-line form shown in the grid.
        columns[3] = new CatalogPickerForm.ExportColumn(ImportField.FRCComment, this.ReferenceText);
        return columns;
    }

    /// <summary>
    /// Dataset for CSV export
    /// </summary>
    protected override bool SupportsHiding() {
        return true;
    }

    /// <summary>
    /// Export format for payment register templates
    /// </summary>
    protected override ActionKind GetExportFormat() {
        return ActionKind.PaymentRegisterTemplate;
    }

    /// <summary>
    /// Releases resources
    /// </summary>
    protected override void Dispose(bool disposing) {
        // Designer components are released only on an explicit dispose, not during finalization;
        // the base form then releases its own resources.
        if (disposing && this.components != null) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Designer
    /// </summary>
    private void InitializeComponent() {
        // nameColumn

        this.nameColumn = new NameColumn();

        // codeColumn

        this.codeColumn = new CustomTextColumn();

        // personColumn

        this.personColumn = new CustomTextColumn();

        // commentColumn

        this.commentColumn = new CustomTextColumn();

        // TemplatePickerForm

        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();

        // Grid::Columns

        this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.nameColumn,
            this.codeColumn,
            this.personColumn,
            this.commentColumn});

        // Grid::AllowUserToResizeRows

        this.Grid.SetShowLines(true);

        // nameColumn::DefaultCellStyle

        this.nameColumn.SetImage(null);

        // nameColumn::HeaderText

        this.nameColumn.HeaderText = UiText.TemplateNameHeader();

        // nameColumn::Name

        this.nameColumn.Name = ResourceStore.ResolveString(-415606668);

        // nameColumn::ReadOnly

        this.nameColumn.ReadOnly = true;

        // nameColumn::SortMode

        this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

        // nameColumn::Width

        this.nameColumn.Width = this.nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        // codeColumn::HeaderText

        this.codeColumn.HeaderText = UiText.CodeColumnHeader();

        // codeColumn::Name

        this.codeColumn.Name = ResourceStore.ResolveString(-415589337);

        // codeColumn::ReadOnly

        this.codeColumn.ReadOnly = true;

        // codeColumn::SortMode

        this.codeColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

        // codeColumn::Width

        this.codeColumn.Width = this.codeColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        // personColumn::HeaderText

        this.personColumn.HeaderText = UiText.gyr();

        // personColumn::Name

        this.personColumn.Name = ResourceStore.ResolveString(-415589323);

        // personColumn::ReadOnly

        this.personColumn.ReadOnly = true;

        // personColumn::SortMode

        this.personColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

        // personColumn::Width

        this.personColumn.Width = this.personColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        // commentColumn::HeaderText

        this.commentColumn.HeaderText = UiText.CommentHeader();

        // commentColumn::Name

        this.commentColumn.Name = ResourceStore.ResolveString(-415593741);

        // commentColumn::ReadOnly

        this.commentColumn.ReadOnly = true;

        // commentColumn::SortMode

        this.commentColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;

        // commentColumn::Width

        this.commentColumn.Width = this.commentColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        // TemplatePickerForm::FormClosed

        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler((object sender, System.Windows.Forms.FormClosedEventArgs args) => {
            if (this.GetMode() == CatalogPickerForm.FormMode.TaskList) {
                TemplatePickerForm.activeInstance = null;

                AppContext.RemoveEntryHandler(new EntryAction(this.OnAuditEntry));
            }
        });

        // TemplatePickerForm

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(500, 300);
        this.Name = ResourceStore.ResolveString(-415589157);
        this.Text = ResourceStore.ResolveString(-415589157);
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// View init
    /// </summary>
    private void InitializeView() {
        // IconList

        this.IconList.Images.Add(ImageResources.PaymentTemplateImage());

        // The insert, insert-sibling and open buttons are made visible only when the user has edit
        // rights. Otherwise they keep the setting the base form gave them.
        if (this.CanEdit()) {
            // InsertButton

            this.InsertButton.Visible = true;

            // InsertSiblingButton

            this.InsertSiblingButton.Visible = true;

            // OpenButton

            this.OpenButton.Visible = true;
        }
    }

    /// <summary>
    /// Closing allowed
    /// </summary>
    protected override bool AllowsClose() {
        return true;
    }

    /// <summary>
    /// Shows the selection state
    /// </summary>
    protected override void ShowBusy() {
        // Turns the selection state on for the payment register template catalog; HideBusy turns
        // it off for the same catalog kind.
        ItemSelectionForm3.ShowSelection(CatalogKind.PaymentRegisterTemplate, true);
    }

    /// <summary>
    /// Hides the selection state
    /// </summary>
    protected override void HideBusy() {
        ItemSelectionForm3.ShowSelection(CatalogKind.PaymentRegisterTemplate, false);
    }

    /// <summary>
    /// Creating new templates allowed
    /// </summary>
    protected override bool CanCreateItem() {
        // An invalid licence blocks creation even for administrators.
        if (!AppContext.GetLicense().IsValid()) {
            return false;
        }

        // Administrators, and then users with entry-editing rights, may create templates; everyone
        // else may not.
        if (AppContext.GetSession().IsAdministrator()) {
            return true;
        }

        if (AppContext.GetSession().CanEditEntries()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Editing a hierarchy node allowed
    /// </summary>
    protected override bool CanEditItem(NodeBase node) {
        if (node == null) {
            return false;
        }

        // Only template nodes can be edited here; folder nodes give false.
        Listing listing = node as Listing;
        if (listing == null) {
            return false;
        }

        // With no session, nothing is editable.
        if (AppContext.GetSession() == null) {
            return false;
        }

        if (AppContext.GetSession().IsAdministrator()) {
            return true;
        }

        if (AppContext.GetSession().CanEditEntries()) {
            return true;
        }

        // Other users need a slot range whose index equals the template number; the first match
        // found is used.
        SlotRange range = (from slot in AppContext.GetSession().GetSlotRanges()
                           where slot.GetIndex() == listing.GetNumber()
                           select slot).FirstOrDefault();
        if (range == null) {
            return false;
        }

        // Editable when the range start is nonzero or its end is not EditMode2.None. Example:
        // start 0 with end None gives false, while start 0 with any other end gives true.
        return range.GetStart() != 0 ||
            range.GetEnd() != EditMode2.None;
    }

    /// <summary>
    /// Copying templates allowed
    /// </summary>
    protected override bool CanCopyItem() {
        // Applies the same licence, administrator and entry-editing checks as CanCreateItem.
        if (!AppContext.GetLicense().IsValid()) {
            return false;
        }

        if (AppContext.GetSession().IsAdministrator()) {
            return true;
        }

        if (AppContext.GetSession().CanEditEntries()) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Reordering allowed
    /// </summary>
    protected override bool AllowsReorder() {
        return true;
    }

    /// <summary>
    /// Creates a folder copy
    /// </summary>
    protected override int GetItemSequence(ColumnSetBase columns, int? parentId) {
        GroupNode group = columns as GroupNode;

        // Creates a folder with the source folder's name under parentId. parentId is passed
        // through as given, including null.
        ConfigReply reply = DelegateBridge.ConvertFileRequestToConfigReply(new FileRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetName(), parentId, null));
        if (reply.GetMode() != ResultCode.Success) {
            AppContext.ShowError(reply.GetDescription());
            return -1;
        }

        // Returns the new folder's position from the reply, cast to int; the -1 above signals
        // failure.
        return (int)reply.GetPositionMessage().GetPosition();
    }

    /// <summary>
    /// Creates a template copy
    /// </summary>
    protected override int CreateItemSequence(StatefulRecordBase record, int parentId) {
        // A reservation is obtained first because its text is part of the create request below. If
        // obtaining it fails, nothing is created and -1 is returned.
        CallResult lockResult = DelegateBridge.ConvertLockRequestToCallResult(new LockRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (lockResult.GetMode() != ResultCode.Success) {
            AppContext.ShowError(lockResult.GetDescription());
            return -1;
        }

        Listing listing = record as Listing;

        // The copy takes the source template's title, label and reference, with the reserved text
        // and parentId sent alongside them.
        ReferenceResponse response = DelegateBridge.ConvertExtendedBlobRecordToReferenceResponse(new ExtendedBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listing.GetTitle(), parentId, lockResult.GetReservation().GetText(), listing.GetLabel(), listing.GetReference(), null));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return -1;
        }

        // Returns the new template's position from the reply.
        return response.GetReference().GetPosition();
    }

    // Factory
    private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
        // Called through the shared factory in PickItem, so the base picker gets a form in the
        // mode it asks for.
        return new TemplatePickerForm(mode);
    }

    // Comment column text
    private string ReferenceText(ColumnDefinition2 column, NodeBase node) {
        // Produces the export text for the comment column from the template's raw reference.
        return TextOrEmpty(column, ((Listing)node).GetReference());
    }
}
