#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

/// <summary>
/// Category picker shown either as the one shared list window or as a modal selector dialog,
/// depending on the mode passed to the constructor.
/// </summary>
internal sealed class ItemSelectorForm2 : CatalogPickerForm
{
    /// <summary>
    ///   The single list-mode instance.
    /// </summary>
    private static ItemSelectorForm2 _instance;

    /// <summary>
    ///   The loaded top-level nodes.
    /// </summary>
    private CategoryNode3[] _nodes;

    private System.ComponentModel.IContainer components;

    private NameColumn _nameColumn;

    private static CatalogPickerForm.FormFactory _formFactory;

    /// <summary>
    /// When set, the category with this id is left out of the tree together with all of its
    /// children, since its row is never created and so is never descended into.
    /// </summary>
    private int? _excludedId = default(int?);

    /// <summary>
    ///   Initializes a new instance of the <see cref="ItemSelectorForm2" /> class.
    /// </summary>
    /// <param name="mode">
    ///   The form mode.
    /// </param>
    private ItemSelectorForm2(CatalogPickerForm.FormMode mode)
        : base(mode)
    {
        InitializeComponent();
        Text = UiText.ItemSelectorTitle();

        UpdateDropState();
        UpdateButtonVisibility();

        if (mode == CatalogPickerForm.FormMode.TaskList)
        {
            // Only the list window subscribes to global events; the FormClosed handler
            // unsubscribes with a new delegate over the same method, which removes this
            // subscription.
            AppContext.AddEntryHandler(new EntryAction(OnGlobalEvent));
        }
    }

    /// <summary>
    ///   Reloads the list when the categories have been updated.
    /// </summary>
    /// <param name="pe">
    ///   The global event.
    /// </param>
    private void OnGlobalEvent(AuditEntry2 pe)
    {
        if (GetMode() != CatalogPickerForm.FormMode.TaskList)
        {
            return;
        }

        // Any other event kind is ignored, so unrelated activity never triggers a reload.
        if (pe.GetKind() != EventKind.AccountPlanUpdated)
        {
            return;
        }

        // Skips the reload when the loaded data is still current, so a burst of update events does
        // not rebuild the tree each time.
        if (!IsDataStale())
        {
            return;
        }

        ReloadCatalog();
    }

    /// <summary>
    ///   Whether the form may be opened.
    /// </summary>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool CanOpen()
    {
        return AppContext.GetSession().CanEditProducts();
    }

    /// <summary>
    ///   Adds the child rows of a node below its row.
    /// </summary>
    /// <param name="row">
    ///   The row.
    /// </param>
    /// <param name="data">
    ///   The node.
    /// </param>
    private void AddChildRows(TreeGridRow row, CategoryNode3 data)
    {
        // A leaf may report null children; that ends the recursion instead of failing in the loop.
        if (data.GetChildren10() == null)
        {
            return;
        }

        foreach (var a in data.GetChildren10())
        {
            if (_excludedId.HasValue)
            {
                int? gn = _excludedId;
                int ag = a.GetId();
                if (gn == ag && gn != null)
                {
                    continue;
                }
            }

            // Hidden categories are dropped only while the filter is supported and unchecked; with
            // the filter checked they stay and are struck through below.
            if (IsFilterSupported() && !IsFilterChecked() && a.GetIsHidden())
            {
                continue;
            }

            TreeGridRow dataGridViewRow = row.GetChildRows().AddTextRow(a.GetName());
            dataGridViewRow.SetImageIndex(0);
            dataGridViewRow.Tag = a;
            if (IsFilterSupported() && a.GetIsHidden())
            {
                dataGridViewRow.GetCells()[0].Style.Font = GetStrikeFont();
            }
            // Recursion depth follows the category tree depth; a hidden or excluded node takes its
            // whole subtree with it.
            AddChildRows(dataGridViewRow, a);
        }
    }

