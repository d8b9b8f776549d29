/*
 * Tree-grid picker over the category nodes of one listing page. It runs either as a single
 * non-modal MDI window (TaskList mode, opened by ShowSingleton) or as a modal dialog that returns
 * one node (TaskPicker mode, opened by Select and SelectWithFilter). LoadItems fetches the nodes
 * and, with AddChildRows, fills the grid recursively, skipping excludedId and leaving hidden nodes
 * out unless the filter allows them. The add, edit and remove overrides hand off to RecordEditForm
 * dialogs or a destroy request. A TaskList window subscribes to app messages and reloads when its
 * listing changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemPickerForm : CatalogPickerForm
{
    private NameColumn nameColumn;
    /// <summary>
    /// The open TaskList window, or null; set by ShowSingleton and cleared in OnFormClosed or when
    /// the first load fails.
    /// </summary>
    private static ItemPickerForm singleton;
    private CategoryNode2[] items;
    private Listing listing;
    private PageRecord page;
    private bool option;
    private IContainer components;
    /// <summary>
    /// Id of a node that is left out of the grid along with its whole subtree; null excludes
    /// nothing. Only SelectWithFilter sets it, before loading.
    /// </summary>
    private int? excludedId = null;

    /// <summary>
    /// Builds the title from the listing title and the page number. Only TaskList forms subscribe
    /// to messages, so only they need to unsubscribe when they close or fail to load.
    /// </summary>
    protected ItemPickerForm(CatalogPickerForm.FormMode mode, Listing listing, PageRecord page, bool option) : base(mode)
    {
        this.listing = listing;
        this.page = page;
        this.option = option;
        this.InitializeComponent();
        this.Text = string.Format(UiText.ItemPickerTitleFormat(), this.listing.GetTitle(), this.page.GetNumber());
        this.UpdateDropState();
        this.UpdateButtons();
        if (mode == CatalogPickerForm.FormMode.TaskList)
        {
            AppContext.SubscribeMessage(new MessageHandler(this.OnMessage));
        }
    }

    /// <summary>
    /// Reloads only for a Changed message whose id equals this listing's number, and only when
    /// IsDataStale reports the loaded data as out of date.
    /// </summary>
    private void OnMessage(FlagItem message)
    {
        if (this.GetMode() == CatalogPickerForm.FormMode.TaskList)
        {
            if (message.GetKind() == EventKind.Changed)
            {
                if (message.GetId() == this.listing.GetNumber())
                {
                    if (!this.IsDataStale())
                    {
                        return;
                    }
                    this.ReloadCatalog();
                }
            }
        }
    }

    /// <summary>
    /// Opening is allowed when the session's rights for this listing are Edit or EditAndReady; any
    /// other value returns false.
    /// </summary>
    protected override bool CanOpen()
    {
        EditMode2 access = AppContext.GetSession().GetDirectionRights(this.listing.GetNumber());
        if (access == EditMode2.Edit)
        {
            return true;
        }
        if (access == EditMode2.EditAndReady)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks the node tree depth first. A child is shown when filtering is unsupported, when the
    /// filter is checked, or when the child is not hidden; a hidden child that is shown gets the
    /// strike-through font. A skipped child also skips its descendants, because the recursion runs
    /// only for rows that were added.
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow, CategoryNode2 node)
    {
        if (node.GetChildren9() != null)
        {
            foreach (CategoryNode2 child in node.GetChildren9())
            {
                if (this.excludedId.HasValue && (child.GetId() == this.excludedId))
                {
                    continue;
                }
                if (!this.IsFilterSupported() || this.IsFilterChecked() || !child.GetIsHidden())
                {
                    TreeGridRow data = parentRow.GetChildRows().AddTextRow(child.GetName());
                    data.SetImageIndex(0);
                    data.Tag = child;
                    if (this.IsFilterSupported() && child.GetIsHidden())
                    {
                        data.GetCells()[0].Style.Font = this.GetStrikeFont();
                    }
                    this.AddChildRows(data, child);
                }
            }
        }
    }

    /// <summary>
    /// On failure the error is shown and both items and the grid are emptied, so no stale rows
    /// remain. On success the root nodes are filtered by the same rules as in AddChildRows.
    /// </summary>
    protected override bool LoadItems()
    {
        TreeNode5 result = DelegateBridge.ConvertRangeMessageToTreeNode5(new RangeMessage(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.listing.GetNumber(), this.page.GetNumber(), this.option));
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            this.items = null;
            this.Grid.GetRootRows().Clear();
            return false;
        }
        this.items = result.GetNodes();
        this.Grid.GetRootRows().Clear();
        foreach (CategoryNode2 item in this.items)
        {
            if (this.excludedId.HasValue && (item.GetId() == this.excludedId))
            {
                continue;
            }
            if (!this.IsFilterSupported() || this.IsFilterChecked() || !item.GetIsHidden())
            {
                TreeGridRow data = this.Grid.GetRootRows().AddTextRow(item.GetName());
                data.Tag = item;
                data.SetImageIndex(0);
                if (this.IsFilterSupported() && item.GetIsHidden())
                {
                    data.GetCells()[0].Style.Font = this.GetStrikeFont();
                }
                this.AddChildRows(data, item);
            }
        }
        return true;
    }

    /// <summary>
    /// Opens the edit dialog for the node's id and returns its outcome; the node must be a
    /// CategoryNode2, because the cast throws otherwise.
    /// </summary>
    protected override bool CanSelect(NodeBase node)
    {
        if (node == null)
        {
            return false;
        }
        return RecordEditForm.ShowEditDialogById(((CategoryNode2) node).GetId(), this.listing, this.page, this.option);
    }

    /// <summary>
    /// Sends a destroy request for the node's id; a failed result shows its description and returns
    /// false.
    /// </summary>
    protected override bool TryRemove(NodeBase node)
    {
        if (node == null)
        {
            return false;
        }
        DestroyRequest request = new DestroyRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), ((CategoryNode2) node).GetId());
        AttachmentRecord result = DelegateBridge.ConvertDestroyRequestToAttachmentRecord(request);
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        return true;
    }

    /// <summary>
    /// Opens the add dialog, which supplies the new id through id.
    /// </summary>
    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return RecordEditForm.ShowAddDialog(out id, this.listing, this.page, this.option);
    }

    protected override bool TryGetId(NodeBase node, out int id)
    {
        id = -1;
        if (node == null)
        {
            return false;
        }
        return RecordEditForm.ShowEditDialog((CategoryNode2) node, out id, this.listing, this.page, this.option);
    }

    /// <summary>
    /// An open window is reloaded and brought forward, and the listing, page and option passed in
    /// are ignored. A new window that fails its first load is unsubscribed, disposed and forgotten,
    /// so a later call starts over. The new MessageHandler compares equal to the subscribed one,
    /// because delegates over the same target and method are equal.
    /// </summary>
    public static void ShowSingleton(Listing listing, PageRecord page, bool option)
    {
        if (singleton != null)
        {
            singleton.ReloadCatalog();
            singleton.BringToFront();
        }
        else
        {
            singleton = new ItemPickerForm(CatalogPickerForm.FormMode.TaskList, listing, page, option);
            singleton.MdiParent = AppContext.GetMainWindow();
            if (singleton.LoadCatalog(false))
            {
                singleton.Show();
            }
            else
            {
                AppContext.UnsubscribeMessage(new MessageHandler(singleton.OnMessage));
                singleton.Dispose();
                singleton = null;
            }
        }
    }

    public static CategoryNode2 Select(int? selectedId, int? excludedId, out bool accepted, Listing listing, PageRecord page, bool option)
    {
        return SelectWithFilter(selectedId, excludedId, out accepted, null, listing, page, option);
    }

    /// <summary>
    /// accepted reports whether the caller got a usable answer. OK with a current row returns that
    /// node, and Ignore returns null with accepted true. A failed load, any other dialog result, or
    /// OK with no current row returns null with accepted false. The form is disposed in every case.
    /// </summary>
    public static CategoryNode2 SelectWithFilter(int? selectedId, int? excludedId, out bool accepted, ItemPredicate filter, Listing listing, PageRecord page, bool option)
    {
        accepted = true;
        ItemPickerForm form = new ItemPickerForm(CatalogPickerForm.FormMode.TaskPicker, listing, page, option);
        try
        {
            // Both values must be set before LoadCatalog so that the first fill already applies
            // them.
            form.excludedId = excludedId;
            form.ItemFilter = filter;
            if (form.LoadCatalog(false))
            {
                form.SelectRowById(selectedId, false);
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK)
                {
                    if (form.Grid.GetCurrentRow() != null)
                    {
                        return (CategoryNode2) form.Grid.GetCurrentRow().Tag;
                    }
                }
                else if (result == DialogResult.Ignore)
                {
                    return null;
                }
            }
            else
            {
                accepted = false;
                return null;
            }
        }
        finally
        {
            form.Dispose();
        }
        accepted = false;
        return null;
    }

    /// <summary>
    /// Clearing singleton lets the next ShowSingleton build a new window, and unsubscribing stops
    /// messages from reaching a closed form.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs args)
    {
        if (this.GetMode() == CatalogPickerForm.FormMode.TaskList)
        {
            singleton = null;
            AppContext.UnsubscribeMessage(new MessageHandler(this.OnMessage));
        }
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
        return ActionKind.View_LedgerByAccounts;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets up the single name column, whose width is the preferred width for all cells plus 5
    /// pixels.
    /// </summary>
    private void InitializeComponent()
    {
        this.nameColumn = new NameColumn();
        ((ISupportInitialize) this.Grid).BeginInit();
        this.SuspendLayout();
        this.Grid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn });
        this.Grid.SetShowLines(true);
        this.nameColumn.SetImage(null);
        this.nameColumn.HeaderText = UiText.CatalogNameHeader();
        this.nameColumn.Name = "";
        this.nameColumn.ReadOnly = true;
        this.nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.nameColumn.Width = this.nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        this.FormClosed += new FormClosedEventHandler(this.OnFormClosed);
        this.AutoScaleDimensions = new SizeF(6f, 13f);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(500, 300);
        this.Name = "";
        this.Text = "";
        ((ISupportInitialize) this.Grid).EndInit();
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Only ever makes the buttons visible; when CanEdit is false their visibility stays as the
    /// base form set it.
    /// </summary>
    private void UpdateButtons()
    {
        if (this.CanEdit())
        {
            this.InsertButton.Visible = true;
            this.OpenButton.Visible = true;
        }
    }

    protected override bool AllowsClose()
    {
        return true;
    }
}
