using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Contractor catalog form: groups are NavigationNode rows, contractors are AccountChoice rows, and
/// the group/item hooks of CatalogPickerForm are routed to GroupService, ItemService or
/// DelegateBridge calls.
/// </summary>
internal sealed class ContractorForm : CatalogPickerForm
{
    /// <summary>
    /// Single Normal-mode window; ShowForm reuses it and OnFormClosed clears it. Select-mode
    /// pickers never touch this field.
    /// </summary>
    private static ContractorForm instance;
    /// <summary>
    /// Created lazily on the first OpenLookup and reused for every later lookup.
    /// </summary>
    private static CatalogPickerForm.FormFactory factory;

    private AccountChoice[] contractors;
    private IContainer components;

    private NameColumn colName;
    private CustomTextColumn colFullName;
    private CustomTextColumn colINN;
    private CustomTextColumn colKPP;
    private CustomTextColumn colAddress;
    private CustomTextColumn colBank;
    private CustomTextColumn colBIK;
    private CustomTextColumn colSettlementAccount;
    private CustomTextColumn colCorrespondentAccount;
    private CustomTextColumn colComment;
    private CustomTextColumn colOriginal;

    /// <summary>
    /// Id of a group or item left out of the tree, so a picker can hide the entry being edited. It
    /// is matched against both group and contractor ids.
    /// </summary>
    private int? IDToBeSkipped = null;

    protected ContractorForm(FormMode mode) : base(mode)
    {
        // Columns must exist before ApplyColumnPermissions runs below, or it would dereference
        // null fields.
        ComponentEnter();
        this.Text = UiText.ContractorsTitle();
        UpdateDropState();
        LoadImage();
        if (mode == FormMode.TaskList)
        {
            // Only the Normal-mode window listens for change entries. OnFormClosed removes the
            // handler under the same mode check.
            AppContext.AddEntryHandler(new EntryAction(OnEntry));
        }
        ApplyColumnPermissions();
    }

    /// <summary>
    /// Hides tax and bank columns the current user may not view. Export columns are built
    /// separately in CreateExportColumns and are not covered by these checks.
    /// </summary>
    private void ApplyColumnPermissions()
    {
        colINN.Visible = Permissions.ShowINN();
        colKPP.Visible = Permissions.ShowKPP();
        colBIK.Visible = Permissions.ShowBIK();
        colSettlementAccount.Visible = Permissions.ShowSettlementAccount();
        colCorrespondentAccount.Visible = Permissions.ShowCorrespondentAccount();
    }

    private void OnEntry(AuditEntry2 entry)
    {
        // A ContractorsChanged entry reloads only when IsDataStale reports the loaded tree as out
        // of date, so entries that bring no new data skip the server round trip.
        if (GetMode() == FormMode.TaskList && entry.GetKind() == EventKind.ContractorsChanged)
        {
            if (!IsDataStale())
                return;

            ReloadCatalog();
        }
    }