    /// <summary>
    ///   Loads all nodes into the grid.
    /// </summary>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool LoadItems()
    {
        RecordSetTable result =
            DelegateBridge.ConvertDataBlockRecordToRecordSetTable(new DataBlockRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        // Any non-zero mode is a failure; the node array and the grid are both cleared so no stale
        // rows stay visible next to the error message.
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            _nodes = null;
            Grid.GetRootRows().Clear();

            return false;
        }

        _nodes = result.GetNodes();

        // Clearing before refilling lets the same method serve both the first load and each
        // reload.
        Grid.GetRootRows().Clear();
        foreach (var data in _nodes)
        {
            if (_excludedId.HasValue)
            {
                int? yq = _excludedId;
                int mbb = data.GetId();
                if (yq == mbb && yq != null)
                {
                    continue;
                }
            }

            // Same hidden-category rule as in AddChildRows, applied to the top level.
            if (IsFilterSupported() && !IsFilterChecked() && data.GetIsHidden())
            {
                continue;
            }

            TreeGridRow row =
                Grid.GetRootRows().AddTextRow(data.GetName());
            row.Tag = data;
            row.SetImageIndex(0);
            if (IsFilterSupported() && data.GetIsHidden())
            {
                row.GetCells()[0].Style.Font = GetStrikeFont();
            }

            AddChildRows(row, data);
        }

        return true;
    }

    /// <summary>
    ///   Whether the entry may be selected.
    /// </summary>
    /// <param name="e">
    ///   The entry.
    /// </param>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool CanSelect(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }

        // The cast assumes every entry in this grid is a CategoryNode3; any other NodeBase throws
        // here.
        CategoryNode3 categoryNode = (CategoryNode3)e;

