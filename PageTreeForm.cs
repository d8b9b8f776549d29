/*
 * Shows report pages as a tree in a grid, either as one shared MDI list window or as a modal
 * picker dialog. LoadItems fetches the root nodes through a session-scoped request and clears the
 * grid. AddChildRows then walks each node's children recursively, skipping the excluded id and any
 * hidden nodes the filter rules leave out. In list mode the form listens for audit entries and
 * reloads when account-group events arrive and the data is stale. OpenPageList keeps the single
 * list window in a static field, which the FormClosed handler clears.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

sealed class PageTreeForm:CatalogPickerForm
{
    /// <summary>
    /// The single list-mode window; set by OpenPageList and cleared on close or when the first load
    /// fails.
    /// </summary>
    private static PageTreeForm instance;
    /// <summary>
    /// Nodes from the last successful load; null after a failed load.
    /// </summary>
    private ReportNode[] items=null;
    private System.ComponentModel.IContainer components;
    private NameColumn nameColumn;
    private static CatalogPickerForm.FormFactory factory = null;
    /// <summary>
    /// Id of a node to leave out together with its whole subtree; it is read while rows are built,
    /// so it must be set before LoadCatalog. Null leaves nothing out.
    /// </summary>
    private int? excludedId = null;
    protected PageTreeForm(CatalogPickerForm.FormMode mode)
        : base(mode)
    {
        InitializeComponent();
        Text = UiText.PageTreeTitle();
        UpdateDropState();
        UpdateButtons();

        // Only list mode subscribes. The handler is removed in the FormClosed handler, or by
        // OpenPageList when loading fails.
        if (mode == CatalogPickerForm.FormMode.TaskList)
        {
            AppContext.AddEntryHandler(new EntryAction(OnAuditEntry));
        }
    }
    static PageTreeForm()
    {
    }

    private void OnAuditEntry(AuditEntry2 entry)
    {
        if(GetMode()==CatalogPickerForm.FormMode.TaskList)
        {
            if (entry.GetKind() == EventKind.AccountGroup)
            {
                // Account-group events trigger a reload only when IsDataStale reports true; other
                // event kinds are ignored.
                if (!IsDataStale())
                {
                    return;
                }
                ReloadCatalog();
            }
        }
    }
    protected override bool CanOpen()
    {
        return AppContext.GetSession().CanEditRecords();
    }
    /// <summary>
    /// Depth-first recursion that stops when a node's children list is null. A child that is
    /// skipped by the exclusion or hidden check never recurses, so its descendants are dropped as
    /// well.
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow,ReportNode parent)
    {
        if (parent.GetChildren11() == null)
        {
            return;
        }
        foreach(ReportNode child in parent.GetChildren11())
        {
            if(excludedId!=null)
            {
                int? excluded = excludedId;
                int childId =child.GetId();
                if (excluded.GetValueOrDefault() == childId)
                {
                    if(excluded.HasValue)
                    {
                        continue;
                    }
                }
            }
            // A row is added when filtering is unsupported, the filter is checked, or the node is
            // not hidden. For example, with filtering supported a hidden node is dropped while the
            // filter is unchecked, and is shown in strike font once it is checked.
            if(!IsFilterSupported()||IsFilterChecked()||!child.GetIsHidden())
            {
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetName());
                row.SetImageIndex(0);
                row.Tag = child;
                if(IsFilterSupported()&&child.GetIsHidden()){
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }
                AddChildRows(row, child);
            }
            
        }
    }
    protected override bool LoadItems()
    {
        ControlReply reply = DelegateBridge.ConvertBaseMessageToControlReply(new BaseMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (reply.GetMode() != ResultCode.Success)
        {
            // On failure the grid and items are cleared so no stale rows remain, and returning
            // false makes OpenPageList and ShowPageDialog abort.
            AppContext.ShowError(reply.GetDescription());
            items = null;
            Grid.GetRootRows().Clear();
            return false;
        }
        items = reply.GetNodes();
        Grid.GetRootRows().Clear();
        foreach(ReportNode node in items)
        {
            if (excludedId != null)
            {
                int? excluded = excludedId;
                int nodeId = node.GetId();
                if (excluded.GetValueOrDefault() == nodeId)
                {
                    if (excluded.HasValue)
                    {
                        continue;
                    }
                }
            }
            if (!IsFilterSupported() || IsFilterChecked() || !node.GetIsHidden())
            {
                TreeGridRow row = Grid.GetRootRows().AddTextRow(node.GetName());
                row.Tag = node;
                row.SetImageIndex(0);
                if (IsFilterSupported()&&node.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }
                AddChildRows(row, node);
            }
           
        }
        return true;
    }
    protected override bool CanSelect(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }
        // Relies on every selectable item being a ReportNode, which matches the Tag each row
        // receives.
        ReportNode node = (ReportNode)item;
        return PageRules.EditById(node.GetId());
    }

    protected override bool TryRemove(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }
        ReportNode node = (ReportNode)item;
        // Removal is requested by node id; any result other than Success shows the error and
        // reports false.
        MemoLink reply = DelegateBridge.ConvertOffsetRecordToMemoLink(new OffsetRecord(AppContext.GetSession().GetLimit(),AppContext.GetSession().GetOwnerId(), node.GetId()));
        if (reply.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(reply.GetDescription());
            return false;
        }
        return true;
    }
    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return PageRules.Create(out id);
    }
    protected override bool TryGetId(NodeBase item,out int id)
    {
        id = -1;
        if (item == null)
        {
            return false;
        }
        // A null item returns false without calling PageRules; otherwise the item is passed on as
        // a ReportNode.
        ReportNode node = (ReportNode)item;
        return PageRules.CreateIn(node, out id);
    }
    /// <summary>
    /// An existing window is reloaded and brought forward. Otherwise a new one is created and
    /// loaded; on failure it unsubscribes and is disposed, leaving instance null so the next call
    /// starts afresh.
    /// </summary>
    public static void OpenPageList()
    {
        if (instance != null)
        {
            instance.ReloadCatalog();
            instance.BringToFront();
        }
        else
        {
            instance = new PageTreeForm(CatalogPickerForm.FormMode.TaskList);
            instance.MdiParent = AppContext.GetMainWindow();
            if(!instance.LoadCatalog(false))
            {
                AppContext.RemoveEntryHandler(new EntryAction(instance.OnAuditEntry));
                instance.Dispose();
                instance = null;
                return;
            }
            instance.Show();
        }
        
    }
    public static ReportNode SelectPage(int? selectedId,int? excluded,out bool success)
    {
        return ShowPageDialog(selectedId, excluded, out success,null);
    }
    public static ReportNode ShowPageDialog(int? selectedId,int? excluded,out bool success,ItemPredicate filter)
    {
        success = true;
        using (PageTreeForm form = new PageTreeForm(CatalogPickerForm.FormMode.TaskPicker))
        {
            // Both values are set before LoadCatalog because row building reads them.
            form.excludedId = excluded;
            form.ItemFilter = filter;
            if (!form.LoadCatalog(false))
            {
                success = false;
                return null;
            }
            form.SelectRowById(selectedId, false);

            DialogResult result = form.ShowDialog();
            // OK with a current row returns its node with success true, and Ignore returns null
            // with success true. Any other result, or OK with no current row, returns null with
            // success false.
            if (result == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    return (ReportNode)form.Grid.GetCurrentRow().Tag;
                }
            }
            else if (result == DialogResult.Ignore)
            {
                return null;
            }
        }
        success = false;
        return null;
    }
    public static ColumnSetBase ResolvePage(int? selectedId, out bool success)
    {
        // The factory delegate is created once and reused by PickRow on later calls.
        if (factory == null)
        {
            factory = CreateForm;
        }
        return CatalogPickerForm.PickRow(factory, selectedId, out success);
    }
    protected override bool IsMdiChildAllowed()
    {
        return true;
    }
    protected override bool SupportsHiding()
    {
        return true;
    }
    protected override ActionKind GetExportFormat()
    {
        return ActionKind.ReportPage;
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
    /// Builds the grid with a single read-only name column whose width is its preferred all-cells
    /// width plus 5 pixels. The FormClosed handler resets instance and unsubscribes, but only in
    /// list mode.
    /// </summary>
    private void InitializeComponent()
    {
        nameColumn = new NameColumn();
        ((System.ComponentModel.ISupportInitialize)(Grid)).BeginInit();
        SuspendLayout();
        Grid.Columns.AddRange(new DataGridViewColumn[] {
        nameColumn});
        Grid.SetShowLines(true);
        nameColumn.SetImage(null);
        nameColumn.HeaderText = UiText.CatalogNameHeader();
        nameColumn.Name = "cYFbKsvxH";
        nameColumn.ReadOnly = true;
        nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        nameColumn.Width = nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        FormClosed += new FormClosedEventHandler((sender, args) =>
        {
            if (GetMode() == CatalogPickerForm.FormMode.TaskList)
            {
                instance = null;
                AppContext.RemoveEntryHandler(new EntryAction(OnAuditEntry));
            }
        });
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(500, 300);
        Name = "yPpXgEOM";
        Text = "yPpXgEOM";
        ((System.ComponentModel.ISupportInitialize)(Grid)).EndInit();
        ResumeLayout(false);
    }
    /// <summary>
    /// Only ever makes the buttons visible; it never hides them when CanEdit is false.
    /// </summary>
    private void UpdateButtons()
    {
        if (CanEdit())
        {
            InsertButton.Visible = true;
            OpenButton.Visible = true;
        }
    }
    protected override bool AllowsClose()
    {
        return true;
    }
    private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode)
    {
        return new PageTreeForm(mode);
    }
}