    /// <summary>
    /// Builds the grid columns. The AddRange order must match the value arrays in LoadItems and
    /// AddStringsToBranch: In-holding comes before Comment even though Comment is declared first.
    /// </summary>
    private void ComponentEnter()
    {
        colName = new NameColumn();
        colFullName = new CustomTextColumn();
        colINN = new CustomTextColumn();
        colKPP = new CustomTextColumn();
        colAddress = new CustomTextColumn();
        colBank = new CustomTextColumn();
        colBIK = new CustomTextColumn();
        colSettlementAccount = new CustomTextColumn();
        colCorrespondentAccount = new CustomTextColumn();
        colComment = new CustomTextColumn();
        colOriginal = new CustomTextColumn();

        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();

        //
        // grid
        //

        this.Grid.Columns.AddRange(new DataGridViewColumn[]
        {
            colName,
            colFullName,
            colINN,
            colKPP,
            colAddress,
            colBank,
            colBIK,
            colSettlementAccount,
            colCorrespondentAccount,
            colOriginal,
            colComment
        });

        Grid.SetShowLines(true);

        colName.SetImage(null);
        colName.HeaderText = UiText.Name();
        colName.Name = ResourceStore.ResolveString(-415611920);
        colName.ReadOnly = true;
        colName.SortMode = DataGridViewColumnSortMode.Programmatic;
        // Width is the preferred width of the header and the current cells plus 5 pixels of
        // padding. The grid is still empty here, so the header sets the width.
        colName.Width = colName.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colFullName.HeaderText = UiText.FullName();
        colFullName.Name = ResourceStore.ResolveString(-415592114);
        colFullName.ReadOnly = true;
        colFullName.SortMode = DataGridViewColumnSortMode.Programmatic;
        colFullName.Width = colFullName.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colINN.HeaderText = UiText.Inn();
        colINN.Name = ResourceStore.ResolveString(-415592101);
        colINN.ReadOnly = true;
        colINN.SortMode = DataGridViewColumnSortMode.Programmatic;
        colINN.Width = colINN.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colKPP.HeaderText = UiText.Kpp();
        colKPP.Name = ResourceStore.ResolveString(-415592085);
        colKPP.ReadOnly = true;
        colKPP.SortMode = DataGridViewColumnSortMode.Programmatic;
        colKPP.Width = colKPP.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colAddress.HeaderText = UiText.Address();
        colAddress.Name = ResourceStore.ResolveString(-415592069);
        colAddress.ReadOnly = true;
        colAddress.SortMode = DataGridViewColumnSortMode.Programmatic;
        colAddress.Width = colAddress.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colBank.HeaderText = UiText.Bank();
        colBank.Name = ResourceStore.ResolveString(-415592715);
        colBank.ReadOnly = true;
        colBank.SortMode = DataGridViewColumnSortMode.Programmatic;
        colBank.Width = colBank.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colBIK.HeaderText = UiText.Bik();
        colBIK.Name = ResourceStore.ResolveString(-415592826);
        colBIK.ReadOnly = true;
        colBIK.SortMode = DataGridViewColumnSortMode.Programmatic;
        colBIK.Width = colBIK.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colSettlementAccount.HeaderText = UiText.SettlementAccount();
        colSettlementAccount.Name = ResourceStore.ResolveString(-415592810);
        colSettlementAccount.ReadOnly = true;
        colSettlementAccount.SortMode = DataGridViewColumnSortMode.Programmatic;
        colSettlementAccount.Width = colSettlementAccount.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colCorrespondentAccount.HeaderText = UiText.CorrespondentAccount();
        colCorrespondentAccount.Name = ResourceStore.ResolveString(-415612267);
        colCorrespondentAccount.ReadOnly = true;
        colCorrespondentAccount.SortMode = DataGridViewColumnSortMode.Programmatic;
        colCorrespondentAccount.Width = colCorrespondentAccount.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colComment.HeaderText = UiText.Comment();
        colComment.Name = ResourceStore.ResolveString(-415593741);
        colComment.ReadOnly = true;
        colComment.SortMode = DataGridViewColumnSortMode.Programmatic;
        colComment.Width = colComment.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        colOriginal.HeaderText = UiText.InHolding();
        // Shares a resolved name id with colComment, so looking up by this name can find either
        // column.
        colOriginal.Name = ResourceStore.ResolveString(-415593741);
        colOriginal.ReadOnly = true;
        colOriginal.SortMode = DataGridViewColumnSortMode.Programmatic;
        colOriginal.Width = colOriginal.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;

        FormClosed += new FormClosedEventHandler(OnFormClosed);

        //
        // AutoScaleDimensions
        //

        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;

        //
        // ClientSize
        //

        ClientSize = new System.Drawing.Size(500, 300);

        //
        // Name
        //

        Name = ResourceStore.ResolveString(-415592185);
        Text = ResourceStore.ResolveString(-415592185);

        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        // Paired with SuspendLayout above; passing false defers the layout pass to the caller.
        this.ResumeLayout(false);
    }

