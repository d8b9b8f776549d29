/*
 * Shows a projects catalog as a tree grid of TreeNode2 nodes with ReportRow rows attached, built
 * on CatalogPickerForm. It runs either as one shared MDI window in TaskList mode, kept in the
 * static instance and reloaded on DocumentUpdated audit entries when the data is stale, or as a
 * modal picker in TaskPicker mode that returns the chosen ReportRow. LoadItems adds the nodes
 * first, recursing through AddChildRows, and then the root-level reports. Delete, activate, move
 * and insert overrides send DelegateBridge requests carrying the session's limit and owner id, and
 * they show the result's description whenever it is not Success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ProjectBrowserForm : CatalogPickerForm
{
    /// <summary>
    /// The one TaskList window used by ShowInstance. It is reset to null in OnFormClosed and when
    /// the first load fails, so the next call builds a new window.
    /// </summary>
    private static ProjectBrowserForm instance;
    /// <summary>
    /// Rows from the last successful LoadItems; set to null when a load fails.
    /// </summary>
    private ReportRow[] reportRows;
    private IContainer components;
    private NameColumn nameColumn;
    private CustomTextColumn contractorColumn;
    private CustomTextColumn commentColumn;
    /// <summary>
    /// Created on the first PickRecord call and reused by every later call.
    /// </summary>
    private static FormFactory factory;
    /// <summary>
    /// Node id left out of the tree, set by SelectItemWithFilter; null excludes nothing. Only tree
    /// nodes are compared with it, never report rows.
    /// </summary>
    private int? excludedId = null;

    /// <summary>
    /// InitializeComponent must run first so the grid columns exist before the title, icons and
    /// button visibility are set.
    /// </summary>
    protected ProjectBrowserForm(FormMode mode) : base(mode)
    {
        this.InitializeComponent();
        this.Text = UiText.ProjectsTitle();
        this.UpdateDropState();
        this.InitializeIcons();
        // Only TaskList forms subscribe to audit entries; the subscription is dropped again in
        // OnFormClosed or when ShowInstance's first load fails.
        if (mode == FormMode.TaskList)
        {
            AppContext.AddEntryHandler(new EntryAction(this.OnAuditEntry));
        }
    }

    private void OnAuditEntry(AuditEntry2 entry)
    {
        // Reloads only for a document update, and only when IsDataStale returns true; other entry
        // kinds and picker forms are ignored.
        if ((this.GetMode() == FormMode.TaskList) && (entry.GetKind() == EventKind.DocumentUpdated))
        {
            if (!this.IsDataStale())
            {
                return;
            }
            this.ReloadCatalog();
        }
    }

    protected override bool CanOpen()
    {
        // Opening requires edit rights on the current session.
        return AppContext.GetSession().GetHasEditRights();
    }

    /// <summary>
    /// Adds each child node under parentRow and recurses into it before going on to the next child,
    /// so the rows mirror the node depth. It then appends parentNode's attachments as report rows.
    /// When the child list is null, neither children nor attachments are added.
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow, TreeNode2 parentNode)
    {
        if (parentNode.GetChildren3() != null)
        {
            foreach (TreeNode2 child in parentNode.GetChildren3())
            {
                if (this.excludedId.HasValue)
                {
                    int? excluded = this.excludedId;
                    int childId = child.GetId();
                    // Equivalent to comparing the int? with childId: true only when a value is set
                    // and equals the id, so the excluded node and its whole subtree are skipped.
                    if ((excluded.GetValueOrDefault() == childId) && excluded.HasValue)
                    {
                        continue;
                    }
                }
                // A hidden child and its subtree are dropped only when filtering is supported but
                // unchecked; otherwise the child is kept and struck through if hidden.
                if (!(this.IsFilterSupported() && (!this.IsFilterChecked() && child.GetIsHidden())))
                {
                    TreeGridRow childRow = parentRow.GetChildRows().AddTextRow(child.GetName());
                    childRow.SetImageIndex(0);
                    childRow.Tag = child;
                    childRow.SetMarked(true);
                    if (this.IsFilterSupported() && child.GetIsHidden())
                    {
                        childRow.GetCells()[0].Style.Font = this.GetStrikeFont();
                    }
                    this.AddChildRows(childRow, child);
                }
            }
            // Attachments must pass the item filter, but unlike root-level reports in LoadItems
            // they are not checked with IsRowVisible.
            foreach (ReportRow report in parentNode.GetAttachments())
            {
                if (this.PassesItemFilter(report))
                {
                    if (!(this.IsFilterSupported() && (!this.IsFilterChecked() && report.GetIsHidden())))
                    {
                        // The three values are title, caption and the path flattened to one line,
                        // matching the name, contractor and comment columns.
                        TreeGridRow reportRow = parentRow.GetChildRows().AddValuesRow(new object[] { report.GetTitle(), report.GetCaption(), DateComboHelper.ToSingleLine(report.GetPath()) });
                        reportRow.Tag = report;
                        // Image index 2 marks report rows, while node rows use index 0.
                        reportRow.SetImageIndex(2);
                        if (this.IsFilterSupported() && report.GetIsHidden())
                        {
                            reportRow.GetCells()[0].Style.Font = this.GetStrikeFont();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Administrators and users who can edit contractors see every non-null item. Other users see
    /// only report rows whose identifier appears in the session's allowed ids. For example, with
    /// allowed ids 3 and 7, identifier 7 is shown and 5 is not. A missing session, a null id list
    /// and any non-report node all give false.
    /// </summary>
    protected override bool IsRowVisible(NodeBase e)
    {
        if (e != null)
        {
            if (AppContext.GetSession() == null)
            {
                return false;
            }
            if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditContractors())
            {
                return true;
            }
            ReportRow report = e as ReportRow;
            if (report != null)
            {
                if (AppContext.GetSession().GetAllowedIds() == null)
                {
                    return false;
                }
                if (new List<int>(AppContext.GetSession().GetAllowedIds()).Contains(report.GetIdentifier()))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Requests the catalog for the session's limit and owner. On failure it shows the error,
    /// clears the stored rows and the grid, and returns false, which makes ShowInstance and
    /// SelectItemWithFilter abandon the form.
    /// </summary>
    protected override bool LoadItems()
    {
        ItemSource source = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (source.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(source.GetDescription());
            this.reportRows = null;
            Grid.GetRootRows().Clear();
            return false;
        }
        this.reportRows = source.GetRows();
        // Clearing first keeps a reload from adding the rows a second time.
        Grid.GetRootRows().Clear();
        // All top-level nodes and their subtrees are added before any root-level report, so
        // reports always follow the nodes at the root.
        foreach (TreeNode2 node in source.GetTreeNodes())
        {
            if (this.excludedId.HasValue)
            {
                int? excluded = this.excludedId;
                int nodeId = node.GetId();
                if ((excluded.GetValueOrDefault() == nodeId) && excluded.HasValue)
                {
                    continue;
                }
            }
            if (!(this.IsFilterSupported() && (!this.IsFilterChecked() && node.GetIsHidden())))
            {
                TreeGridRow row = Grid.GetRootRows().AddTextRow(node.GetName());
                row.Tag = node;
                row.SetImageIndex(0);
                row.SetMarked(true);
                if (this.IsFilterSupported() && node.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = this.GetStrikeFont();
                }
                this.AddChildRows(row, node);
            }
        }
        // Root reports must pass both the item filter and IsRowVisible before the hidden-item rule
        // is applied.
        foreach (ReportRow report in source.GetRows())
        {
            if (this.PassesItemFilter(report) && this.IsRowVisible(report))
            {
                if (!(this.IsFilterSupported() && (!this.IsFilterChecked() && report.GetIsHidden())))
                {
                    TreeGridRow reportRow = Grid.GetRootRows().AddValuesRow(new object[] { report.GetTitle(), report.GetCaption(), DateComboHelper.ToSingleLine(report.GetPath()) });
                    reportRow.Tag = report;
                    reportRow.SetImageIndex(2);
                    if (this.IsFilterSupported() && report.GetIsHidden())
                    {
                        reportRow.GetCells()[0].Style.Font = this.GetStrikeFont();
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Expects a ReportRow, since the cast throws for any other node type. The answer is whatever
    /// the edit dialog returns for the report's id.
    /// </summary>
    protected override bool CanSelect(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }
        ReportRow report = (ReportRow) e;
        return EntryEditForm.ShowById(report.GetId());
    }

    /// <summary>
    /// Expects a TreeNode2; SelectionRules decides from the node id alone.
    /// </summary>
    protected override bool IsValidCode(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }
        TreeNode2 node = (TreeNode2) e;
        return SelectionRules.CanSelectId(node.GetId());
    }

    /// <summary>
    /// Expects a ReportRow and sends a remove request for its id. A non-Success result shows the
    /// description and returns false.
    /// </summary>
    protected override bool TryRemove(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }
        ReportRow report = (ReportRow) e;
        AttachmentDeleteResult result = DelegateBridge.ConvertRemoveRequestToResult(new RemoveRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), report.GetId()));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Expects a TreeNode2 and sends a request for its id. Only a Success result allows the delete;
    /// otherwise the error is shown.
    /// </summary>
    protected override bool CanDeleteNode(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }
        TreeNode2 node = (TreeNode2) e;
        AttachmentLink result = DelegateBridge.ConvertSavedRecordToAttachmentLink(new SavedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId()));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        return true;
    }

    /// <summary>
    /// With PreserveSelection set, any StatefulRecordBase tag counts as a selection; otherwise only
    /// a ReportRow does. A current row must exist, since its Tag is read directly.
    /// </summary>
    public override bool HasSelectedRow()
    {
        if (PreserveSelection)
        {
            return Grid.GetCurrentRow().Tag is StatefulRecordBase;
        }
        return Grid.GetCurrentRow().Tag is ReportRow;
    }

    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return EntryEditForm.ShowNew(out id);
    }

    protected override bool TryGetNextId(out int id)
    {
        id = -1;
        return SelectionRules.TryGetDefaultId(out id);
    }

    protected override bool TryGetId(NodeBase e, out int id)
    {
        id = -1;
        if (e == null)
        {
            return false;
        }
        TreeNode2 node = (TreeNode2) e;
        return EntryEditForm.EditOrCreate(node, out id);
    }

    /// <summary>
    /// Expects a TreeNode2; SelectionRules supplies the id for that node.
    /// </summary>
    protected override bool TryGetRowId(ColumnSetBase e, out int id)
    {
        id = -1;
        if (e == null)
        {
            return false;
        }
        TreeNode2 node = (TreeNode2) e;
        return SelectionRules.TryGetNodeId(node, out id);
    }

    /// <summary>
    /// When a TaskList window is already open, it is reloaded and brought forward instead of
    /// opening a second one. A new window becomes an MDI child of the main window and is shown only
    /// if its first load succeeds.
    /// </summary>
    public static void ShowInstance()
    {
        if (instance != null)
        {
            instance.ReloadCatalog();
            instance.BringToFront();
        }
        else
        {
            instance = new ProjectBrowserForm(FormMode.TaskList);
            instance.MdiParent = AppContext.GetMainWindow();
            if (!instance.LoadCatalog(false))
            {
                // A new delegate over the same instance method compares equal to the one added in
                // the constructor, so it matches that subscription.
                AppContext.RemoveEntryHandler(new EntryAction(instance.OnAuditEntry));
                instance.Dispose();
                instance = null;
            }
            else
            {
                instance.ApplyStartupState();
                instance.Show();
            }
        }
    }

    public static ReportRow SelectItem(int? selectedId, int? excludedId, out bool found)
    {
        return SelectItemWithFilter(selectedId, excludedId, out found, null);
    }

    /// <summary>
    /// found starts true. It becomes false when loading fails, or when the dialog closes with
    /// neither OK and a current row nor Ignore. OK with a current row returns that row's tag as a
    /// ReportRow, while Ignore returns null and leaves found true.
    /// </summary>
    public static ReportRow SelectItemWithFilter(int? selectedId, int? excludedId, out bool found, ItemPredicate filter)
    {
        found = true;
        // The using block disposes the modal form on every return path.
        using (ProjectBrowserForm form = new ProjectBrowserForm(FormMode.TaskPicker))
        {
            form.excludedId = excludedId;
            form.ItemFilter = filter;
            if (!form.LoadCatalog(false))
            {
                found = false;
                return null;
            }
            // Preselects the row for selectedId before the dialog opens; a null id is passed
            // through as it is.
            form.SelectRowById(selectedId, false);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    return (ReportRow) form.Grid.GetCurrentRow().Tag;
                }
            }
            else
            {
                if (result == DialogResult.Ignore)
                {
                    return null;
                }
            }
            found = false;
            return null;
        }
    }

    /// <summary>
    /// Passes CatalogPickerForm.PickItem a factory that builds this form for whatever mode PickItem
    /// requests.
    /// </summary>
    public static StatefulRecordBase PickRecord(int? selectedId, out bool found)
    {
        if (factory == null)
        {
            factory = new FormFactory(CreateInstance);
        }
        return CatalogPickerForm.PickItem(factory, selectedId, out found);
    }

    /// <summary>
    /// Only the TaskList window owns the static slot and the audit subscription, so picker forms
    /// leave both untouched.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
        if (this.GetMode() == FormMode.TaskList)
        {
            instance = null;
            AppContext.RemoveEntryHandler(new EntryAction(this.OnAuditEntry));
        }
    }

    /// <summary>
    /// Only rows tagged with a tree node may be deleted; report rows, untagged rows and a null row
    /// return false.
    /// </summary>
    protected override bool CanDeleteRow(TreeGridRow e)
    {
        if (e != null)
        {
            if (e.Tag == null)
            {
                return false;
            }
            if (e.Tag is TreeNode2)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Chooses a node-level or a report-level request from the tag's type. A row with neither tag
    /// returns false without sending anything.
    /// </summary>
    protected override bool TryActivateItem(TreeGridRow e)
    {
        TreeNode2 node = e.Tag as TreeNode2;
        if (node != null)
        {
            AltValueRecord nodeResult = DelegateBridge.ConvertControlRequestToAltValueRecord(new ControlRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId()));
            if (nodeResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(nodeResult.GetDescription());
                return false;
            }
            return true;
        }
        ReportRow report = e.Tag as ReportRow;
        if (report != null)
        {
            SingleResult reportResult = DelegateBridge.ConvertRecordIdRequestToSingleResult(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), report.GetId()));
            if (reportResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(reportResult.GetDescription());
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns nothing, so a failed request only shows its error message; rows with other tags are
    /// ignored.
    /// </summary>
    protected override void RemoveItem(TreeGridRow e)
    {
        TreeNode2 node = e.Tag as TreeNode2;
        if (node != null)
        {
            KeyedTextEntry nodeResult = DelegateBridge.ConvertControlRequestToKeyedTextEntry(new ControlRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId()));
            if (nodeResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(nodeResult.GetDescription());
            }
        }
        else
        {
            ReportRow report = e.Tag as ReportRow;
            if (report != null)
            {
                KeyedTextEntry reportResult = DelegateBridge.ConvertRecordIdRequestToKeyedTextEntry(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), report.GetId()));
                if (reportResult.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(reportResult.GetDescription());
                }
            }
        }
    }

    /// <summary>
    /// Resends the row's current name, or its title, sequence and path, with the target node's id
    /// as the new parent. The catalog reloads even after a failed request. targetRow must carry a
    /// TreeNode2, because GetId is called on it without a check.
    /// </summary>
    protected override void MoveRow(TreeGridRow row, TreeGridRow targetRow)
    {
        TreeNode2 targetNode = targetRow.Tag as TreeNode2;
        TreeNode2 node = row.Tag as TreeNode2;
        if (node != null)
        {
            TemplateResponse nodeResult = DelegateBridge.ConvertTimedRecordToTemplateResponse(new TimedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId(), node.GetName(), new int?(targetNode.GetId()), false, null));
            if (nodeResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(nodeResult.GetDescription());
            }
            this.ReloadCatalog();
        }
        else
        {
            ReportRow report = row.Tag as ReportRow;
            if (report != null)
            {
                ModifyResult reportResult = DelegateBridge.ConvertModifyRequestToResult(new ModifyRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), report.GetId(), report.GetTitle(), new int?(targetNode.GetId()), report.GetSequence(), report.GetPath(), false, null));
                if (reportResult.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(reportResult.GetDescription());
                }
                this.ReloadCatalog();
            }
        }
    }

    /// <summary>
    /// After a successful edit dialog the catalog reloads and the returned id is selected again.
    /// The second SelectRowById argument is true for nodes and false for reports.
    /// </summary>
    protected override void OnRowDoubleClick(TreeGridRow e)
    {
        int id = -1;
        TreeNode2 node = e.Tag as TreeNode2;
        if (node != null)
        {
            if (SelectionRules.TryEditNode(node, out id))
            {
                this.LoadCatalog(false);
                this.SelectRowById(new int?(id), true);
            }
        }
        else
        {
            ReportRow report = e.Tag as ReportRow;
            if ((report != null) && EntryEditForm.ShowExisting(report, out id))
            {
                this.LoadCatalog(false);
                this.SelectRowById(new int?(id), false);
            }
        }
    }

    static ProjectBrowserForm()
    {
    }

    protected override bool AllowsFilter()
    {
        return true;
    }

    protected override CatalogKind GetDefaultMode()
    {
        return CatalogKind.Projects;
    }

    /// <summary>
    /// Tree mode is on exactly when CanEdit returns true.
    /// </summary>
    protected override bool IsTreeMode()
    {
        return this.CanEdit();
    }

    protected override bool AllowsEdit()
    {
        return true;
    }

    /// <summary>
    /// Export columns follow the grid's column order: title, caption and path. Each getter casts
    /// the node to ReportRow, so these columns apply only to report rows, and every value passes
    /// through TextOrEmpty.
    /// </summary>
    protected override ExportColumn[] CreateExportColumns()
    {
        ExportColumn[] columns = new ExportColumn[3];
        columns[0] = new ExportColumn(ImportField.ProjectName, (Func<ColumnDefinition2, NodeBase, string>)((ColumnDefinition2 column, NodeBase node) => this.TextOrEmpty(column, ((ReportRow)(object)node).GetTitle())));
        columns[1] = new ExportColumn(ImportField.ProjectContractor, new Func<ColumnDefinition2, NodeBase, string>(this.GetCaptionText));
        columns[2] = new ExportColumn(ImportField.ProjectComment, (Func<ColumnDefinition2, NodeBase, string>)((ColumnDefinition2 column, NodeBase node) => this.TextOrEmpty(column, ((ReportRow)(object)node).GetPath())));
        return columns;
    }

    protected override bool SupportsHiding()
    {
        return true;
    }

    protected override ActionKind GetExportFormat()
    {
        return ActionKind.ProjectView;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// BeginInit and SuspendLayout bracket the column setup until EndInit and ResumeLayout. Each
    /// column's width is its preferred all-cells width plus 5. The FormClosed handler attached here
    /// is what resets the static instance.
    /// </summary>
    private void InitializeComponent()
    {
        this.nameColumn = new NameColumn();
        this.contractorColumn = new CustomTextColumn();
        this.commentColumn = new CustomTextColumn();
        ((ISupportInitialize) Grid).BeginInit();
        this.SuspendLayout();
        Grid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn, this.contractorColumn, this.commentColumn });
        Grid.SetShowLines(true);
        this.nameColumn.SetImage(null);
        this.nameColumn.HeaderText = UiText.ProjectNameLabel();
        this.nameColumn.Name = ResourceStore.ResolveString(-415539141);
        this.nameColumn.ReadOnly = true;
        this.nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.nameColumn.Width = this.nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        this.contractorColumn.HeaderText = UiText.ContractorHeader();
        this.contractorColumn.Name = ResourceStore.ResolveString(-415588629);
        this.contractorColumn.ReadOnly = true;
        this.contractorColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.contractorColumn.Width = this.contractorColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        this.commentColumn.HeaderText = UiText.CommentHeader();
        this.commentColumn.Name = ResourceStore.ResolveString(-415588621);
        this.commentColumn.ReadOnly = true;
        this.commentColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.commentColumn.Width = this.commentColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        base.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(500, 300);
        this.Name = ResourceStore.ResolveString(-415539003);
        this.Text = ResourceStore.ResolveString(-415539003);
        ((ISupportInitialize) Grid).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Adds the project image to IconList. The insert, insert-sibling and open buttons are shown
    /// only when CanEdit is true.
    /// </summary>
    private void InitializeIcons()
    {
        IconList.Images.Add(ImageResources.ProjectImage());
        if (this.CanEdit())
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
    /// Paired with HideBusy, which passes false for the same Projects catalog.
    /// </summary>
    protected override void ShowBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.Projects, true);
    }

    protected override void HideBusy()
    {
        ItemSelectionForm3.ShowSelection(CatalogKind.Projects, false);
    }

    /// <summary>
    /// Requires a valid license and then either administrator status or edit rights; CanCopyItem
    /// applies the same rule.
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
        if (AppContext.GetSession().GetHasEditRights())
        {
            return true;
        }
        return false;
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
        if (AppContext.GetSession().GetHasEditRights())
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
    /// Inserts a node with e's name under parentId and returns the index from the response, or -1
    /// after showing the error. e must be a TreeNode2, since the node is used without a null check.
    /// </summary>
    protected override int GetItemSequence(ColumnSetBase e, int? parentId)
    {
        TreeNode2 node = e as TreeNode2;
        ObjectRecord2 result = DelegateBridge.ConvertInsertRequestToObjectRecord2(new InsertRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetName(), parentId, null));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return -1;
        }
        return result.GetTarget().GetIndex();
    }

    /// <summary>
    /// Copies the report's title, sequence and path under parentId and returns the count of the
    /// response's reference, or -1 after showing the error. e must be a ReportRow.
    /// </summary>
    protected override int CreateItemSequence(StatefulRecordBase e, int parentId)
    {
        ReportRow report = e as ReportRow;
        ReferenceEntry2 result = DelegateBridge.ConvertAddRequest2ToReferenceEntry2(new AddRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), report.GetTitle(), new int?(parentId), report.GetSequence(), report.GetPath(), null));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return -1;
        }
        return result.GetReference().GetCount();
    }

    /// <summary>
    /// The factory method that PickRecord wraps in a FormFactory.
    /// </summary>
    private static CatalogPickerForm CreateInstance(FormMode mode)
    {
        return new ProjectBrowserForm(mode);
    }

    private string GetCaptionText(ColumnDefinition2 column, NodeBase node)
    {
        return this.TextOrEmpty(column, ((ReportRow)(object)node).GetCaption());
    }
}