        return GroupRules.IsValidCode(categoryNode.GetId());
    }

    /// <summary>
    ///   Removes the entry.
    /// </summary>
    /// <param name="e">
    ///   The entry.
    /// </param>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool TryRemove(NodeBase e)
    {
        if (e == null)
        {
            return false;
        }

        CategoryNode3 categoryNode = (CategoryNode3)e;

        ItemRecord repositoryResult =
            DelegateBridge.ConvertChannelRequest2ToItemRecord(new ChannelRequest2(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId()
            , categoryNode.GetId()));
        // A non-zero mode means the removal failed; the description is shown and false leaves the
        // grid unchanged.
        if (repositoryResult.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(repositoryResult.GetDescription());
            return false;
        }

        return true;
    }

    /// <summary>
    ///   Gets the id of the selected entry.
    /// </summary>
    /// <param name="level">
    ///   The id.
    /// </param>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool TryGetSelectedId(out int level)
    {
        // The out value is set before the call so it is defined even if the call returns early;
        // the call overwrites it anyway.
        level = -1;
        return GroupRules.TryGetNextId(out level);
    }

    /// <summary>
    ///   Gets the id for the entry.
    /// </summary>
    /// <param name="e">
    ///   The entry.
    /// </param>
    /// <param name="level">
    ///   The id.
    /// </param>
    /// <returns>
    ///   The <see cref="bool" />.
    /// </returns>
    protected override bool TryGetId(NodeBase e, out int level)
    {
        level = -1;
        if (e == null)
        {
            return false;
        }

        CategoryNode3 categoryNode = (CategoryNode3)e;
        return
            GroupRules.TryGetRowId(categoryNode, out level);
    }

    /// <summary>
    ///   Shows the single list-mode form.
    /// </summary>
    public static void ShowSingleton()
    {
        // A second request reuses the open list window, reloading it and bringing it to the front
        // instead of opening another.
        if (_instance != null)
        {
            _instance.ReloadCatalog();
            _instance.BringToFront();

            return;
        }

        _instance = new ItemSelectorForm2(CatalogPickerForm.FormMode.TaskList);
        _instance.MdiParent = (Form)AppContext.GetMainWindow();

        // If the first load fails, the half-built form is disposed and the field reset so the next
        // call tries again from scratch.
        if (!_instance.LoadCatalog(false))
        {
            AppContext.RemoveEntryHandler(new EntryAction(_instance.OnGlobalEvent));
            _instance.Dispose();
            _instance = null;

            return;
        }

        _instance.Show();
    }

    /// <summary>
    ///   Lets the user select an item.
    /// </summary>
    /// <param name="indexToEdit">
    ///   The id of the item to preselect.
    /// </param>
    /// <param name="idToExclude">
    ///   The id of the item to leave out.
    /// </param>
    /// <param name="picked">
    ///   Whether a row was picked, or Ignore chosen.
    /// </param>
    /// <returns>
    ///   The <see cref="CategoryNode3" />.
    /// </returns>
    public static CategoryNode3 SelectItem(int? indexToEdit, int? idToExclude, out bool picked)
    {
        return SelectItemDialog(indexToEdit, idToExclude, out picked, null);
    }

    /// <summary>
    ///   Lets the user select an item.
    /// </summary>
    /// <param name="indexToEdit">
    ///   The id of the item to preselect.
    /// </param>
    /// <param name="idToExclude">
    ///   The id of the item to leave out.
    /// </param>
    /// <param name="picked">
    ///   Whether a row was picked, or Ignore chosen.
    /// </param>
    /// <param name="filter">
    ///   The item filter.
    /// </param>
    /// <returns>
    ///   The <see cref="CategoryNode3" />.
    /// </returns>
    public static CategoryNode3 SelectItemDialog(
        int? indexToEdit,
        int? idToExclude,
        out bool picked,
        ItemPredicate filter)
    {

        // Starts as true; only the returns listed below report that nothing was picked.
        picked = true;

        ItemSelectorForm2 af =
            new ItemSelectorForm2(CatalogPickerForm.FormMode.TaskPicker);
        try
        {
            // The exclusion and filter must be set before LoadCatalog, because the tree is built
            // during that call.
            af._excludedId = idToExclude;
            af.ItemFilter = filter;

            if (!af.LoadCatalog(false))
            {
                // A failed load returns null with picked false, the same as the result for
                // Cancel.
                picked = false;
                return null;
            }

            af.SelectRowById(indexToEdit, false);
            DialogResult r = af.ShowDialog();
            if (r == DialogResult.OK && af.Grid.GetCurrentRow() != null)
            {
                // The chosen category is the Tag of the current grid row; OK with no current row
                // falls through to the not-picked null return.
                return (CategoryNode3)af.Grid.GetCurrentRow().Tag;
            }

            // Ignore returns null with picked still true; every other result except OK with a
            // row ends below with picked false.
            if (r == DialogResult.Ignore)
            {
                return null;
            }
        }
        finally
        {
            // The dialog is disposed on every path, including the early return after a failed
            // load.
            af.Dispose();
        }

        picked = false;
        return null;
    }

    /// <summary>
    ///   Picks a row through a selector form.
    /// </summary>
    /// <param name="idToSelect">
    ///   The id to select.
    /// </param>
    /// <param name="picked">
    ///   Whether a row was picked.
    /// </param>
    /// <returns>
    ///   The <see cref="ColumnSetBase" />.
    /// </returns>
    public static ColumnSetBase OpenCachedItem(int? idToSelect, out bool picked)
    {
        // The factory delegate is created once and reused by every later call.
        if (_formFactory == null)
        {
            _formFactory = new CatalogPickerForm.FormFactory(CreateForm);
        }

        return CatalogPickerForm.PickRow(_formFactory, idToSelect, out picked);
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
        return ActionKind.Select;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _nameColumn = new NameColumn();
        ((ISupportInitialize)Grid).BeginInit();
        SuspendLayout();
        Grid.Columns.AddRange(new DataGridViewColumn[] { _nameColumn });
        Grid.SetShowLines(true);
        _nameColumn.SetImage(null);
        _nameColumn.HeaderText = UiText.CatalogNameHeader();
        _nameColumn.Name = ResourceStore.ResolveString(-415591703);
        _nameColumn.ReadOnly = true;
        _nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        _nameColumn.Width = _nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        FormClosed += (sender, args) =>
        {
            if (GetMode() == CatalogPickerForm.FormMode.TaskList)
            {
                _instance = null;
                AppContext.RemoveEntryHandler(new EntryAction(OnGlobalEvent));
            }
        };
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(500, 300);
        Name = ResourceStore.ResolveString(-415591692);
        Text = ResourceStore.ResolveString(-415591692);
        ((ISupportInitialize)Grid).EndInit();
        ResumeLayout(false);
    }

    private void UpdateButtonVisibility()
    {
        // The buttons are only ever made visible here, never hidden; the state set by the base
        // class stays when editing is not allowed.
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
        return new ItemSelectorForm2(mode);
    }
}