    private void LoadImage()
    {
        // This is added after the base images, while rows use indexes 0 for groups and 2 for
        // contractors, so it does not take either of those slots.
        IconList.Images.Add(ImageResources.GetContractorImage());

        // The insert and open buttons are shown only to editors. Read-only users keep whatever
        // visibility the base form sets.
        if (CanEdit())
        {
            InsertButton.Visible = true;
            InsertSiblingButton.Visible = true;
            OpenButton.Visible = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    protected override bool CanOpen()
    {
        return AppContext.GetSession().IsAdministrator();
    }

    /// <summary>
    /// Adds the subgroups of start recursively, then its contractors, under node. Subgroups come
    /// first, so inside any group they are listed before its items.
    /// </summary>
    private void AddStringsToBranch(TreeGridRow node, NavigationNode start)
    {
        if (start.GetChildren8() == null)
            return;

        foreach (NavigationNode entity in start.GetChildren8())
        {
            if (IDToBeSkipped.HasValue)
            {
                int? savedID = IDToBeSkipped;
                int entityID = entity.GetId();
                // Skipping a group also drops its whole subtree, because the recursive call below
                // is never reached for it.
                if (savedID == entityID && savedID.HasValue)
                    continue;
            }

            // Hidden entries are shown only when the filter is unsupported or its box is checked.
            // When they are shown, they are drawn struck through.
            if (!IsFilterSupported() || IsFilterChecked() || !entity.GetIsHidden())
            {
                TreeGridRow new_node = node.GetChildRows().AddTextRow(entity.GetTitle());
                new_node.SetImageIndex(0);
                new_node.Tag = entity;
                new_node.SetMarked(true);
                if (IsFilterSupported() && entity.GetIsHidden())
                {
                    new_node.GetCells()[0].Style.Font = GetStrikeFont();
                }
                AddStringsToBranch(new_node, entity);
            }
        }

        // Nested contractors are not passed through IsRowVisible, unlike root-level ones in
        // LoadItems, and IDToBeSkipped is not checked for them.
        foreach (AccountChoice entity in start.GetItems())
        {
            if (PassesItemFilter(entity))
            {
                if (!IsFilterSupported() || IsFilterChecked() || !entity.GetIsHidden())
                {
                    TreeGridRow row = node.GetChildRows().AddValuesRow(new object[]
                    {
                        entity.GetName(),
                        entity.GetFullName(),
                        entity.GetInn(),
                        entity.GetKpp(),
                        entity.GetAddress(),
                        entity.GetBank(),
                        entity.GetBik(),
                        entity.GetSettlementAccount(),
                        entity.GetCorrespondentAccount(),
                        AppContext.BoolToText(entity.GetInHolding()),
                        DateComboHelper.ToSingleLine(entity.GetComment())
                    });

                    row.Tag = entity;
                    row.SetImageIndex(2);
                    if (IsFilterSupported() && entity.GetIsHidden())
                    {
                        row.GetCells()[0].Style.Font = GetStrikeFont();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Super users and administrators see every node. Anyone else sees only contractors whose
    /// identifier is in their allowed list. Groups and a null allowed list both yield false.
    /// </summary>
    protected override bool IsRowVisible(NodeBase node)
    {
        if (node == null)
            return false;

        if (AppContext.GetSession() == null)
            return false;

        if (AppContext.GetSession().IsSuperUser() || AppContext.GetSession().IsAdministrator())
            return true;

        AccountChoice c = node as AccountChoice;
        if (c == null)
            return false;

        if (AppContext.GetSession().GetAllowedContractorIds() == null)
            return false;

        if (AppContext.GetSession().GetAllowedContractorIds().Contains(c.GetIdentifier()))
            return true;

        return false;
    }

    // Заполняет заново дерево 
    protected override bool LoadItems()
    {
        // On failure, contractors is set to null and the grid is emptied, so no stale rows stay
        // after a failed reload.
        ViewSchema data_result = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (data_result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(data_result.GetDescription());
            contractors = null;
            Grid.GetRootRows().Clear();
            return false;
        }

        // Contractor rows are added to the root after all group rows, so the root lists groups
        // first and then ungrouped contractors.
        contractors = data_result.GetViewColumns();
        Grid.GetRootRows().Clear();
        foreach (NavigationNode letter2 in data_result.GetViewRelations())
        {
            if (IDToBeSkipped.HasValue)
            {
                int? savedID = IDToBeSkipped;
                int letterID = letter2.GetId();
                if (savedID == letterID && savedID.HasValue)
                {
                    continue;
                }
            }
            if (!IsFilterSupported() || IsFilterChecked() || !letter2.GetIsHidden())
            {
                TreeGridRow tr2 = Grid.GetRootRows().AddTextRow(letter2.GetTitle());
                tr2.Tag = letter2;
                tr2.SetImageIndex(0);
                tr2.SetMarked(true);
                if (IsFilterSupported() && letter2.GetIsHidden())
                {
                    tr2.GetCells()[0].Style.Font = GetStrikeFont();
                }
                AddStringsToBranch(tr2, letter2);
            }
        }

        //
        // заполняем новосозданное дерево 
        //

        foreach (AccountChoice c in data_result.GetViewColumns())
        {
            if (PassesItemFilter(c) && IsRowVisible(c))
            {
                if (!IsFilterSupported() || IsFilterChecked() || !c.GetIsHidden())
                {
                    TreeGridRow row = Grid.GetRootRows().AddValuesRow(new object[]
                    {
                        c.GetName(),
                        c.GetFullName(),
                        c.GetInn(),
                        c.GetKpp(),
                        c.GetAddress(),
                        c.GetBank(),
                        c.GetBik(),
                        c.GetSettlementAccount(),
                        c.GetCorrespondentAccount(),
                        AppContext.BoolToText(c.GetInHolding()),
                        DateComboHelper.ToSingleLine(c.GetComment())
                    });
                    row.Tag = c;
                    row.SetImageIndex(2);
                    if (IsFilterSupported() && c.GetIsHidden())
                    {
                        row.GetCells()[0].Style.Font = GetStrikeFont();
                    }
                }
            }
        }
        return true;
    }

    protected override bool CanSelect(NodeBase node)
    {
        if (node == null)
            return false;

        // Hard casts: the base class must pass only contractors here and only groups to
        // IsValidCode, or an InvalidCastException is thrown.
        AccountChoice c = (AccountChoice)node;
        return ItemService.EditById(c.GetId());
    }

    protected override bool IsValidCode(NodeBase node)
    {
        if (node == null)
            return false;

        NavigationNode group = (NavigationNode)node;
        return GroupService.EditById(group.GetId());
    }

    protected override bool TryRemove(NodeBase node)
    {
        if (node == null)
            return false;

        AccountChoice c = (AccountChoice)node;
        CalibrationResponse task = DelegateBridge.ConvertIndexedPayload2ToCalibrationResponse(new IndexedPayload2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), c.GetId()));
        if (task.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(task.GetDescription());
            return false;
        }
        return true;
    }

    protected override bool CanDeleteNode(NodeBase node)
    {
        if (node == null)
            return false;

        NavigationNode group = (NavigationNode)node;
        ValueEntry task = DelegateBridge.ConvertListRequestToValueEntry(new ListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetId()));
        if (task.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(task.GetDescription());
            return false;
        }
        return true;
    }

    public override bool HasSelectedRow()
    {
        // In preserve-selection mode any StatefulRecordBase tag counts as a selection, not just a
        // contractor. GetCurrentRow must be non-null here.
        if (PreserveSelection)
            return Grid.GetCurrentRow().Tag is StatefulRecordBase;

        return Grid.GetCurrentRow().Tag is AccountChoice;
    }

    /// <summary>
    /// The code is first set to -1, so callers see -1 whenever the service leaves it unset.
    /// </summary>
    protected override bool TryGetSelectedId(out int code)
    {
        code = -1;
        return ItemService.Create(out code);
    }

    protected override bool TryGetNextId(out int code)
    {
        code = -1;
        return GroupService.Create(out code);
    }

    protected override bool TryGetId(NodeBase node, out int code)
    {
        code = -1;
        if (node == null)
            return false;

        NavigationNode group = (NavigationNode)node;
        return ItemService.CreateIn(group, out code);
    }

    protected override bool TryGetRowId(ColumnSetBase node, out int code)
    {
        code = -1;
        if (node == null)
            return false;

        NavigationNode group = (NavigationNode)node;
        return GroupService.CreateIn(group, out code);
    }

    /// <summary>
    /// If the window is already open it is reloaded and brought forward instead of opening a second
    /// one. If the first load fails, the new form is disposed and the field is reset so a later
    /// call tries again.
    /// </summary>
    public static void ShowForm()
    {
        if (instance != null)
        {
            instance.ReloadCatalog();
            instance.BringToFront();
            return;
        }

        instance = new ContractorForm(FormMode.TaskList);
        instance.MdiParent = AppContext.GetMainForm();
        if (!instance.LoadCatalog(false))
        {
            AppContext.RemoveEntryHandler(new EntryAction(instance.OnEntry));
            instance.Dispose();
            instance = null;
            return;
        }
        instance.ApplyStartupState();
        instance.Show();
    }

    public static AccountChoice SelectItem(int? selectedId, int? skippedId, out bool ok)
    {
        return ShowItemPicker(selectedId, skippedId, out ok, null);
    }

    /// <summary>
    /// Returns the chosen contractor with ok true. Ignore returns null with ok true, which means an
    /// empty choice. Cancel, a failed load, or OK with no current row returns null with ok false.
    /// </summary>
    public static AccountChoice ShowItemPicker(int? selectedId, int? skippedId, out bool ok, ItemPredicate filter)
    {
        ok = true;
        using (ContractorForm form = new ContractorForm(FormMode.TaskPicker))
        {
            form.IDToBeSkipped = skippedId;
            form.ItemFilter = filter;
            if (!form.LoadCatalog(false))
            {
                ok = false;
                return null;
            }

            form.SelectRowById(selectedId, false);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    // This cast throws if the current row is a group row when the dialog closes
                    // with OK.
                    return (AccountChoice)form.Grid.GetCurrentRow().Tag;
                }
            }
            else if (result == DialogResult.Ignore)
            {
                return null;
            }
        }

        ok = false;
        return null;
    }

    public static StatefulRecordBase OpenLookup(int? selectedId, out bool ok)
    {
        if (factory == null)
        {
            factory = new CatalogPickerForm.FormFactory(MakeForm2);
        }
        return CatalogPickerForm.PickItem(factory, selectedId, out ok);
    }

    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        if (GetMode() == FormMode.TaskList)
        {
            instance = null;
            // Removal uses a new delegate; delegate equality matches the same target and method,
            // so the handler added in the constructor is removed.
            AppContext.RemoveEntryHandler(new EntryAction(OnEntry));
        }
    }

    /// <summary>
    /// Only group rows pass here. Contractor rows and untagged rows return false.
    /// </summary>
    protected override bool CanDeleteRow(TreeGridRow node)
    {
        if (node == null)
            return false;

        if (node.Tag == null)
            return false;

        if (node.Tag is NavigationNode)
            return true;

        return false;
    }

    /// <summary>
    /// Group rows call ShowContractorGroup and contractor rows call ShowContractor. Any other tag
    /// returns false.
    /// </summary>
    protected override bool TryActivateItem(TreeGridRow node)
    {
        NavigationNode parent = node.Tag as NavigationNode;
        if (parent != null)
        {
            ReferenceRecord4 task = DelegateBridge.ConvertBinaryBlobItemToReferenceRecord4(new BinaryBlobItem(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), parent.GetId()));
            if (task.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(task.GetDescription());
                return false;
            }
            else
            {
                return true;
            }
        }

        AccountChoice c = node.Tag as AccountChoice;
        if (c != null)
        {
            ExtendedRecord4 data_result = DelegateBridge.ConvertIndexedChunkBlobToExtendedRecord4(new IndexedChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), c.GetId()));
            if (data_result.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(data_result.GetDescription());
                return false;
            }
            else
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Hides the entry on the server. Errors are only shown to the user, and the catalog is not
    /// reloaded here.
    /// </summary>
    protected override void RemoveItem(TreeGridRow node)
    {
        NavigationNode l = node.Tag as NavigationNode;
        if (l != null)
        {
            KeyedTextEntry task = DelegateBridge.ConvertBinaryBlobItemToKeyedTextEntry(new BinaryBlobItem(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), l.GetId()));
            if (task.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(task.GetDescription());
            }

            return;
        }

        AccountChoice c = node.Tag as AccountChoice;

        if (c != null)
        {
            KeyedTextEntry task = DelegateBridge.ConvertIndexedChunkBlobToKeyedTextEntry(new IndexedChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), c.GetId()));
            if (task.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(task.GetDescription());
            }
        }
    }

    /// <summary>
    /// new_node must be a group row: new_parent.GetId() is dereferenced with no null check. Every
    /// field of the moved entry is resent unchanged apart from the parent.
    /// </summary>
    protected override void MoveRow(TreeGridRow node, TreeGridRow new_node)
    {
        NavigationNode new_parent = new_node.Tag as NavigationNode;
        NavigationNode node_letter = node.Tag as NavigationNode;

        if (node_letter != null)
        {
            SingleItemEntry task = DelegateBridge.ConvertReadRequestToSingleItemEntry(new ReadRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node_letter.GetId(), node_letter.GetTitle(), new_parent.GetId(), false, null));
            if (task.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(task.GetDescription());
            }

            // The catalog is reloaded even when the update failed, so the grid goes back to the
            // server state.
            ReloadCatalog();

            return;
        }

        AccountChoice c = node.Tag as AccountChoice;
        if (c != null)
        {
            PayloadRecord task = DelegateBridge.ConvertLogRequestToPayloadRecord(new LogRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), c.GetId(), c.GetName(), new_parent.GetId(), c.GetFullName(), c.GetInn(), c.GetKpp(), c.GetAddress(), c.GetBank(), c.GetBik(), c.GetSettlementAccount(), c.GetCorrespondentAccount(), c.GetComment(), false, null, c.GetInHolding()));
            if (task.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(task.GetDescription());
            }

            ReloadCatalog();
        }
    }

    /// <summary>
    /// After a successful edit the tree is reloaded and the returned id is selected again. The
    /// second argument is true for groups and false for contractors.
    /// </summary>
    protected override void OnRowDoubleClick(TreeGridRow node)
    {
        int code = -1;
        NavigationNode l = node.Tag as NavigationNode;
        if (l != null)
        {
            if (GroupService.Edit(l, out code))
            {
                LoadCatalog(false);
                SelectRowById(code, true);
            }

            return;
        }

        AccountChoice c = node.Tag as AccountChoice;
        if (c != null && ItemService.Edit(c, out code))
        {
            LoadCatalog(false);
            SelectRowById(code, false);
        }
    }

    protected override bool AllowsFilter()
    {
        return true;
    }

    protected override CatalogKind GetDefaultMode()
    {
        return CatalogKind.Contractors;
    }

    /// <summary>
    /// The tree layout is tied to edit rights, so non-editors get the flat mode chosen by the base
    /// class.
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
    /// Column order and fields match the grid except Comment, which is exported raw rather than
    /// flattened to one line.
    /// </summary>
    protected override ExportColumn[] CreateExportColumns()
    {
        return new ExportColumn[]
        {
            new ExportColumn(ImportField.ContractorName, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetName())),
            new ExportColumn(ImportField.ContractorFullName, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetFullName())),
            new ExportColumn(ImportField.ContractorINN, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetInn())),
            new ExportColumn(ImportField.ContractorKPP, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetKpp())),
            new ExportColumn(ImportField.ContractorAddress, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetAddress())),
            new ExportColumn(ImportField.ContractorBank, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetBank())),
            new ExportColumn(ImportField.ContractorBIK, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetBik())),
            new ExportColumn(ImportField.ContractorSettlementAccount, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetSettlementAccount())),
            new ExportColumn(ImportField.ContractorCorrespondentAccount, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetCorrespondentAccount())),
            new ExportColumn(ImportField.ContractorInHolding, (column, node) => GetCaptionText(column, ((AccountChoice)node).GetInHolding())),
            new ExportColumn(ImportField.ContractorComment, (column, node) => TextOrEmpty(column, ((AccountChoice)node).GetComment()))
        };
    }

    protected override bool SupportsHiding()
    {
        return true;
    }

    protected override ActionKind GetExportFormat()
    {
        return ActionKind.Contractors;
    }

    protected override bool AllowsClose()
    {
        return true;
    }

    protected override void ShowBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.Contractors, true);
    }

    protected override void HideBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.Contractors, false);
    }

    /// <summary>
    /// The license must allow creation first. After that, a super user or a user with the create
    /// right may create. Copying follows the same pattern.
    /// </summary>
    protected override bool CanCreateItem()
    {
        if (!AppContext.GetLicense().IsValid())
            return false;

        if (AppContext.GetSession().IsSuperUser())
            return true;

        if (AppContext.GetSession().CanEditContractors())
            return true;

        return false;
    }

    protected override bool CanCopyItem()
    {
        if (!AppContext.GetLicense().IsValid())
            return false;

        if (AppContext.GetSession().IsSuperUser())
            return true;

        if (AppContext.GetSession().CanEditContractors())
            return true;

        return false;
    }

    protected override bool AllowsReorder()
    {
        return true;
    }

    /// <summary>
    /// Despite its name, this inserts a group under parentCode and returns the new id, or -1 after
    /// showing the error.
    /// </summary>
    protected override int GetItemSequence(ColumnSetBase node, int? parentCode)
    {
        NavigationNode group = node as NavigationNode;
        WriteResponse task = DelegateBridge.ConvertIdentityInsertRequestToWriteResponse(new IdentityInsertRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetTitle(), parentCode, null));
        if (task.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(task.GetDescription());
            return -1;
        }
        return task.GetGroup().GetOrdinal();
    }

    /// <summary>
    /// Inserts a contractor under parentCode and returns its new id, or -1 on failure. A record
    /// that is not an AccountChoice causes a NullReferenceException.
    /// </summary>
    protected override int CreateItemSequence(StatefulRecordBase record, int parentCode)
    {
        AccountChoice c = record as AccountChoice;
        AmountRecord2 task = DelegateBridge.ConvertExtendedRecord5ToAmountRecord2(new ExtendedRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), c.GetName(), parentCode, c.GetFullName(), c.GetInn(), c.GetKpp(), c.GetAddress(), c.GetBank(), c.GetBik(), c.GetSettlementAccount(), c.GetCorrespondentAccount(), c.GetComment(), null, c.GetInHolding()));
        if (task.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(task.GetDescription());
            return -1;
        }
        return task.GetAmount().GetKey();
    }

    private static CatalogPickerForm MakeForm2(FormMode mode)
    {
        return new ContractorForm(mode);
    }
}
