using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A generic catalog list type form.
/// </summary>
class CatalogPickerForm : Form
{
    #region Types

    /// <summary>
    /// The form type.
    /// </summary>
    public enum FormMode
    {
        /// <summary>
        /// A list form.
        /// </summary>
        TaskList,

        /// <summary>
        /// A picker form.
        /// </summary>
        TaskPicker
    }

    /// <summary>
    /// Custom ordering for SortGridByColumnUsing: a negative result puts a before b and a positive
    /// one puts it after. A zero result falls back to comparing the clicked column's cell values.
    /// </summary>
    public delegate int RowComparison(TreeGridRow a, TreeGridRow b);

    /// <summary>
    /// Creates a form of the requested type.
    /// </summary>
    protected delegate CatalogPickerForm FormFactory(CatalogPickerForm.FormMode p0);

    #endregion

    #region Fields

    /// <summary>
    /// The form type.
    /// </summary>
    private FormMode mode;

    /// <summary>
    /// The delegate called when an item needs to be filtered to be included in the view.
    /// </summary>
    protected ItemPredicate ItemFilter;

    /// <summary>
    /// The last version at which the list was updated.
    /// </summary>
    private ulong lastVersion;

    /// <summary>
    /// Whether the column widths are adjusted when a node is expanded or collapsed.
    /// </summary>
    private bool resizeEnabled = true;

    /// <summary>
    /// Whether the mouse left has been pressed.
    /// </summary>
    private bool dragPending;

    /// <summary>
    /// Where the mouse left was pressed.
    /// </summary>
    private Point dragStart;

    /// <summary>
    /// Whether the control shall work in a modal manner.
    /// </summary>
    protected bool PreserveSelection;

    /// <summary>
    /// The strikeout font.
    /// </summary>
    private Font strikeFont;

    #endregion

    #region WinForms Host Properties

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// The main layout panel.
    /// </summary>
    private TableLayoutPanel mainLayout;

    /// <summary>
    /// The grid container.
    /// </summary>
    private Panel gridPanel;

    /// <summary>
    /// The tree grid.
    /// </summary>
    protected RecordGrid Grid;

    /// <summary>
    /// The image list.
    /// </summary>
    protected ImageList IconList;

    /// <summary>
    /// The separator of the main toolbar.
    /// </summary>
    private ToolStripSeparator separator;

    /// <summary>
    /// The open action.
    /// </summary>
    protected ToolStripButton OpenButton;

    /// <summary>
    /// The insert action.
    /// </summary>
    protected ToolStripButton InsertButton;

    /// <summary>
    /// The delete action.
    /// </summary>
    protected ToolStripButton DeleteButton;

    /// <summary>
    /// The refresh action.
    /// </summary>
    protected ToolStripButton RefreshButton;

    /// <summary>
    /// The filter toggle action.
    /// </summary>
    protected ToolStripButton FilterToggleButton;

    /// <summary>
    /// The insert sibling action.
    /// </summary>
    protected ToolStripButton InsertSiblingButton;

    /// <summary>
    /// The find action.
    /// </summary>
    private ToolStripButton findButton;

    /// <summary>
    /// The ignore action.
    /// </summary>
    protected Button IgnoreButton;

    /// <summary>
    /// The ok action.
    /// </summary>
    protected Button OkButton;

    /// <summary>
    /// The expand all action.
    /// </summary>
    protected ToolStripButton ExpandAllButton;

    /// <summary>
    /// The collapse all action.
    /// </summary>
    protected ToolStripButton CollapseAllButton;

    /// <summary>
    /// The copy action.
    /// </summary>
    private ToolStripButton copyButton;

    /// <summary>
    /// The print action.
    /// </summary>
    private ToolStripSplitButton printSplitButton;

    /// <summary>
    /// The print menu action.
    /// </summary>
    private ToolStripMenuItem printMenuItem;

    /// <summary>
    /// The context menu.
    /// </summary>
    protected ContextMenuStrip GridContextMenu;

    /// <summary>
    /// The select context action.
    /// </summary>
    protected ToolStripMenuItem SelectMenuItem;

    /// <summary>
    /// The buttons panel.
    /// </summary>
    protected Panel ButtonPanel;

    /// <summary>
    /// The insert context action.
    /// </summary>
    protected ToolStripMenuItem InsertMenuItem;

    /// <summary>
    /// The insert child context action.
    /// </summary>
    protected ToolStripMenuItem InsertChildMenuItem;

    /// <summary>
    /// The delete context action.
    /// </summary>
    protected ToolStripMenuItem DeleteMenuItem;

    /// <summary>
    /// The edit context action.
    /// </summary>
    protected ToolStripMenuItem EditMenuItem;

    /// <summary>
    /// The refresh context action.
    /// </summary>
    protected ToolStripMenuItem RefreshMenuItem;

    /// <summary>
    /// The show selected context action.
    /// </summary>
    protected ToolStripMenuItem ShowSelectedMenuItem;

    /// <summary>
    /// The insert after context action.
    /// </summary>
    protected ToolStripMenuItem InsertAfterMenuItem;

    /// <summary>
    /// The insert sibling context action.
    /// </summary>
    protected ToolStripMenuItem InsertSiblingMenuItem;

    /// <summary>
    /// The properties context action.
    /// </summary>
    protected ToolStripMenuItem PropertiesMenuItem;

    /// <summary>
    /// The properties action.
    /// </summary>
    protected ToolStripButton PropertiesButton;

    /// <summary>
    /// The main toolbar.
    /// </summary>
    protected ToolStrip MainToolStrip;

    /// <summary>
    /// The cancel action.
    /// </summary>
    protected new Button CancelButton;

    /// <summary>
    /// The separator of the additional toolbar.
    /// </summary>
    private ToolStripSeparator orderSeparator;

    /// <summary>
    /// The import action.
    /// </summary>
    private ToolStripButton importButton;

    /// <summary>
    /// The export action.
    /// </summary>
    private ToolStripButton exportButton;

    /// <summary>
    /// The additional toolbar.
    /// </summary>
    protected ToolStrip SecondaryToolStrip;

    /// <summary>
    /// The import from file action.
    /// </summary>
    private ToolStripButton importFileButton;

    /// <summary>
    /// The export to file action.
    /// </summary>
    private ToolStripButton exportFileButton;

    /// <summary>
    /// The paste context action.
    /// </summary>
    private ToolStripMenuItem pasteMenuItem;

    #endregion

    #region Constructors

    /// <summary>
    /// Overrides called from here, such as IsTreeMode, AllowsEdit, CanCreateItem and CanCopyItem,
    /// run before the derived class's constructor body. They must not rely on state that body sets.
    /// </summary>
    protected CatalogPickerForm(FormMode e)
    {
        mode = e;

        // Controls must exist before any of the visibility settings below touch them.
        InitializeComponent();

        // Picker mode shows OK, Ignore and the Select menu item, which the designer creates
        // hidden. List mode hides them again and sets up the toolbar buttons used only by list
        // windows.
        if (mode == FormMode.TaskPicker)
        {
            OkButton.Visible = true;
            IgnoreButton.Visible = true;
            SelectMenuItem.Visible = true;
            CancelButton.Text = UiText.CancelButtonText();
        }
        else
        {
            OkButton.Visible = false;
            IgnoreButton.Visible = false;
            SelectMenuItem.Visible = false;

            // Runs only in list mode, so a picker keeps the import and export buttons hidden, as
            // the designer set them.
            UpdateSyncButtons();
            
            // File import depends on IsTreeMode and file export on AllowsEdit; both default to
            // false, which leaves both buttons hidden.
            if (IsTreeMode())
            {
                importFileButton.Visible = true;
            }
            else
            {
                importFileButton.Visible = false;
            }

            if (AllowsEdit())
            {
                exportFileButton.Visible = true;
            }
            else
            {
                exportFileButton.Visible = false;
            }

            CancelButton.Text = UiText.CloseButtonCaption();
        }

        // Order matters: the closed-group image must get index 0 and the open-group image index 1,
        // because the collapse handler below sets 0 and OnNodeExpanded sets 1.
        IconList.Images.Add(ImageResources.GroupClosedImage());
        IconList.Images.Add(ImageResources.GroupOpenImage());
        Grid.AddExpandedHandler(new ValueChangedHandler(OnNodeExpanded));
        // Collapse handler; it matches OnNodeExpanded except that it switches a group row back to
        // the closed image.
        Grid.AddCollapsedHandler(new ChangeHandler(
            (sender, e2) =>
        {
            // resizeEnabled is false during ExpandAllRows, CollapseAllRows and
            // RestoreExpandedRows; those make one resize at the end instead of one per node.
            if (!resizeEnabled)
            {
                return;
            }

            // Group icons and resizing on collapse apply only when AllowsFilter turns on grouped
            // mode.
            if (!AllowsFilter())
            {
                return;
            }

            if (CanDeleteRow(e2.GetItem()))
            {
                e2.GetItem().SetImageIndex(0);
            }

            Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            // Autosizing fits the text, and the extra 5 pixels on the first column leave room
            // beyond that. LoadCatalog and OnNodeExpanded repeat the same pair of steps.
            Grid.Columns[0].Width = Grid.Columns[0].Width + 5;
        }
        ));
    }

    #endregion

    #region Activation

    /// <summary>
    /// Whether the shown data is older than the current data version.
    /// </summary>
    protected bool IsDataStale()
    {
        // lastVersion is set at the start of each LoadCatalog. If it is 7 and AppContext now
        // reports 8, the data is stale; if both are 8, it is not.
        if (lastVersion >= AppContext.GetDataVersion())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Updates the actions and the drop capability.
    /// </summary>
    protected void UpdateDropState()
    {
        // Visibility is set first. Drop is then allowed only when the user may edit and
        // AllowsClose holds (list mode by default). The MouseDown and MouseMove handlers check
        // AllowDrop, so turning it off also stops drags from starting.
        UpdateActionVisibility();

        if (!CanEdit() || !AllowsClose())
        {
            Grid.AllowDrop = false;
            return;
        }

        Grid.AllowDrop = true;
    }

    /// <summary>
    /// Extra edit grant for subclasses. CanEdit ORs it with the administrator check, so an override
    /// returning true enables editing for any session.
    /// </summary>
    protected virtual bool CanOpen()
    {
        return false;
    }

    /// <summary>
    /// Controls whether changes to the catalog are allowed.
    /// </summary>
    protected bool CanEdit()
    {
        // AppContext.GetSession() is used without a null check here, so callers need a session to
        // exist.
        return AppContext.GetSession().IsAdministrator() || CanOpen();
    }

    /// <summary>
    /// Updates controls according to current configuration
    /// </summary>
    private void UpdateActionVisibility()
    {
        // Paste starts hidden on every call and comes back only for editors when AllowsReorder is
        // true.
        pasteMenuItem.Visible = false;

        if (CanEdit())
        {
            OpenButton.Visible = true;
            InsertButton.Visible = true;
            DeleteButton.Visible = true;
            InsertMenuItem.Visible = true;
            DeleteMenuItem.Visible = true;
            EditMenuItem.Visible = true;
            PropertiesMenuItem.Visible = true;
            PropertiesButton.Visible = true;

            if (AllowsReorder())
            {
                pasteMenuItem.Visible = true;
            }

            // Insert-at-selection appears either for MDI-capable subclasses or in grouped mode.
            if (IsMdiChildAllowed() || AllowsFilter())
            {
                InsertChildMenuItem.Visible = true;
            }
            else
            {
                InsertChildMenuItem.Visible = false;
            }

            // Insert-after and insert-into-group only make sense with groups, so AllowsFilter
            // decides all three controls together.
            if (AllowsFilter())
            {
                InsertSiblingButton.Visible = true;
                InsertAfterMenuItem.Visible = true;
                InsertSiblingMenuItem.Visible = true;
            }
            else
            {
                InsertSiblingButton.Visible = false;
                InsertAfterMenuItem.Visible = false;
                InsertSiblingMenuItem.Visible = false;
            }
        }
        else
        {
            // Users who cannot edit lose every change action. Open and Edit stay visible when
            // CanOpenReadOnly allows viewing.
            if (CanOpenReadOnly())
            {
                OpenButton.Visible = true;
                EditMenuItem.Visible = true;
            }
            else
            {
                OpenButton.Visible = false;
                EditMenuItem.Visible = false;
            }

            InsertButton.Visible = false;
            InsertSiblingButton.Visible = false;
            DeleteButton.Visible = false;
            InsertMenuItem.Visible = false;
            InsertChildMenuItem.Visible = false;
            InsertAfterMenuItem.Visible = false;
            InsertSiblingMenuItem.Visible = false;
            DeleteMenuItem.Visible = false;
            PropertiesMenuItem.Visible = false;
            PropertiesButton.Visible = false;
        }

        // Filter visibility is decided outside the CanEdit branch, although CanShowFilterToggle
        // itself also requires CanEdit.
        if (CanShowFilterToggle())
        {
            FilterToggleButton.Visible = true;
        }
        else
        {
            FilterToggleButton.Visible = false;
        }

        // Show-selected belongs to the filter toggle and is offered only while that toggle is
        // checked.
        if (CanShowFilterToggle() && IsFilterChecked())
        {
            ShowSelectedMenuItem.Visible = true;
        }
        else
        {
            ShowSelectedMenuItem.Visible = false;
        }
    }

    #endregion

    #region Rendering

    /// <summary>
    /// First gate in PassesItemFilter; returning false excludes an item no matter what ItemFilter
    /// says.
    /// </summary>
    protected virtual bool CanEditItem(NodeBase e)
    {
        return true;
    }

    /// <summary>
    /// An item passes only if CanEditItem accepts it and, when ItemFilter is set, ItemFilter does
    /// too. A null filter lets every item that passes CanEditItem through; PickObject clears the
    /// filter this way.
    /// </summary>
    protected bool PassesItemFilter(NodeBase e)
    {
        if (!CanEditItem(e))
        {
            return false;
        }

        if (ItemFilter == null)
        {
            return true;
        }

        return ItemFilter(e);
    }

    protected virtual bool IsRowVisible(NodeBase e)
    {
        return true;
    }

    /// <summary>
    /// Registered as the grid's expanded handler in the constructor. A group row gets the
    /// open-folder image (index 1), then the columns are refitted.
    /// </summary>
    private void OnNodeExpanded(object sender, ForwardingWrapper e)
    {
        if (!resizeEnabled)
        {
            return;
        }

        if (!AllowsFilter())
        {
            return;
        }

        if (CanDeleteRow(e.GetItem()))
        {
            e.GetItem().SetImageIndex(1);
        }

        Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        Grid.Columns[0].Width = Grid.Columns[0].Width + 5;
    }

    /// <summary>
    /// Retrieves the type of the form.
    /// </summary>
    public FormMode GetMode()
    {
        return mode;
    }

    /// <summary>
    /// Records the ids of rows that have IsBound set, have children and pass CanDeleteRow. The
    /// dictionary works as a set, so its values stay null. Recursion goes only into such rows, so
    /// rows beneath the others are not visited.
    /// </summary>
    private void CollectExpandedIds(DataRowCollection e, Dictionary<int, string> a)
    {
        foreach (TreeGridRow row in e)
        {
            if (row.IsBound && row.HasChildRows() && CanDeleteRow(row))
            {
                int? id = GetRowId(row);

                if (id.HasValue)
                {
                    a[id.Value] = null;
                }

                CollectExpandedIds(row.GetChildRows(), a);
            }
        }
    }

    /// <summary>
    /// Unlike the collector, this descends into every row that passes CanDeleteRow and expands
    /// those whose id was recorded, so ids match across the reload even though the row objects are
    /// new.
    /// </summary>
    private void ExpandRowsById(DataRowCollection e, Dictionary<int, string> a)
    {
        foreach (TreeGridRow row in e)
        {
            if (CanDeleteRow(row))
            {
                int? id = GetRowId(row);

                if (id.HasValue && a.ContainsKey(id.Value))
                {
                    Grid.ExpandRow(row);
                }

                ExpandRowsById(row.GetChildRows(), a);
            }
        }
    }

    /// <summary>
    /// Turning resizeEnabled off makes the expand handlers skip their per-row resize while many
    /// rows open; LoadCatalog resizes once afterwards.
    /// </summary>
    private void RestoreExpandedRows(DataRowCollection e, Dictionary<int, string> a)
    {
        resizeEnabled = false;
        Grid.BeginUpdate();
        ExpandRowsById(e, a);
        Grid.SetFocusRow(null);
        resizeEnabled = true;
    }

    /// <summary>
    /// Refreshes the rendered list.
    /// </summary>
    protected bool ReloadCatalog()
    {
        // Reload that also restores the previous selection.
        return LoadCatalog(true);
    }

    /// <summary>
    /// Refreshes the rendered list.
    /// </summary>
    protected bool LoadCatalog(bool e)
    {
        // The version is taken before loading, so IsDataStale reports false after this call even
        // when LoadItems fails. The argument says whether the old selection is restored
        // afterwards.
        lastVersion = AppContext.GetDataVersion();

        int? selectedId = GetSelectedId();

        bool wasGroup = false;

        // The kind of the selected row is kept because in grouped mode FindRowPath matches ids
        // only against rows of the same kind, so a group and an item with equal ids stay apart.
        if (AllowsFilter() && CanDeleteRow(Grid.GetCurrentRow()))
        {
            wasGroup = true;
        }

        int? oldItemIndex = GetSelectedPosition();

        // Expanded ids, the selected id and the selected position are captured before LoadItems
        // replaces the rows, because they are read from the old rows.
        Dictionary<int, string> expandedIds = new Dictionary<int, string>();

        CollectExpandedIds(Grid.GetRootRows(), expandedIds);

        bool result = LoadItems();

        // On failure the method returns right away, with no expansion or selection restore and no
        // column resize.
        if (!result)
        {
            return false;
        }

        RestoreExpandedRows(Grid.GetRootRows(), expandedIds);

        // If the old id is gone, the row before the old position is chosen. Say the row at index 4
        // was selected and vanished: SelectRowAt(3) runs. From index 0 the call gets -1, which
        // SelectRowAt clamps to 0. With false, callers such as InsertItem select the new row
        // themselves.
        if (e && !SelectRowById(selectedId, wasGroup) && oldItemIndex.HasValue)
        {
            SelectRowAt(oldItemIndex.Value - 1);
        }

        // Selection has changed through code, so button and menu states are recomputed here.
        UpdateActionState();

        Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        Grid.Columns[0].Width = Grid.Columns[0].Width + 5;

        return result;
    }

    /// <summary>
    /// Must fill the grid and return true. Returning false makes LoadCatalog and PickObject stop,
    /// so the base class never shows rows by itself.
    /// </summary>
    protected virtual bool LoadItems()
    {
        return false;
    }

    /// <summary>
    /// Called by EditSelectedItem for item rows, or for every row when not grouped. Returning true
    /// triggers a reload.
    /// </summary>
    protected virtual bool CanSelect(NodeBase e)
    {
        return false;
    }

    /// <summary>
    /// Group-row counterpart of CanSelect in EditSelectedItem; returning true reloads the list.
    /// </summary>
    protected virtual bool IsValidCode(NodeBase e)
    {
        return false;
    }

    /// <summary>
    /// Lets non-editors reach EditSelectedItem and keeps Open and Edit visible for them.
    /// </summary>
    protected virtual bool CanOpenReadOnly()
    {
        return false;
    }

    /// <summary>
    /// Another permission that lets EditSelectedItem proceed even when CanEdit and CanOpenReadOnly
    /// are both false.
    /// </summary>
    protected virtual bool CanViewReadOnly()
    {
        return false;
    }

    /// <summary>
    /// Edits the current list item.
    /// </summary>
    private void EditSelectedItem()
    {
        // Reached from Enter, Ctrl+E, a double click in list mode, the Open button and the Edit
        // menu item. All of them share these gates.
        if (!AllowsClose())
        {
            return;
        }

        // Any one of the three permissions is enough.
        if (!CanEdit() && !CanOpenReadOnly() && !CanViewReadOnly())
        {
            return;
        }

        if (Grid.GetCurrentRow() == null)
        {
            return;
        }

        // Rows loaded by LoadItems are expected to carry NodeBase tags; another tag type makes
        // this cast throw.
        NodeBase item = (NodeBase)Grid.GetCurrentRow().Tag;

        // In grouped mode, group rows go to IsValidCode and item rows to CanSelect. Without
        // grouping, every row goes to CanSelect.
        if (AllowsFilter())
        {
            if (CanDeleteRow(Grid.GetCurrentRow()))
            {
                if (IsValidCode(item))
                {
                    LoadCatalog(true);
                }
            }
            else
            {
                if (CanSelect(item))
                {
                    LoadCatalog(true);
                }
            }
        }
        else
        {
            if (CanSelect(item))
            {
                LoadCatalog(true);
            }
        }
    }

    /// <summary>
    /// Removes an item row; returning true makes DeleteSelectedItem reload.
    /// </summary>
    protected virtual bool TryRemove(NodeBase e)
    {
        return false;
    }

    /// <summary>
    /// Removes a group row in grouped mode; returning true makes DeleteSelectedItem reload.
    /// </summary>
    protected virtual bool CanDeleteNode(NodeBase e)
    {
        return false;
    }

    /// <summary>
    /// Every change action checks this first, so by default a picker is read-only. Only a list
    /// window can edit, drop rows, open properties or paste.
    /// </summary>
    protected virtual bool AllowsClose()
    {
        return GetMode() == FormMode.TaskList;
    }

    protected virtual bool CanDelete()
    {
        return true;
    }

    /// <summary>
    /// Enables Delete and Properties for the selected row in UpdateActionsForSelection.
    /// </summary>
    protected virtual bool CanModifySelection()
    {
        return true;
    }

    /// <summary>
    /// Deletes the current list item.
    /// </summary>
    private void DeleteSelectedItem()
    {
        // Reached from the Delete key, the Delete button and the Delete menu item.
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        if (!CanDelete())
        {
            return;
        }

        TreeGridRow row = Grid.GetCurrentRow();

        if (row == null)
        {
            return;
        }

        // When hiding is supported and the row is not already hidden, Delete hides the row after
        // its own confirmation. A row that is already hidden, or a catalog without hiding, is
        // really deleted.
        if (IsFilterSupported() && !IsLockedRow(row))
        {
            DialogResult r =
                AppContext.AskWarning(
                UiText.DeleteWarningTitle(),
                UiText.ConfirmHideRow());

            if (r != DialogResult.Yes)
            {
                return;
            }

            // LockRow goes through SetRowHidden, which reloads by itself, so no LoadCatalog call
            // follows here.
            LockRow();
        }
        else
        {
            DialogResult r =
                AppContext.AskWarning(
                UiText.DeleteWarningTitle(),
                UiText.ConfirmDeleteItem());

            if (r != DialogResult.Yes)
            {
                return;
            }

            NodeBase item = (NodeBase)row.Tag;

            // Same split as EditSelectedItem: in grouped mode CanDeleteNode handles group rows and
            // TryRemove handles items; otherwise TryRemove handles everything.
            if (AllowsFilter())
            {
                if (CanDeleteRow(row))
                {
                    if (CanDeleteNode(item))
                    {
                        LoadCatalog(true);
                    }
                }
                else
                {
                    if (TryRemove(item))
                    {
                        LoadCatalog(true);
                    }
                }
            }
            else
            {
                if (TryRemove(item))
                {
                    LoadCatalog(true);
                }
            }
        }
    }

    /// <summary>
    /// Hook for InsertItem. Returning true means a row was created, and the out value is the id to
    /// select after the reload.
    /// </summary>
    protected virtual bool TryGetSelectedId(out int e)
    {
        e = -1;
        return false;
    }

    /// <summary>
    /// Adds a new list item.
    /// </summary>
    private void InsertItem()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        int newId;

        // The reload does not restore the old selection; the new id is selected as an item row
        // (kind false) instead.
        if (TryGetSelectedId(out newId))
        {
            LoadCatalog(false);

            SelectRowById(newId, false);

            UpdateActionState();
        }
    }

    /// <summary>
    /// Hook for InsertNextItem, from Shift+Insert, the insert-after menu item and the
    /// insert-sibling button. Its id is looked up among group rows.
    /// </summary>
    protected virtual bool TryGetNextId(out int e)
    {
        e = -1;
        return false;
    }

    /// <summary>
    /// Adds a new list item after the selected row.
    /// </summary>
    private void InsertNextItem()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        int newId;

        // The new id is selected with kind true, so in grouped mode only a group row with that id
        // can match.
        if (TryGetNextId(out newId))
        {
            LoadCatalog(false);

            SelectRowById(newId, true);

            UpdateActionState();
        }
    }

    /// <summary>
    /// Hook for InsertItemIntoGroup. It receives the current group and outputs the new row's id.
    /// </summary>
    protected virtual bool TryGetRowId(ColumnSetBase e, out int a)
    {
        a = -1;
        return false;
    }

    /// <summary>
    /// Adds a new item into the current group.
    /// </summary>
    private void InsertItemIntoGroup()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        if (Grid.GetCurrentRow() == null)
        {
            return;
        }

        // Works only on a group row, so the cast of the Tag to ColumnSetBase below relies on this
        // check.
        if (!CanDeleteRow(Grid.GetCurrentRow()))
        {
            return;
        }

        ColumnSetBase group = (ColumnSetBase)Grid.GetCurrentRow().Tag;

        int newId;

        if (TryGetRowId(group, out newId))
        {
            LoadCatalog(false);

            SelectRowById(newId, true);

            UpdateActionState();
        }
    }

    /// <summary>
    /// Hook for InsertItemAtSelection. It receives the current row's item and outputs the new id,
    /// which is then selected as an item row.
    /// </summary>
    protected virtual bool TryGetId(NodeBase e, out int a)
    {
        a = -1;
        return false;
    }

    /// <summary>
    /// Adds a new item at the current item.
    /// </summary>
    private void InsertItemAtSelection()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        if (Grid.GetCurrentRow() == null)
        {
            return;
        }

        int newId;

        NodeBase item = (NodeBase)Grid.GetCurrentRow().Tag;

        if (TryGetId(item, out newId))
        {
            LoadCatalog(false);

            SelectRowById(newId, false);

            UpdateActionState();
        }
    }

    /// <summary>
    /// Depth-first search for the row with id e. When the recursion unwinds from a match, each
    /// ancestor is inserted at index 0, so path ends up root-first. Example: C under B under A
    /// returns C with path [A, B]. Callers pass an empty list.
    /// </summary>
    protected TreeGridRow FindRowPath(int e, DataRowCollection a, List<TreeGridRow> path, bool f)
    {
        foreach (TreeGridRow t in a)
        {
            if (AllowsFilter())
            {
                // A row of the wrong kind cannot match, but its subtree is still searched.
                bool kindMatches = CanDeleteRow(t) == f;

                int? id = GetRowId(t);

                if (kindMatches && id == e && id.HasValue)
                {
                    return t;
                }
            }
            else
            {
                int? id = GetRowId(t);

                if (id == e && id.HasValue)
                {
                    return t;
                }
            }

            // The search goes on through children even when this row itself did not match.
            TreeGridRow r = FindRowPath(e, t.GetChildRows(), path, f);

            if (r != null)
            {
                path.Insert(0, t);

                return r;
            }
        }

        return null;
    }

    /// <summary>
    /// Selects the list item with specified id.
    /// </summary>
    protected bool SelectRowById(int? e, bool a)
    {
        // A null id clears the current cell and reports failure, as an id that is not found does.
        if (!e.HasValue)
        {
            Grid.SetCurrentCell(null);
            return false;
        }

        List<TreeGridRow> path = new List<TreeGridRow>();

        TreeGridRow found = FindRowPath(e.Value, Grid.GetRootRows(), path, a);

        if (found == null)
        {
            Grid.SetCurrentCell(null);
            return false;
        }

        // Collapsed ancestors are expanded first so that the target row is shown before it becomes
        // the current cell.
        Grid.BeginUpdate();

        foreach (TreeGridRow ancestor in path)
        {
            Grid.ExpandRow(ancestor);
        }

        Grid.SetFocusRow(null);

        Grid.SetCurrentCell(found.GetCells()[0]);

        return true;
    }

    /// <summary>
    /// Retrieves the id of the currently selected item.
    /// </summary>
    protected int? GetSelectedId()
    {
        // Null when no row is current, or when the current row's tag provides no id (see
        // GetRowId).
        if (Grid.GetCurrentRow() == null)
        {
            return null;
        }

        return GetRowId(Grid.GetCurrentRow());
    }

    /// <summary>
    /// Retrieves the index of the currently selected item.
    /// </summary>
    protected int? GetSelectedPosition()
    {
        if (Grid.GetCurrentRow() == null)
        {
            return null;
        }

        // This position is what LoadCatalog falls back on when the old id cannot be found again.
        return Grid.GetCurrentRow().GetRowIndex();
    }

    /// <summary>
    /// Retrieves a row's id.
    /// </summary>
    protected int? GetRowId(TreeGridRow e)
    {
        // Only a KeyedItem tag yields an id. A null row, a null tag or any other tag type gives
        // null.
        if (e == null)
        {
            return null;
        }

        if (e.Tag == null)
        {
            return null;
        }

        KeyedItem item = e.Tag as KeyedItem;

        if (item == null)
        {
            return null;
        }

        return item.GetIdentifier();
    }

    /// <summary>
    /// Reloads the list.
    /// </summary>
    private void OnVisibilityChanged(object s, EventArgs e)
    {
        ReloadCatalog();
    }

    /// <summary>
    /// Selects the specified item.
    /// </summary>
    private void SelectRowAt(int i)
    {
        // With no root rows, nothing happens. The index is otherwise clamped into range: with 3
        // root rows, 5 becomes 2 and -1 becomes 0.
        if (Grid.GetRootRows().Count <= 0)
        {
            return;
        }

        if (i < 0)
        {
            i = 0;
        }

        if (i >= Grid.GetRootRows().Count)
        {
            i = Grid.GetRootRows().Count - 1;
        }

        Grid.SetCurrentCell(Grid.GetRows()[i].Cells[0]);
    }

    /// <summary>
    /// Whether the current selection may be confirmed.
    /// </summary>
    virtual public bool HasSelectedRow()
    {
        // Veto hook for ConfirmSelection; returning false keeps the picker open.
        return true;
    }

    /// <summary>
    /// Returns the selected item on OK from the modal form.
    /// </summary>
    protected void ConfirmSelection()
    {
        // Only a picker with a selected row can confirm. Setting DialogResult to OK before Close
        // is what PickObject reads to return the current row's Tag.
        if (GetMode() == FormMode.TaskPicker && Grid.SelectedRows.Count > 0)
        {
            if (HasSelectedRow())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }
    }

    /// <summary>
    /// Called when a row is selected.
    /// </summary>
    protected virtual void OnRowSelected(bool e)
    {
    }

    /// <summary>
    /// Called when no row is selected.
    /// </summary>
    protected virtual void OnSelectionCleared()
    {
    }

    /// <summary>
    /// Sets up the view for the focused list item.
    /// </summary>
    private void UpdateActionsForSelection()
    {
        // Paste is disabled first and re-enabled only for a group row in grouped mode, since
        // pasting copies that group.
        pasteMenuItem.Enabled = false;

        if (CanModifySelection())
        {
            DeleteButton.Enabled = true;
            DeleteMenuItem.Enabled = true;
            PropertiesMenuItem.Enabled = true;
            PropertiesButton.Enabled = true;
        }
        else
        {
            DeleteButton.Enabled = false;
            DeleteMenuItem.Enabled = false;
            PropertiesMenuItem.Enabled = false;
            PropertiesButton.Enabled = false;
        }

        // Open and Edit are enabled for any selected row; their visibility was decided in
        // UpdateActionVisibility.
        OpenButton.Enabled = true;
        EditMenuItem.Enabled = true;

        // Three cases: no grouping, where every row can be confirmed; a group row, which gets the
        // insert and paste actions and can be confirmed only when CanSelectGroups allows it; and
        // an item row, which can be confirmed but cannot take children.
        if (!AllowsFilter())
        {
            InsertChildMenuItem.Enabled = true;
            InsertSiblingMenuItem.Enabled = true;
            SelectMenuItem.Enabled = true;
            OkButton.Enabled = true;

            OnRowSelected(false);
        }
        else if (CanDeleteRow(Grid.GetCurrentRow()))
        {
            InsertChildMenuItem.Enabled = true;
            InsertSiblingMenuItem.Enabled = true;
            pasteMenuItem.Enabled = true;

            if (CanSelectGroups())
            {
                SelectMenuItem.Enabled = true;
                OkButton.Enabled = true;
            }
            else
            {
                OkButton.Enabled = false;
                SelectMenuItem.Enabled = false;
            }

            OnRowSelected(true);
        }
        else
        {
            InsertChildMenuItem.Enabled = false;
            InsertSiblingMenuItem.Enabled = false;
            SelectMenuItem.Enabled = true;
            OkButton.Enabled = true;

            OnRowSelected(false);
        }

        // The show-selected item is enabled only for a hidden row, because its action unhides the
        // current row.
        if (CanShowFilterToggle() && IsFilterChecked() && Grid.GetCurrentRow() != null)
        {
            ShowSelectedMenuItem.Enabled = IsLockedRow(Grid.GetCurrentRow());
        }
    }

    /// <summary>
    /// Lets a grouped picker confirm a group row; by default only item rows can be chosen.
    /// </summary>
    protected virtual bool CanSelectGroups()
    {
        return false;
    }

    /// <summary>
    /// Keeps OK enabled when nothing is selected. ConfirmSelection still requires a selected row,
    /// though.
    /// </summary>
    protected virtual bool AllowsEmptySelection()
    {
        return false;
    }

    /// <summary>
    /// Sets up the view for a not focused list item.
    /// </summary>
    private void UpdateActionsForNoSelection()
    {
        // The insert actions stay enabled here, since InsertItem does not need a current row.
        if (!AllowsEmptySelection())
        {
            OkButton.Enabled = false;
        }

        OpenButton.Enabled = false;
        DeleteButton.Enabled = false;
        SelectMenuItem.Enabled = false;
        InsertChildMenuItem.Enabled = false;
        DeleteMenuItem.Enabled = false;
        EditMenuItem.Enabled = false;
        InsertSiblingMenuItem.Enabled = false;
        PropertiesMenuItem.Enabled = false;
        PropertiesButton.Enabled = false;
        ShowSelectedMenuItem.Enabled = false;

        OnSelectionCleared();
    }

    /// <summary>
    /// Updates the buttons according to current item.
    /// </summary>
    private void UpdateActionState()
    {
        // Called after reloads and inserts, on every selection change, after a right click and
        // when the form is first shown.
        if (Grid.SelectedRows.Count > 0)
        {
            UpdateActionsForSelection();
        }
        else
        {
            UpdateActionsForNoSelection();
        }
    }

    /// <summary>
    /// Collapses the current row or selects its parent.
    /// </summary>
    private void SelectParentRow()
    {
        TreeGridRow row = Grid.GetCurrentRow();

        if (row == null)
        {
            return;
        }

        if (row.IsBound)
        {
            row.IsRowDeletable();
        }
        else
        {
            // A parent is selected only when it has a parent of its own.
            if (row.GetParentRow() != null && row.GetParentRow().GetParentRow() != null)
            {
                Grid.SetCurrentCell(row.GetParentRow().GetCells()[0]);
            }
        }
    }

    /// <summary>
    /// Expands the current row or selects its first child.
    /// </summary>
    private void SelectChildRow()
    {
        TreeGridRow row = Grid.GetCurrentRow();

        if (row == null)
        {
            return;
        }

        // A row without IsBound that has children gets AddToTable. Otherwise focus moves to the
        // first child, if there is one.
        if (!row.IsBound && row.GetChildRows().Count > 0)
        {
            row.AddToTable();
        }
        else
        {
            if (row.GetChildRows().Count > 0)
            {
                Grid.SetCurrentCell(row.GetChildRows()[0].GetCells()[0]);
            }
        }
    }

    /// <summary>
    /// Handles key presses to support arrows and shortcuts.
    /// </summary>
    private void OnGridKeyDown(object o, KeyEventArgs e)
    {
        // The keys are checked one after another with no else, so each handler below runs only on
        // its own key test.
        if (e.KeyCode == Keys.Delete)
        {
            DeleteSelectedItem();
        }

        if (e.KeyCode == Keys.Insert)
        {
            // Shift+Insert adds after the selection; plain Insert adds through InsertItem.
            if (e.Shift)
            {
                InsertNextItem();
            }
            else
            {
                InsertItem();
            }
        }

        // Handled is set so the grid does not also run its default Enter behaviour after the
        // picker confirms or the list edits.
        if (e.KeyCode == Keys.Return)
        {
            if (GetMode() == FormMode.TaskPicker)
            {
                e.Handled = true;

                ConfirmSelection();
            }
            else if (GetMode() == FormMode.TaskList)
            {
                e.Handled = true;

                EditSelectedItem();
            }
        }

        if (e.KeyCode == Keys.F5)
        {
            ReloadCatalog();
        }

        if (e.KeyCode == Keys.Left)
        {
            SelectParentRow();
        }

        if (e.KeyCode == Keys.Right)
        {
            SelectChildRow();
        }

        // Ctrl+F opens the grid finder through PrintGrid; Ctrl+P prints right away without a
        // preview.
        if (e.Control && e.KeyCode == Keys.F)
        {
            PrintGrid();
        }

        if (e.Control && e.KeyCode == Keys.P)
        {
            AppContext.PrintGrid(Grid, this.Text);
        }

        if (e.Control && e.KeyCode == Keys.E)
        {
            EditSelectedItem();
        }

        if (e.Control && e.KeyCode == Keys.X)
        {
            OnCopyClick(o, e);
        }

        // With Ctrl held, key value 187 expands all rows and 189 collapses them.
        if (e.Control && e.KeyValue == 187)
        {
            OnExpandAllClick(o, e);
        }

        if (e.Control && e.KeyValue == 189)
        {
            OnCollapseAllClick(o, e);
        }
    }

    private void OnInsertMenuItemClick(object s, EventArgs e)
    {
        InsertItem();
    }

    private void OnInsertChildMenuItemClick(object s, EventArgs e)
    {
        InsertItemAtSelection();
    }

    private void OnRefreshMenuItemClick(object s, EventArgs e)
    {
        ReloadCatalog();
    }

    #endregion

    #region Drag Drop

    /// <summary>
    /// Across this form this is the test that tells group rows from item rows. InsertItemIntoGroup
    /// casts a row's Tag to ColumnSetBase only when it returns true, and export writes only rows
    /// for which it returns false. The base version treats every row as a group.
    /// </summary>
    protected virtual bool CanDeleteRow(TreeGridRow e)
    {
        return true;
    }

    /// <summary>
    /// Turns on grouped mode, which brings group/item dispatch, open and closed icons, and the
    /// insert-after and insert-into-group actions. It defaults to off.
    /// </summary>
    protected virtual bool AllowsFilter()
    {
        return false;
    }

    /// <summary>
    /// Invokes insert after the selection.
    /// </summary>
    private void OnInsertNextClick(object s, EventArgs e)
    {
        InsertNextItem();
    }

    /// <summary>
    /// Only affects whether the insert-at-selection menu item is shown.
    /// </summary>
    protected virtual bool IsMdiChildAllowed()
    {
        return false;
    }

    private void OnInsertAfterMenuItemClick(object sender, EventArgs e)
    {
        InsertNextItem();
    }

    private void OnInsertSiblingMenuItemClick(object sender, EventArgs e)
    {
        InsertItemIntoGroup();
    }

    private void OnOpenButtonClick(object sender, EventArgs e)
    {
        EditSelectedItem();
    }

    private void OnDeleteButtonClick(object sender, EventArgs e)
    {
        DeleteSelectedItem();
    }

    private void OnGridSelectionChanged(object s, EventArgs e)
    {
        // Keeps the enabled states in step with whichever row is selected.
        UpdateActionState();
    }

    /// <summary>
    /// Retrieves whether the ancestor is an ancestor of the row.
    /// </summary>
    private bool IsAncestor(TreeGridRow t, TreeGridRow a)
    {
        // Walks up the parent chain of t. With t under B under A, IsAncestor(t, A) checks B, then
        // A, and returns true. Drag and drop uses it so a row cannot be dropped into its own
        // subtree.
        if (t.GetParentRow() == null)
        {
            return false;
        }

        if (t.GetParentRow() == a)
        {
            return true;
        }

        return IsAncestor(t.GetParentRow(), a);
    }

    /// <summary>
    /// Gate for a confirmed drop; returning false cancels the move, and the grid stays as it was.
    /// </summary>
    protected virtual bool TryActivateItem(TreeGridRow e)
    {
        return false;
    }

    /// <summary>
    /// Called last in a drop, after MoveRow.
    /// </summary>
    protected virtual void RemoveItem(TreeGridRow e)
    {
    }

    /// <summary>
    /// Receives the dragged row and the group row it was dropped on.
    /// </summary>
    protected virtual void MoveRow(TreeGridRow e, TreeGridRow to)
    {
    }

    /// <summary>
    /// A drag and drop operation to the data source.
    /// </summary>
    private void OnGridDragDrop(object o, DragEventArgs e)
    {
        // Drop coordinates arrive in screen space, so they are converted to grid-client space
        // before the hit test.
        Point point = Grid.PointToClient(new Point(e.X, e.Y));

        DataGridView.HitTestInfo hit = Grid.HitTest(point.X, point.Y);

        if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
        {
            TreeGridRow target = (TreeGridRow)Grid.GetRows()[hit.RowIndex];

            object m = e.Data.GetData(typeof(TreeGridRow));

            if (m != null)
            {
                TreeGridRow t = m as TreeGridRow;

                if (t != null)
                {
                    // These checks repeat the DragOver handler: the target must be another row and
                    // a group, must not lie inside the dragged row's subtree, and must not already
                    // be its parent.
                    if (t != target && CanDeleteRow(target))
                    {
                        if (!IsAncestor(target, t))
                        {
                            if (t.GetParentRow() != target)
                            {
                                if (AppContext.AskYesNo(UiText.ConfirmMoveRow()) == DialogResult.Yes)
                                {
                                    // Order matters: the dragged row becomes current before
                                    // MoveRow and RemoveItem run.
                                    if (TryActivateItem(t))
                                    {
                                        Grid.SetCurrentCell(t.GetCells()[0]);

                                        MoveRow(t, target);

                                        RemoveItem(t);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    #endregion

    #region Grouping

    /// <summary>
    /// Expands everything at startup when the user setting asks for it; the nulls are fine because
    /// the handler ignores its arguments.
    /// </summary>
    protected void ApplyStartupState()
    {
        if (TortaRo.Presentation.Properties.Settings.Default.OpenCatalogsExpanded)
        {
            OnExpandAllClick(null, null);
        }
    }

    protected void ExpandAllRows()
    {
        // resizeEnabled is off while all nodes expand, so the expanded handler does not resize
        // once per node; a single autosize follows. Unlike LoadCatalog, no 5-pixel padding is
        // added.
        resizeEnabled = false;
        Grid.ExpandAll();
        resizeEnabled = true;
        Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    protected void CollapseAllRows()
    {
        // Same pattern as ExpandAllRows, with the collapse handler suppressed.
        resizeEnabled = false;
        Grid.CollapseAll();
        resizeEnabled = true;
        Grid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Expands all rows.
    /// </summary>
    private void OnExpandAllClick(object sender, EventArgs e)
    {
        ExpandAllRows();
    }

    /// <summary>
    /// Collapses all rows.
    /// </summary>
    private void OnCollapseAllClick(object sender, EventArgs e)
    {
        CollapseAllRows();
    }

    private void OpenRowProperties()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        // Exactly one selected row is required; zero or several return quietly.
        if (Grid.SelectedRows.Count <= 0)
        {
            return;
        }

        if (Grid.SelectedRows.Count > 1)
        {
            return;
        }

        TreeGridRow row = (TreeGridRow)Grid.SelectedRows[0];

        // The properties action is passed to the OnRowDoubleClick hook with the single selected
        // row.
        OnRowDoubleClick(row);
    }

    #endregion

    /// <summary>
    /// Shows find dialog
    /// </summary>
    protected void PrintGrid()
    {
        // Despite its name, this opens the grid finder; Ctrl+F and the find button both come here.
        GridFinder.Show(Grid);
    }

    /// <summary>
    /// Receives the row from OpenRowProperties; the base version does nothing.
    /// </summary>
    protected virtual void OnRowDoubleClick(TreeGridRow e)
    {
    }

    private void OnPropertiesMenuItemClick(object sender, EventArgs e)
    {
        OpenRowProperties();
    }

    private void OnFindButtonClick(object sender, EventArgs e)
    {
        PrintGrid();
    }

    #region Ordering

    /// <summary>
    /// Returns true only when first belongs strictly before second. Two nulls give false. A lone
    /// null sorts first when ascending and last when descending. Example: 3 against 5 gives -1,
    /// true when ascending and false when descending. Values that are not IComparable compare by
    /// their ToString text; IComparable values need a second value of a type they accept.
    /// </summary>
    public static bool CompareValues(object first, object second, bool ascending)
    {
        if (first == null && second == null)
        {
            return false;
        }

        if (first == null)
        {
            return ascending;
        }

        if (second == null)
        {
            return !ascending;
        }

        // Negating the result for descending order reverses the test without a second code path.
        int mul = ascending ? 1 : -1;

        int m = 0;

        IComparable comparable = first as IComparable;

        if (comparable == null)
        {
            string firstText = first.ToString();
            string secondText = second.ToString();
            m = mul * firstText.CompareTo(secondText);
        }
        else
        {
            m = mul * comparable.CompareTo(second);
        }

        if (m < 0)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Checks if row a comes before row b.
    /// </summary>
    private static bool IsOrderedBefore(TreeGridRow g, TreeGridRow h, RowComparison i, int j, bool k)
    {
        // Without a custom comparison, only the cell values of column j decide.
        if (i == null)
        {
            return CompareValues(g.GetCells()[j].Value, h.GetCells()[j].Value, k);
        }

        int result = i(g, h);

        if (result < 0)
        {
            return true;
        }

        if (result > 0)
        {
            return false;
        }

        // Ties under the custom comparison fall back to the column values, so rows the comparison
        // treats as equal are still ordered by the clicked column.
        return CompareValues(g.GetCells()[j].Value, h.GetCells()[j].Value, k);
    }

    /// <summary>
    /// Sorts a row recursively.
    /// </summary>
    private static void SortRowsRecursive(TreeGridRow e, int a, bool f, List<TreeGridRow> order, RowComparison g)
    {
        // Pre-order: the row is added to order before its children, so once the recursion ends,
        // order lists every row in its new display sequence.
        order.Add(e);

        if (e.GetChildRows().Count == 0)
        {
            return;
        }

        // Children are copied out and the collection cleared, so they can be put back in sorted
        // order.
        TreeGridRow[] temp = new TreeGridRow[e.GetChildRows().Count];
        e.GetChildRows().CopyTo(temp, 0);
        e.GetChildRows().Rows.Clear();

        // Insertion sort
        for (int i = 1; i < temp.Length; i++)
        {
            // Get next value to insert
            TreeGridRow current = temp[i];
            int j;

            // Find location where current row should be inserted
            for (j = i - 1; j >= 0 && IsOrderedBefore(current, temp[j], g, a, f); j--)
            {
                // Scootch up elements larger than current to make room
                temp[j + 1] = temp[j];
            }

            // Insert at the current location
            temp[j + 1] = current;
        }

        // Each child is re-added, gets its new position as cached index, and has its own children
        // sorted before the next sibling is handled.
        foreach (TreeGridRow m in temp)
        {
            e.GetChildRows().Rows.Add(m);
            m.SetCachedIndex(e.GetChildRows().Rows.Count - 1);
            SortRowsRecursive(m, a, f, order, g);
        }
    }

    /// <summary>
    /// Sorts by the specified column.
    /// </summary>
    public static void SortGridByColumn(RecordGrid e, DataGridViewColumn a)
    {            
        // Sorts with plain value comparison and no custom RowComparison.
        SortGridByColumnUsing(e, a, null);
    }

    /// <summary>
    /// Sorts by the specified column.
    /// </summary>
    public static void SortGridByColumnUsing(RecordGrid e, DataGridViewColumn a, RowComparison st)
    {
        bool asc;

        // The glyph keeps the direction between clicks: None or Descending leads to ascending and
        // Ascending leads to descending. The first click sorts ascending and the second click
        // descending.
        if (a.HeaderCell.SortGlyphDirection == SortOrder.Descending || a.HeaderCell.SortGlyphDirection == SortOrder.None)
        {
            asc = true;
        }
        else
        {
            asc = false;
        }

        // Glyphs on every column are cleared, so after the sort only the clicked column shows one.
        foreach (DataGridViewColumn c in e.Columns)
        {
            c.HeaderCell.SortGlyphDirection = SortOrder.None;
        }

        List<TreeGridRow> order = new List<TreeGridRow>();

        // The tree is sorted starting at the grid's root row, which also fills order.
        SortRowsRecursive(e.GetRootRow(), a.Index, asc, order, st);

        // The grid's flat rows are then sorted by their position in order, so the display matches
        // the tree's new sequence.
        e.Sort(new RowOrderComparer(order));

        a.HeaderCell.SortGlyphDirection = asc ? SortOrder.Ascending : SortOrder.Descending;
    }

    /// <summary>
    /// Invokes sorting on the specified column.
    /// </summary>
    private void OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // A negative index means a click outside any real column header, so nothing is sorted.
        if (e.ColumnIndex < 0)
        {
            return;
        }

        DataGridViewColumn c = Grid.Columns[e.ColumnIndex];

        SortGridByColumn(Grid, c);
    }

    /// <summary>
    /// Handles the form being closed.
    /// </summary>
    private void OnFormClosed(object sender, FormClosedEventArgs e)
    {
    }

    #endregion

    /// <summary>
    /// A placeholder item that lets the user choose no item.
    /// </summary>
    protected sealed class EmptyCatalogItem : StatefulRecordBase
    {
        /// <summary>
        /// Created on the first GetInstance call; every row added by InsertPlaceholderRow shares
        /// this one object as its Tag.
        /// </summary>
        private static EmptyCatalogItem instance;

        private EmptyCatalogItem()
        {
        }
        static EmptyCatalogItem()
        {
        }
        /// <summary>
        /// The overrides that follow hold no data: getters return null and setters discard their
        /// value.
        /// </summary>
        public sealed override TreeItem GetSource()
        {
            return null;
        }
        public sealed override void SetSource(TreeItem e)
        {
        }
        public sealed override int ? GetMaxRows()
        {
            return null;
        }
        public sealed override void SetMaxRows(int ? e)
        {
        }

        /// <summary>
        /// Identifies the placeholder item.
        /// </summary>
        public sealed override int GetIdentifier()
        {
            // Fixed id -1, the same value GetEmptyIndex returns.
            return -1;
        }

        /// <summary>
        /// Retrieves the placeholder index.
        /// </summary>
        public static int GetEmptyIndex()
        {
            return -1;
        }

        /// <summary>
        /// Retrieves the placeholder item.
        /// </summary>
        public static EmptyCatalogItem GetInstance()
        {
            if (instance == null)
            {
                instance = new EmptyCatalogItem();
            }

            return instance;
        }

        /// <summary>
        /// Retrieves the text of the placeholder item.
        /// </summary>
        public static string GetEmptyCaption()
        {
            return UiText.EmptyItemCaption();
        }
    }

    /// <summary>
    /// Describes a column that can be exported.
    /// </summary>
    protected sealed class ExportColumn
    {
        private ImportField key;

        private Func<ColumnDefinition2, NodeBase, string> formatter;

        /// <summary>
        /// Pairs an ImportField key with a formatter. ExportToFile places the column at the
        /// position the chosen format gives that key, and calls the formatter with the format and
        /// the row's item to get the cell text.
        /// </summary>
        public ExportColumn(ImportField e, Func<ColumnDefinition2, NodeBase, string> a)
        {
            SetKey(e);

            SetFormatter(a);
        }

        public ImportField GetKey()
        {
            return key;
        }
        private void SetKey(ImportField e)
        {
            key = e;
        }

        public Func<ColumnDefinition2, NodeBase, string> GetFormatter()
        {
            return formatter;
        }
        private void SetFormatter(Func<ColumnDefinition2, NodeBase, string> e)
        {
            formatter = e;
        }
    }

    /// <summary>
    /// A group that acts as the placeholder for choosing no group.
    /// </summary>
    protected sealed class EmptyCatalogGroup : ColumnSetBase
    {
        private static EmptyCatalogGroup instance;

        /// <summary>
        /// Empty arrays, so code that walks this group's children or columns finds none; the
        /// matching setters ignore their input.
        /// </summary>
        private TreeItem[] children = new TreeItem[0];

        private StatefulRecordBase[] columns = new StatefulRecordBase[0];

        private EmptyCatalogGroup()
        {
        }
        static EmptyCatalogGroup()
        {
        }
        /// <summary>
        /// Reports parent id -1 and ignores attempts to set it.
        /// </summary>
        public override int ? GetParentId()
        {
            return -1;
        }
        public override void SetParentId(int ? e)
        {
        }
        public sealed override TreeItem GetParentNode()
        {
            return null;
        }
        public sealed override void SetParentNode(TreeItem e)
        {
        }
        public sealed override TreeItem[] GetChildren()
        {
            return children;
        }
        public sealed override void SetChildren(TreeItem[] e)
        {
        }
        public sealed override StatefulRecordBase[] GetColumns()
        {
            return columns;
        }
        public sealed override void SetColumns(StatefulRecordBase[] e)
        {
        }

        /// <summary>
        /// Identifies the placeholder group.
        /// </summary>
        public sealed override int GetIdentifier()
        {
            // Fixed id -1, matching GetEmptyIndex, like the item placeholder.
            return -1;
        }

        /// <summary>
        /// Retrieves the placeholder index.
        /// </summary>
        public static int GetEmptyIndex()
        {
            return -1;
        }

        /// <summary>
        /// Retrieves the placeholder group.
        /// </summary>
        public static EmptyCatalogGroup GetInstance()
        {
            if (instance == null)
            {
                instance = new EmptyCatalogGroup();
            }

            return instance;
        }

        /// <summary>
        /// Retrieves the text of the placeholder group.
        /// </summary>
        public static string GetEmptyCaption()
        {
            return UiText.EmptyGroupCaption();
        }
    }

    /// <summary>
    /// Provides sorting functionality based on a sorted list of rows
    /// </summary>
    private sealed class RowOrderComparer : IComparer
    {
        /// <summary>
        /// The pre-order list built by SortRowsRecursive; a row's index in it is its rank.
        /// </summary>
        List<TreeGridRow> order;

        public RowOrderComparer(List<TreeGridRow> ol)
        {
            order = ol;
        }

        /// <summary>
        /// Compares two rows based on a sorted list of rows
        /// </summary>
        public int Compare(object x, object y)
        {
            TreeGridRow first = (TreeGridRow)x;
            TreeGridRow second = (TreeGridRow)y;

            // IndexOf scans the list once per call, and a row missing from the list gets -1, so it
            // sorts ahead of all listed rows.
            int firstIndex = order.IndexOf(first);
            int secondIndex = order.IndexOf(second);

            return firstIndex.CompareTo(secondIndex);
        }
    }

    /// <summary>
    /// Holds the state of an export.
    /// </summary>
    private sealed class ExportState
    {
        /// <summary>
        /// Bundles what AppendExportRow needs, so the recursive export calls pass one object. The
        /// column map is keyed by 1-based file position.
        /// </summary>
        private int columnCount;

        private Dictionary<int, ExportColumn> columnMap;

        private ColumnDefinition2 format;

        private StringBuilder output;

        public ExportState(int count, Dictionary<int, ExportColumn> map, ColumnDefinition2 definition, StringBuilder builder)
        {
            SetColumnCount(count);

            SetColumnMap(map);

            SetFormat(definition);

            SetOutput(builder);
        }

        public int GetColumnCount()
        {
            return columnCount;
        }
        private void SetColumnCount(int e)
        {
            columnCount = e;
        }

        public Dictionary<int, ExportColumn> GetColumnMap()
        {
            return columnMap;
        }
        private void SetColumnMap(Dictionary<int, ExportColumn> e)
        {
            columnMap = e;
        }

        public ColumnDefinition2 GetFormat()
        {
            return format;
        }
        private void SetFormat(ColumnDefinition2 e)
        {
            format = e;
        }

        public StringBuilder GetOutput()
        {
            return output;
        }
        private void SetOutput(StringBuilder e)
        {
            output = e;
        }
    }

    /// <summary>
    /// Carries the group to copy and its parent id through BusyForm.CallWithWaitDialog to
    /// CopyItemRequest.
    /// </summary>
    private sealed class SelectionRequest
    {
        private ColumnSetBase row;

        private int ? position;

        public SelectionRequest()
        {
        }

        public ColumnSetBase GetRow()
        {
            return row;
        }
        public void SetRow(ColumnSetBase e)
        {
            row = e;
        }

        public int ? GetPosition()
        {
            return position;
        }
        public void SetPosition(int ? e)
        {
            position = e;
        }
    }

    #region Filtering

    /// <summary>
    /// Enumerates all descendant rows.
    /// </summary>
    protected IEnumerable<TreeGridRow> EnumerateChildRows(TreeGridRow t)
    {
        // Lazy depth-first pre-order walk: each child is yielded before its own descendants, and
        // nested iterators pass deeper rows up level by level.
        foreach (TreeGridRow child in t.GetChildRows())
        {
            yield return child;

            foreach (TreeGridRow descendant in EnumerateChildRows(child))
            {
                yield return descendant;
            }
        }
    }

    /// <summary>
    /// Enumerates all rows.
    /// </summary>
    protected IEnumerable<TreeGridRow> EnumerateRootRows()
    {
        // Same walk over every root row and its subtree, giving the full tree in display order.
        foreach (TreeGridRow root in Grid.GetRootRows())
        {
            yield return root;

            foreach (TreeGridRow descendant in EnumerateChildRows(root))
            {
                yield return descendant;
            }
        }
    }

    #endregion

    /// <summary>
    /// Copies the grid.
    /// </summary>
    private void OnCopyClick(object s, EventArgs e)
    {
        // Copies the whole grid, with the form's caption as title; Ctrl+X and the copy button both
        // land here.
        ClipboardHelper.CopyGrid(Grid, this.Text);
    }

    /// <summary>
    /// Handles the print menu item.
    /// </summary>
    private void OnPrintMenuItemClick(object s, EventArgs e)
    {
        // The print split button's drop-down item shows a preview, while the button part prints
        // directly.
        AppContext.PrintGridPreview(Grid, this.Text);
    }

    /// <summary>
    /// Hides all editing actions.
    /// </summary>
    protected void HideAllActions()
    {
        // Hides every edit action in one call; a later UpdateActionVisibility sets them again from
        // the permissions.
        OpenButton.Visible = false;
        EditMenuItem.Visible = false;
        InsertButton.Visible = false;
        InsertMenuItem.Visible = false;
        InsertChildMenuItem.Visible = false;
        InsertSiblingButton.Visible = false;
        InsertAfterMenuItem.Visible = false;
        InsertSiblingMenuItem.Visible = false;
        DeleteButton.Visible = false;
        DeleteMenuItem.Visible = false;
        PropertiesButton.Visible = false;
        PropertiesMenuItem.Visible = false;
        ShowSelectedMenuItem.Visible = false;
    }

    protected virtual void ShowBusy()
    {            
    }

    protected virtual void HideBusy()
    {
    }

    /// <summary>
    /// Decides whether the import button is shown, once a valid license exists.
    /// </summary>
    protected virtual bool CanCreateItem()
    {
        return false;
    }

    /// <summary>
    /// Decides whether the export button is shown, once a valid license exists.
    /// </summary>
    protected virtual bool CanCopyItem()
    {
        return false;
    }

    /// <summary>
    /// Updates the visibility of the import and export actions.
    /// </summary>
    private void UpdateSyncButtons()
    {
        // Both buttons start hidden on every call; a missing or invalid license leaves them that
        // way.
        importButton.Visible = false;
        exportButton.Visible = false;

        if (AppContext.GetLicense() == null)
        {
            return;
        }

        if (!AppContext.GetLicense().IsValid())
        {
            return;
        }

        importButton.Visible = CanCreateItem();

        exportButton.Visible = CanCopyItem();
    }

    /// <summary>
    /// Runs the import and reloads the list.
    /// </summary>
    private void ImportItems()
    {            
        ShowBusy();

        ReloadCatalog();
    }

    /// <summary>
    /// Runs the export and reloads the list.
    /// </summary>
    private void ExportItems()
    {            
        HideBusy();

        ReloadCatalog();
    }

    /// <summary>
    /// Handles the import action.
    /// </summary>
    private void OnImportButtonClick(object sender, EventArgs e)
    {
        ImportItems();
    }

    /// <summary>
    /// Adds a placeholder so that the user has the chance of selecting no item.
    /// </summary>
    protected void InsertPlaceholderRow(int e)
    {
        // Each call adds another copy of the placeholder image to the list and uses its returned
        // index, so the row points at the image just added.
        int imageIndex = Grid.GetImageList().Images.Add(ImageResources.PlaceholderImage(), Color.Transparent);

        int position = 0;

        TreeGridRow row = new TreeGridRow(Grid);

        // The row goes in at position 0 so the "none" choice is first. Its caption goes in column
        // e, and the shared EmptyCatalogItem becomes its Tag.
        Grid.GetRootRows().Insert(position, row);

        row.GetCells()[e].Value = EmptyCatalogItem.GetEmptyCaption();

        row.Tag = EmptyCatalogItem.GetInstance();

        row.SetImageIndex(imageIndex);
    }

    /// <summary>
    /// Adds a placeholder so that the user has the chance of selecting the root group.
    /// </summary>
    protected void InsertDefaultRow(int e)
    {
        // Group version of InsertPlaceholderRow: same steps, with the group caption and the
        // EmptyCatalogGroup instance as Tag.
        int imageIndex = Grid.GetImageList().Images.Add(ImageResources.PlaceholderImage(), Color.Transparent);

        int position = 0;

        TreeGridRow row = new TreeGridRow(Grid);

        Grid.GetRootRows().Insert(position, row);

        row.GetCells()[e].Value = EmptyCatalogGroup.GetEmptyCaption();

        row.Tag = EmptyCatalogGroup.GetInstance();

        row.SetImageIndex(imageIndex);
    }

    /// <summary>
    /// Outcomes: a failed load, a cancel, or OK with no current row gives null with picked false.
    /// Ignore gives null with picked true, meaning the user chose nothing on purpose. OK with a
    /// current row returns that row's Tag with picked true.
    /// </summary>
    private static object PickObject(FormFactory e, int ? selectedId, out bool picked, bool groups)
    {
        picked = true;

        using (CatalogPickerForm form = e(FormMode.TaskPicker))
        {
            // Clearing ItemFilter means PassesItemFilter falls back to CanEditItem alone.
            form.ItemFilter = null;

            // Loaded without selection restore, since the form is new; the caller's id is selected
            // explicitly below.
            if (!form.LoadCatalog(false))
            {
                picked = false;
                return null;
            }

            // The placeholder goes in after loading, because LoadItems fills the grid and the
            // placeholder has to sit in front of those rows.
            if (groups)
            {
                form.InsertDefaultRow(0);
            }
            else
            {
                form.InsertPlaceholderRow(0);
            }

            form.PreserveSelection = true;

            // The preselected id is matched as an item row (kind false), even when picking groups.
            form.SelectRowById(selectedId, false);

            DialogResult result = form.ShowDialog();

            if (result == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    return form.Grid.GetCurrentRow().Tag;
                }
            }
            else if (result == DialogResult.Ignore)
            {
                return null;
            }
        }

        picked = false;

        return null;
    }

    /// <summary>
    /// Lets the user pick a group.
    /// </summary>
    protected static ColumnSetBase PickRow(FormFactory e, int ? selectedId, out bool picked)
    {
        // The chosen Tag is cast to ColumnSetBase, so the picker's rows must carry group tags; the
        // placeholder group qualifies.
        return (ColumnSetBase)PickObject(e, selectedId, out picked, true);
    }

    /// <summary>
    /// Lets the user pick an item.
    /// </summary>
    protected static StatefulRecordBase PickItem(FormFactory e, int ? selectedId, out bool picked)
    {
        // Item counterpart of PickRow; the tags must be StatefulRecordBase, which the placeholder
        // item is.
        return (StatefulRecordBase)PickObject(e, selectedId, out picked, false);
    }

    /// <summary>
    /// Catalog kind for file import and export formats; None turns ReloadOnSearch into a no-op.
    /// </summary>
    protected virtual CatalogKind GetDefaultMode()
    {
        return CatalogKind.None;
    }

    /// <summary>
    /// Controls whether the file-import button is visible in list mode.
    /// </summary>
    protected virtual bool IsTreeMode()
    {
        return false;
    }

    /// <summary>
    /// Controls whether the file-export button is visible in list mode.
    /// </summary>
    protected virtual bool AllowsEdit()
    {
        return false;
    }

    protected string TextOrEmpty(ColumnDefinition2 format, string text)
    {
        // Null becomes an empty string; the format argument is not used.
        if (text == null)
        {
            return string.Empty;
        }

        return text;
    }

    protected string GetCaptionText(ColumnDefinition2 format, bool caption)
    {
        // False returns the format's pattern and true returns its format string.
        if (!caption)
        {
            return format.GetPattern();
        }

        return format.GetFormat();
    }

    /// <summary>
    /// ExportToFile loops over the result, so a subclass with file export enabled must return an
    /// array, not null.
    /// </summary>
    protected virtual ExportColumn[] CreateExportColumns()
    {
        return null;
    }

    private ColumnDefinition2 LoadExportFormat()
    {               
        bool selected;
        // The user chooses a stored format; a cancel or a null entry ends the export quietly.
        RecordEntry2 entry = ImportFormatForm.SelectFormat(null, null, out selected, GetDefaultMode());
        if (!selected || entry == null)
        {
            return null;
        }

        // The format details come from the server for the session's owner. A non-success result
        // shows its description and returns null, which ExportToFile treats as cancel.
        DetailRecord4 reply = DelegateBridge.ConvertBalanceRequestToDetailRecord4(new BalanceRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), entry.GetEntryId()));

        if (reply.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(reply.GetDescription());
            return null;
        }

        return reply.GetDetail();
    }
    
    public static Encoding GetEncoding(CodePage codePage)
    {
        try
        {
            // UTF-8 comes straight from the framework; the other code pages are looked up by a
            // name resolved at runtime. Unknown enum values give null.
            switch (codePage)
            {
            case CodePage.UTF8:
                return Encoding.UTF8;
            case CodePage.UTF16:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415505964));
            case CodePage.UTF32:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415505943));
            case CodePage.CP855:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415505922));
            case CodePage.CP866:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415505934));
            case CodePage.KOI8R:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415506042));
            case CodePage.WIN1251:
                return Encoding.GetEncoding(ResourceStore.ResolveString(-415532829));
            default:
                return null;
            }
        }
        catch (ArgumentException)
        {
            // Encoding.GetEncoding throws ArgumentException for a name the runtime does not know;
            // that becomes null, and ExportToFile reports the encoding as unsupported.
            return null;
        }
    }
    
    /// <summary>
    /// Adds the specified row to the file.
    /// </summary>
    private void AppendExportRow(TreeGridRow e, ExportState state)
    {
        // A newline goes in only before rows after the first, so the file has no trailing line
        // break.
        if (state.GetOutput().Length > 0)
        {
            state.GetOutput().Append(Environment.NewLine);
        }

        // Export from 1 to count
        for (int index = 1; index <= state.GetColumnCount(); index++)
        {
            string value = string.Empty;

            if (e.Tag != null)
            {
                NodeBase item = e.Tag as NodeBase;

                if (item != null)
                {
                    ExportColumn column;
                    if (state.GetColumnMap().TryGetValue(index, out column))
                    {
                        value = column.GetFormatter()(state.GetFormat(), item);

                        // The formatter's text goes through a string replacement before it is
                        // quoted.
                        value = value.Replace(ResourceStore.ResolveString(-415603653), ResourceStore.ResolveString(-415603661));
                    }
                }
            }

            // Put all values in quotes
            state.GetOutput().Append('"');
            state.GetOutput().Append(value);
            state.GetOutput().Append('"');

            // The format's prefix is written after every field, the last one included.
            state.GetOutput().Append(state.GetFormat().GetPrefix());
        }
    }

    /// <summary>
    /// Adds the children of the specified row to the file.
    /// </summary>
    private void AppendExportChildren(TreeGridRow e, ExportState state)
    {
        // Post-order: a child's descendants are written before the child itself, and only item
        // rows that are not the grid's new-row are written.
        foreach (TreeGridRow child in e.GetChildRows())
        {
            if (child.GetChildRows() != null && child.GetChildRows().Count > 0)
            {
                AppendExportChildren(child, state);
            }

            if (!child.IsNewRow && !CanDeleteRow(child))
            {
                AppendExportRow(child, state);
            }
        }
    }

    /// <summary>
    /// Initializes the file and writes a textual representation into it.
    /// </summary>
    protected void ExportToFile()
    {
        // Steps in order: pick the format, pick the file, resolve the encoding, map the columns,
        // build the whole text in memory, then write it in one go.
        ColumnDefinition2 format = LoadExportFormat();

        if (format == null)
        {
            return;
        }

        string path = null;

        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.DefaultExt = ResourceStore.ResolveString(-415532665);
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.CreatePrompt = false;
            string fileName = DateComboHelper.MakeSafeFileName(this.Text, ResourceStore.ResolveString(-415532665));
            dialog.FileName = fileName;
            dialog.Filter = ResourceStore.ResolveFilter(-415532646);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                path = dialog.FileName;
            }
            else
            {
                return;
            }
        }

        // The encoding comes from the format's order value. Null stops the export with a message
        // before any rows are built.
        Encoding encoding = GetEncoding(format.GetOrder());

        if (encoding == null)
        {
            AppContext.ShowError(UiText.ImportEncodingUnsupported());
            return;
        }

        ExportColumn[] columns = CreateExportColumns();

        StringBuilder output = new StringBuilder();

        int columnCount = 0;

        Dictionary<int, ExportColumn> columnMap = new Dictionary<int, ExportColumn>();

        // Only positive positions count. Each ImportField kind may appear once among them, since
        // ToDictionary throws on duplicate keys.
        Dictionary<ImportField, int> columnIndexes = format.GetIndexes().Where((index) => (index.GetValue() > 0)).ToDictionary((index) => (index.GetKind()), (index) => (index.GetValue()));

        // The column count is the largest position in the format, so gaps below it become empty
        // fields. Max throws if the format lists no indexes at all.
        columnCount = format.GetIndexes().Select((index) => (index.GetValue())).Max();

        // Mark indexes of the columns to be exported
        foreach (ExportColumn column in columns)
        {
            // Columns whose key has no positive position are left out. If two columns land on the
            // same position, the later one wins.
            int position = 0;

            if (columnIndexes.TryGetValue(column.GetKey(), out position))
            {
                columnMap[position] = column;
            }
        }
        
        {
            ExportState state = new ExportState(columnCount, columnMap, format, output);

            // Root rows follow the same order as AppendExportChildren: the subtree first, then the
            // row itself if it is an item.
            foreach (TreeGridRow row in Grid.GetRootRows())
            {
                if (row.GetChildRows() != null && row.GetChildRows().Count > 0)
                {
                    AppendExportChildren(row, state);
                }

                if (!row.IsNewRow && !CanDeleteRow(row))
                {
                    AppendExportRow(row, state);
                }
            }

            try
            {
                // The file is overwritten rather than appended to. Any exception during the write
                // becomes a readable message, and the saved path is shown only on success.
                using (StreamWriter writer = new StreamWriter(path, false, encoding))
                {
                    writer.Write(output.ToString());
                    writer.Flush();
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                string message = FileHelpers.ToErrorMessage(ex);
                AppContext.ShowError(message);
                return;
            }

            FilePathDialog.ShowPath(path);
        }
    }

    protected void ReloadOnSearch()
    {
        // Without a catalog kind there is nothing to import. Otherwise the list reloads only when
        // the import dialog reports success.
        if (GetDefaultMode() == CatalogKind.None)
        {
            return;
        }

        if (ImportDialog.ImportFile(GetDefaultMode()))
        {
            LoadCatalog(true);
        }
    }

    private void OnImportFileButtonClick(object sender, EventArgs e)
    {
        ReloadOnSearch();
    }

    private void OnExportFileButtonClick(object sender, EventArgs e)
    {
        ExportToFile();
    }

    protected void FindAndSelectRow()
    {
        // Copies the selected group; reached from the paste menu item. Reordering, list mode and
        // edit rights are all required.
        if (!AllowsReorder())
        {
            return;
        }

        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        // The row must be exactly one selected row whose Tag is a group; anything else shows a
        // message and stops.
        if (Grid.SelectedRows.Count <= 0)
        {
            AppContext.ShowInfo(UiText.PasteTargetGroupRequired());

            return;
        }

        if (Grid.SelectedRows.Count > 1)
        {
            AppContext.ShowInfo(UiText.PasteSingleRowRequired());

            return;
        }

        TreeGridRow row = (TreeGridRow)Grid.SelectedRows[0];

        ColumnSetBase group = row.Tag as ColumnSetBase;

        if (group == null)
        {
            AppContext.ShowInfo(UiText.PasteTargetGroupRequired());

            return;
        }

        if (AppContext.AskYesNo(UiText.ConfirmPasteGroup()) != DialogResult.Yes)
        {
            return;
        }

        SelectionRequest request = new SelectionRequest();
        request.SetRow(group);
        // The copy is placed under the original group's parent, so it ends up as a sibling of that
        // group.
        request.SetPosition(group.GetParentId());
        SelectionRequest pending = request;
        // The copy runs behind a wait dialog. Its result is the new group's id, or null on
        // failure; SelectRowById then clears the current cell.
        int? newId = (int?)BusyForm.CallWithWaitDialog<SelectionRequest, object>(new Projection<SelectionRequest, object>(CopyItemRequest), pending);
        LoadCatalog(false);
        SelectRowById(newId, true);
        UpdateActionState();
    }

    private object CopyItemRequest(SelectionRequest request)
    {
        return CopyItem(request.GetRow(), request.GetPosition());
    }

    /// <summary>
    /// Copies a group recursively.
    /// </summary>
    private int? CopyItem(ColumnSetBase e, int ? i)
    {
        // Recursive copy: the group is created under parent i through GetItemSequence, then its
        // child groups are copied under the new id, then its items through CreateItemSequence.
        // Entries for which Utilities.IsTreeRow is true are skipped at every level.
        if (e == null)
        {
            return null;
        }

        if (Utilities.IsTreeRow(e))
        {
            return null;
        }

        int copyId = GetItemSequence(e, i);

        // A negative id from either hook stops the copy and returns null; copies already created
        // by earlier steps stay in place.
        if (copyId < 0)
        {
            return null;
        }

        foreach (TreeItem child in e.GetChildren())
        {
            if (!Utilities.IsTreeRow(child))
            {
                int? childId = CopyItem(child as ColumnSetBase, copyId);

                if (childId < 0)
                {
                    return null;
                }
            }
        }

        foreach (StatefulRecordBase column in e.GetColumns())
        {
            if (!Utilities.IsTreeRow(column))
            {
                int columnId = CreateItemSequence(column, copyId);

                if (columnId < 0)
                {
                    return null;
                }
            }
        }

        return copyId;
    }

    private void OnPasteMenuItemClick(object sender, EventArgs e)
    {
        FindAndSelectRow();
    }

    protected virtual bool AllowsReorder()
    {
        return false;
    }

    /// <summary>
    /// Creates one group copy under the given parent id and returns its id; a negative value means
    /// failure.
    /// </summary>
    protected virtual int GetItemSequence(ColumnSetBase e, int ? a)
    {
        return -1;
    }

    /// <summary>
    /// Creates one item copy inside the group with the given id; a negative value means failure.
    /// </summary>
    protected virtual int CreateItemSequence(StatefulRecordBase e, int a)
    {
        return -1;
    }

    /// <summary>
    /// Together with the system sharing setting, decides whether rows can be hidden instead of
    /// deleted.
    /// </summary>
    protected virtual bool SupportsHiding()
    {
        return false;
    }

    /// <summary>
    /// Sent as the kind value in the hide and unhide request in SetRowHidden.
    /// </summary>
    protected virtual ActionKind GetExportFormat()
    {
        return ActionKind.None;
    }

    protected virtual bool ShowsFilterInPicker()
    {
        return false;
    }

    /// <summary>
    /// A row counts as hidden only when its Tag implements IValidatable and reports itself hidden;
    /// a null row or any other tag gives false.
    /// </summary>
    protected bool IsLockedRow(TreeGridRow e)
    {
        if (e == null)
        {
            return false;
        }

        IValidatable item = e.Tag as IValidatable;

        return item != null && item.GetIsHidden();
    }

    protected bool IsFilterSupported()
    {
        // Hiding needs both the system-wide sharing setting and the subclass's SupportsHiding.
        return SystemDefaults.IsSharingAllowed() && SupportsHiding();
    }

    protected bool CanShowFilterToggle()
    {
        // The toggle needs hiding support, list mode (or a subclass that allows it in pickers), an
        // existing session and edit rights.
        if (IsFilterSupported())
        {
            if (mode == FormMode.TaskList || ShowsFilterInPicker())
            {
                if (AppContext.GetSession() != null)
                {
                    return CanEdit();
                }
            }
        }

        return false;
    }

    protected bool IsFilterChecked()
    {
        return FilterToggleButton.Checked;
    }

    private void OnFilterToggleCheckedChanged(object sender, EventArgs e)
    {
        // The menu item follows the toggle right away, and the list reloads, presumably so that
        // hidden rows appear or disappear.
        ShowSelectedMenuItem.Visible = CanShowFilterToggle() && IsFilterChecked();

        ReloadCatalog();
    }

    private void SetRowHidden(bool hidden)
    {
        if (Grid.GetCurrentRow() == null)
        {
            return;
        }

        // A row without an id cannot be sent to the server, so nothing happens.
        int? id = GetRowId(Grid.GetCurrentRow());

        if (!id.HasValue)
        {
            return;
        }

        // The group-or-item flag goes in the request, so the server can tell a group from an item
        // that has the same id.
        bool isGroup = CanDeleteRow(Grid.GetCurrentRow());

        GenericReply reply = DelegateBridge.ConvertSegmentedPayloadToGenericReply(new SegmentedPayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), id.Value, GetExportFormat(), isGroup, hidden));

        if (reply.GetMode() != ResultCode.Success)
        {
            // A failure shows the server's description, but the list reloads either way.
            AppContext.ShowError(reply.GetDescription());
        }

        ReloadCatalog();
    }

    private void ToggleHidden()
    {
        if (!AllowsClose())
        {
            return;
        }

        if (!CanEdit())
        {
            return;
        }

        if (!CanDelete())
        {
            return;
        }

        // Unhides the current row after the same gates as delete.
        SetRowHidden(false);
    }

    protected void LockRow()
    {
        // Hides the current row; DeleteSelectedItem calls it after its confirmation.
        SetRowHidden(true);
    }

    private void OnShowSelectedMenuItemClick(object sender, EventArgs e)
    {
        ToggleHidden();
    }

    protected Font GetStrikeFont()
    {
        // Created on first use from the grid's font at that moment and reused afterwards.
        if (strikeFont == null)
        {
            strikeFont = new Font(Grid.Font, FontStyle.Strikeout);
        }

        return strikeFont;
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the context menu and the image list, so disposing it releases them with
        // the form.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls and wires the events. A double click on a cell confirms in picker mode
    /// and edits in list mode. DragOver repeats the drop checks to pick the Move effect. A single
    /// left click on a cell records the drag start, and MouseMove starts the drag once the pointer
    /// moves past SystemInformation.DragSize. A right click selects the row under the pointer, or
    /// clears the current cell off the cells. The inherited Form.CancelButton is set through base,
    /// because the new CancelButton field hides it; OK is the accept button. Showing the form
    /// refreshes the action states.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        DataGridViewCellStyle headerStyle = new DataGridViewCellStyle();
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(CatalogPickerForm));
        this.mainLayout = new System.Windows.Forms.TableLayoutPanel();
        this.gridPanel = new System.Windows.Forms.Panel();
        this.Grid = new RecordGrid();
        this.GridContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.InsertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.InsertChildMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.InsertAfterMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.InsertSiblingMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.DeleteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.EditMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.RefreshMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.ShowSelectedMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.SelectMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.PropertiesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.IconList = new System.Windows.Forms.ImageList(this.components);
        this.ButtonPanel = new System.Windows.Forms.Panel();
        this.IgnoreButton = new System.Windows.Forms.Button();
        this.OkButton = new System.Windows.Forms.Button();
        this.CancelButton = new System.Windows.Forms.Button();
        this.MainToolStrip = new System.Windows.Forms.ToolStrip();
        this.OpenButton = new System.Windows.Forms.ToolStripButton();
        this.InsertButton = new System.Windows.Forms.ToolStripButton();
        this.InsertSiblingButton = new System.Windows.Forms.ToolStripButton();
        this.DeleteButton = new System.Windows.Forms.ToolStripButton();
        this.PropertiesButton = new System.Windows.Forms.ToolStripButton();
        this.separator = new System.Windows.Forms.ToolStripSeparator();
        this.RefreshButton = new System.Windows.Forms.ToolStripButton();
        this.FilterToggleButton = new System.Windows.Forms.ToolStripButton();
        this.SecondaryToolStrip = new System.Windows.Forms.ToolStrip();
        this.ExpandAllButton = new System.Windows.Forms.ToolStripButton();
        this.CollapseAllButton = new System.Windows.Forms.ToolStripButton();
        this.findButton = new System.Windows.Forms.ToolStripButton();
        this.copyButton = new System.Windows.Forms.ToolStripButton();
        this.printSplitButton = new System.Windows.Forms.ToolStripSplitButton();
        this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.orderSeparator = new System.Windows.Forms.ToolStripSeparator();
        this.importButton = new System.Windows.Forms.ToolStripButton();
        this.exportButton = new System.Windows.Forms.ToolStripButton();
        this.importFileButton = new System.Windows.Forms.ToolStripButton();
        this.exportFileButton = new System.Windows.Forms.ToolStripButton();
        this.pasteMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        this.mainLayout.SuspendLayout();
        this.gridPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.GridContextMenu.SuspendLayout();
        this.ButtonPanel.SuspendLayout();
        this.MainToolStrip.SuspendLayout();
        this.SecondaryToolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // mainLayout
        // 
        this.mainLayout.ColumnCount = 1;
        this.mainLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 
                100F));
        this.mainLayout.Controls.Add(this.gridPanel, 0, 0);
        this.mainLayout.Controls.Add(this.ButtonPanel, 0, 1);
        this.mainLayout.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainLayout.Location = new System.Drawing.Point(0, 50);
        this.mainLayout.Name = ResourceStore.ResolveString(-415535620);
        this.mainLayout.RowCount = 2;
        this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 
                100F));
        this.mainLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 
                40F));
        this.mainLayout.Size = new System.Drawing.Size(957, 316);
        this.mainLayout.TabIndex = 0;
        // 
        // gridPanel
        // 
        this.gridPanel.Controls.Add(this.Grid);
        this.gridPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridPanel.Location = new System.Drawing.Point(3, 3);
        this.gridPanel.Name = ResourceStore.ResolveString(-415514332);
        this.gridPanel.Size = new System.Drawing.Size(951, 270);
        this.gridPanel.TabIndex = 0;
        // 
        // Grid
        // 
        this.Grid.AllowDrop = true;
        this.Grid.AllowUserToAddRows = false;
        this.Grid.AllowUserToDeleteRows = false;
        this.Grid.AllowUserToResizeRows = false;
        headerStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        headerStyle.BackColor = System.Drawing.SystemColors.Control;
        headerStyle.Font = new System.Drawing.Font(ResourceStore.ResolveString(-415536120), 8F, System.Drawing.FontStyle.Regular, 
                                                                 System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        headerStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        headerStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        headerStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        headerStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.Grid.ColumnHeadersDefaultCellStyle = headerStyle;
        this.Grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.
                                                          DisableResizing;
        this.Grid.ContextMenuStrip = this.GridContextMenu;
        this.Grid.Dock = System.Windows.Forms.DockStyle.Fill;
        this.Grid.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.Grid.SetImageList(this.IconList);
        this.Grid.Location = new System.Drawing.Point(0, 0);
        this.Grid.MultiSelect = false;
        this.Grid.Name = ResourceStore.ResolveString(-415514316);
        this.Grid.ReadOnly = true;
        this.Grid.RowHeadersVisible = false;
        this.Grid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        this.Grid.SetShowLines(false);
        this.Grid.Size = new System.Drawing.Size(951, 270);
        this.Grid.TabIndex = 0;
        this.Grid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(
                (s8, e9) =>
        {
            if (e9.RowIndex < 0)
            {
                return;
            }

            if (e9.ColumnIndex < 0)
            {
                return;
            }

            if (GetMode() == FormMode.TaskPicker)
            {
                ConfirmSelection();
            }
            else if (GetMode() == FormMode.TaskList)
            {
                EditSelectedItem();
            }
        }
        );
        this.Grid.ColumnHeaderMouseClick +=
            new System.Windows.Forms.DataGridViewCellMouseEventHandler(OnColumnHeaderMouseClick);
        this.Grid.SelectionChanged +=
            new System.EventHandler(OnGridSelectionChanged);
        this.Grid.DragDrop += new System.Windows.Forms.DragEventHandler(OnGridDragDrop);
        this.Grid.DragOver += new System.Windows.Forms.DragEventHandler(
                (s9, e10) =>
        {
            e10.Effect = DragDropEffects.None;

            Point point = Grid.PointToClient(new Point(e10.X, e10.Y));

            DataGridView.HitTestInfo hit = Grid.HitTest(point.X, point.Y);

            if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
            {
                TreeGridRow target = (TreeGridRow)Grid.GetRows()[hit.RowIndex];

                object m = e10.Data.GetData(typeof(TreeGridRow));

                if (m != null)
                {
                    TreeGridRow t = m as TreeGridRow;

                    if (t != null)
                    {
                        if (t != target && CanDeleteRow(target))
                        {
                            if (!IsAncestor(target, t))
                            {
                                if (t.GetParentRow() != target)
                                {
                                    e10.Effect = DragDropEffects.Move;
                                }
                            }
                        }
                    }
                }
            }
        }
        );
        this.Grid.DoubleClick +=
            new System.EventHandler((s41, e42) =>
        {
        }
        );
        this.Grid.KeyDown += new System.Windows.Forms.KeyEventHandler(OnGridKeyDown);
        this.Grid.MouseDown += new System.Windows.Forms.MouseEventHandler(
            (s10, e11) =>
        {
            DataGridView.HitTestInfo hit = Grid.HitTest(e11.X, e11.Y);

            if (e11.Button == MouseButtons.Left)
            {
                if (e11.Clicks > 1)
                {
                    return;
                }

                if (!Grid.AllowDrop)
                {
                    return;
                }

                if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
                {
                    dragPending = true;
                    dragStart = new Point(e11.X, e11.Y);
                }

                return;
            }

            if (e11.Button != MouseButtons.Right)
            {
                return;
            }

            if (hit.Type != DataGridViewHitTestType.Cell)
            {
                Grid.SetCurrentCell(null);
                return;
            }

            SelectRowAt(hit.RowIndex);

            UpdateActionState();
        }
        );
        this.Grid.MouseLeave += new System.EventHandler((s11, e12) =>
        {
            dragPending = false;
        }
        );
        this.Grid.MouseMove += new System.Windows.Forms.MouseEventHandler((s12, e13) =>
        {
            if (!dragPending)
            {
                return;
            }

            if (!Grid.AllowDrop)
            {
                return;
            }

            // check distance and start dragging
            if (Math.Abs(e13.X - dragStart.X) > SystemInformation.DragSize.Width ||
                    Math.Abs(e13.Y - dragStart.Y) > SystemInformation.DragSize.Height)
            {
                DataGridView.HitTestInfo hit = Grid.HitTest(dragStart.X, dragStart.Y);

                if (hit.Type == DataGridViewHitTestType.Cell && hit.ColumnIndex >= 0 && hit.RowIndex >= 0)
                {
                    TreeGridRow row = (TreeGridRow)Grid.GetRows()[hit.RowIndex];

                    Grid.DoDragDrop(row, DragDropEffects.All);
                }
                else
                {
                    dragPending = false;
                }
            }
        }
        );
        // 
        // GridContextMenu
        // 
        this.GridContextMenu.Items.AddRange(new ToolStripItem[] { 
                this.InsertMenuItem, 
                this.InsertChildMenuItem, 
                this.InsertAfterMenuItem, 
                this.InsertSiblingMenuItem, 
                this.DeleteMenuItem, 
                this.EditMenuItem, 
                this.RefreshMenuItem, 
                this.ShowSelectedMenuItem, 
                this.SelectMenuItem, 
                this.PropertiesMenuItem, 
                this.pasteMenuItem
        }
        );
        this.GridContextMenu.Name = ResourceStore.ResolveString(-415514169);
        this.GridContextMenu.Size = new System.Drawing.Size(233, 246);
        // 
        // InsertMenuItem
        // 
        this.InsertMenuItem.Image = Images.InsertImage();
        this.InsertMenuItem.Name = ResourceStore.ResolveString(-415514135);
        this.InsertMenuItem.Size = new System.Drawing.Size(232, 22);
        this.InsertMenuItem.Text = UiText.InsertItemMenuText();
        this.InsertMenuItem.Visible = false;
        this.InsertMenuItem.Click += new System.EventHandler(OnInsertMenuItemClick);
        // 
        // InsertChildMenuItem
        // 
        this.InsertChildMenuItem.Image = Images.InsertImage();
        this.InsertChildMenuItem.Name = ResourceStore.ResolveString(-415514228);
        this.InsertChildMenuItem.Size = new System.Drawing.Size(232, 22);
        this.InsertChildMenuItem.Text = UiText.InsertAtSelectionMenuText();
        this.InsertChildMenuItem.Visible = false;
        this.InsertChildMenuItem.Click += new System.EventHandler(OnInsertChildMenuItemClick);
        // 
        // InsertAfterMenuItem
        // 
        this.InsertAfterMenuItem.Image = Images.InsertSiblingImage();
        this.InsertAfterMenuItem.Name = ResourceStore.ResolveString(-415514193);
        this.InsertAfterMenuItem.Size = new System.Drawing.Size(232, 22);
        this.InsertAfterMenuItem.Text = UiText.InsertNextItemText();
        this.InsertAfterMenuItem.Visible = false;
        this.InsertAfterMenuItem.Click += new System.EventHandler(OnInsertAfterMenuItemClick);
        // 
        // InsertSiblingMenuItem
        // 
        this.InsertSiblingMenuItem.Image = Images.InsertSiblingImage();
        this.InsertSiblingMenuItem.Name = ResourceStore.ResolveString(-415514545);
        this.InsertSiblingMenuItem.Size = new System.Drawing.Size(232, 22);
        this.InsertSiblingMenuItem.Text = UiText.InsertIntoGroupMenuText();
        this.InsertSiblingMenuItem.Visible = false;
        this.InsertSiblingMenuItem.Click += new System.EventHandler(OnInsertSiblingMenuItemClick);
        // 
        // DeleteMenuItem
        // 
        this.DeleteMenuItem.Image = Images.DeleteImage();
        this.DeleteMenuItem.Name = ResourceStore.ResolveString(-415514524);
        this.DeleteMenuItem.Size = new System.Drawing.Size(232, 22);
        this.DeleteMenuItem.Text = UiText.DeleteButtonText();
        this.DeleteMenuItem.Visible = false;
        this.DeleteMenuItem.Click += new System.EventHandler((s14, e16) => { DeleteSelectedItem(); }
        );
        // 
        // EditMenuItem
        // 
        this.EditMenuItem.Image = Images.EditImage();
        this.EditMenuItem.Name = ResourceStore.ResolveString(-415514614);
        this.EditMenuItem.Size = new System.Drawing.Size(232, 22);
        this.EditMenuItem.Text = UiText.EditButtonText();
        this.EditMenuItem.Visible = false;
        this.EditMenuItem.Click += new System.EventHandler((s15, e17) => { EditSelectedItem(); }
        );
        // 
        // RefreshMenuItem
        // 
        this.RefreshMenuItem.Image = Images.RefreshImage();
        this.RefreshMenuItem.Name = ResourceStore.ResolveString(-415514578);
        this.RefreshMenuItem.Size = new System.Drawing.Size(232, 22);
        this.RefreshMenuItem.Text = UiText.RefreshMenuText();
        this.RefreshMenuItem.Click += new System.EventHandler(OnRefreshMenuItemClick);
        // 
        // ShowSelectedMenuItem
        // 
        this.ShowSelectedMenuItem.Name = ResourceStore.ResolveString(-415514419);
        this.ShowSelectedMenuItem.Size = new System.Drawing.Size(232, 22);
        this.ShowSelectedMenuItem.Text = UiText.ShowSelectedMenuText();
        this.ShowSelectedMenuItem.Click += new System.EventHandler(OnShowSelectedMenuItemClick);
        // 
        // SelectMenuItem
        // 
        this.SelectMenuItem.Image = Images.SelectImage();
        this.SelectMenuItem.Name = ResourceStore.ResolveString(-415514406);
        this.SelectMenuItem.Size = new System.Drawing.Size(232, 22);
        this.SelectMenuItem.Text = UiText.SelectButtonText();
        this.SelectMenuItem.Click += new System.EventHandler((s16, e18) => { ConfirmSelection(); }
        );
        // 
        // PropertiesMenuItem
        // 
        this.PropertiesMenuItem.Image = Images.PropertiesImage();
        this.PropertiesMenuItem.Name = ResourceStore.ResolveString(-415514380);
        this.PropertiesMenuItem.Size = new System.Drawing.Size(232, 22);
        this.PropertiesMenuItem.Text = UiText.PropertiesButtonText();
        this.PropertiesMenuItem.Visible = false;
        this.PropertiesMenuItem.Click += new System.EventHandler(OnPropertiesMenuItemClick);
        // 
        // IconList
        // 
        this.IconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        this.IconList.ImageSize = new System.Drawing.Size(16, 16);
        this.IconList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // ButtonPanel
        // 
        this.ButtonPanel.Controls.Add(this.IgnoreButton);
        this.ButtonPanel.Controls.Add(this.OkButton);
        this.ButtonPanel.Controls.Add(this.CancelButton);
        this.ButtonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.ButtonPanel.Location = new System.Drawing.Point(3, 279);
        this.ButtonPanel.Name = ResourceStore.ResolveString(-415500612);
        this.ButtonPanel.Size = new System.Drawing.Size(951, 34);
        this.ButtonPanel.TabIndex = 1;
        // 
        // IgnoreButton
        // 
        this.IgnoreButton.Anchor = ((System.Windows.Forms.AnchorStyles) (
                (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.IgnoreButton.Image = Images.IgnoreImage();
        this.IgnoreButton.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
        this.IgnoreButton.Location = new System.Drawing.Point(659, 8);
        this.IgnoreButton.Name = ResourceStore.ResolveString(-415623482);
        this.IgnoreButton.Size = new System.Drawing.Size(111, 23);
        this.IgnoreButton.TabIndex = 5;
        this.IgnoreButton.Text = UiText.IgnoreButtonText();
        this.IgnoreButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.IgnoreButton.UseVisualStyleBackColor = true;
        this.IgnoreButton.Visible = false;
        this.IgnoreButton.Click += new System.EventHandler(
                (s17, e19) =>
        {
            this.DialogResult = DialogResult.Ignore;
            this.Close();
        }
        );
        // 
        // OkButton
        // 
        this.OkButton.Anchor = ((System.Windows.Forms.AnchorStyles) (
                (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.OkButton.Image = Images.SelectImage();
        this.OkButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.OkButton.Location = new System.Drawing.Point(776, 8);
        this.OkButton.Name = ResourceStore.ResolveString(-415535922);
        this.OkButton.Size = new System.Drawing.Size(76, 23);
        this.OkButton.TabIndex = 6;
        this.OkButton.Text = UiText.SelectButtonText();
        this.OkButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.OkButton.UseVisualStyleBackColor = true;
        this.OkButton.Visible = false;
        this.OkButton.Click += new System.EventHandler((s18, e20) => { ConfirmSelection(); }
        );
        // 
        // CancelButton
        // 
        this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles) (
                (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.CancelButton.Image = Images.CloseButtonImage();
        this.CancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.CancelButton.Location = new System.Drawing.Point(858, 8);
        this.CancelButton.Name = ResourceStore.ResolveString(-415514474);
        this.CancelButton.Size = new System.Drawing.Size(90, 23);
        this.CancelButton.TabIndex = 7;
        this.CancelButton.Text = UiText.CloseButtonCaption();
        this.CancelButton.UseVisualStyleBackColor = true;
        this.CancelButton.Click += new System.EventHandler(
                (s19, e21) =>
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        );
        // 
        // MainToolStrip
        // 
        this.MainToolStrip.Items.AddRange(new ToolStripItem[] { 
                this.OpenButton, 
                this.InsertButton, 
                this.InsertSiblingButton, 
                this.DeleteButton, 
                this.PropertiesButton, 
                this.separator, 
                this.RefreshButton, 
                this.FilterToggleButton
        }
        );
        this.MainToolStrip.Location = new System.Drawing.Point(0, 0);
        this.MainToolStrip.Name = ResourceStore.ResolveString(-415514434);
        this.MainToolStrip.Size = new System.Drawing.Size(957, 25);
        this.MainToolStrip.TabIndex = 0;
        this.MainToolStrip.Text = ResourceStore.ResolveString(-415535337);
        // 
        // OpenButton
        // 
        this.OpenButton.Image = Images.EditImage();
        this.OpenButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.OpenButton.Name = ResourceStore.ResolveString(-415541867);
        this.OpenButton.Size = new System.Drawing.Size(107, 22);
        this.OpenButton.Text = UiText.EditButtonText();
        this.OpenButton.Visible = false;
        this.OpenButton.Click += new System.EventHandler(OnOpenButtonClick);
        // 
        // InsertButton
        // 
        this.InsertButton.Image = Images.InsertImage();
        this.InsertButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.InsertButton.Name = ResourceStore.ResolveString(-415513784);
        this.InsertButton.Size = new System.Drawing.Size(79, 22);
        this.InsertButton.Text = UiText.AddButtonText();
        this.InsertButton.Visible = false;
        this.InsertButton.Click += new System.EventHandler((s20, e22) => { InsertItem(); }
        );
        // 
        // InsertSiblingButton
        // 
        this.InsertSiblingButton.Image = Images.InsertSiblingImage();
        this.InsertSiblingButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.InsertSiblingButton.Name = ResourceStore.ResolveString(-415513775);
        this.InsertSiblingButton.Size = new System.Drawing.Size(120, 22);
        this.InsertSiblingButton.Text = UiText.InsertNextItemText();
        this.InsertSiblingButton.Visible = false;
        this.InsertSiblingButton.Click += new System.EventHandler((s21, e23) => { InsertNextItem(); }
        );
        // 
        // DeleteButton
        // 
        this.DeleteButton.Image = Images.DeleteImage();
        this.DeleteButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.DeleteButton.Name = ResourceStore.ResolveString(-415502850);
        this.DeleteButton.Size = new System.Drawing.Size(71, 22);
        this.DeleteButton.Text = UiText.DeleteButtonText();
        this.DeleteButton.Visible = false;
        this.DeleteButton.Click += new System.EventHandler(OnDeleteButtonClick);
        // 
        // PropertiesButton
        // 
        this.PropertiesButton.Image = Images.PropertiesImage();
        this.PropertiesButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.PropertiesButton.Name = ResourceStore.ResolveString(-415513737);
        this.PropertiesButton.Size = new System.Drawing.Size(110, 22);
        this.PropertiesButton.Text = UiText.PropertiesButtonText();
        this.PropertiesButton.Visible = false;
        this.PropertiesButton.Click += new System.EventHandler((s22, e24) => { OpenRowProperties(); }
        );
        // 
        // separator
        // 
        this.separator.Name = ResourceStore.ResolveString(-415536204);
        this.separator.Size = new System.Drawing.Size(6, 25);
        // 
        // RefreshButton
        // 
        this.RefreshButton.Image = Images.RefreshImage();
        this.RefreshButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.RefreshButton.Name = ResourceStore.ResolveString(-415513826);
        this.RefreshButton.Size = new System.Drawing.Size(81, 22);
        this.RefreshButton.Text = UiText.RefreshButtonText();
        this.RefreshButton.Click += new System.EventHandler((s23, e25) => { ReloadCatalog(); }
        );
        // 
        // FilterToggleButton
        // 
        this.FilterToggleButton.CheckOnClick = true;
        this.FilterToggleButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.FilterToggleButton.Name = ResourceStore.ResolveString(-415513821);
        this.FilterToggleButton.Size = new System.Drawing.Size(81, 22);
        this.FilterToggleButton.Text = UiText.FilterToggleText();
        this.FilterToggleButton.CheckedChanged += new System.EventHandler(OnFilterToggleCheckedChanged);
        // 
        // SecondaryToolStrip
        // 
        this.SecondaryToolStrip.Items.AddRange(new ToolStripItem[] { 
                this.ExpandAllButton, 
                this.CollapseAllButton, 
                this.findButton, 
                this.copyButton, 
                this.printSplitButton, 
                this.orderSeparator, 
                this.importButton, 
                this.exportButton, 
                this.importFileButton, 
                this.exportFileButton
        }
        );
        this.SecondaryToolStrip.Location = new System.Drawing.Point(0, 25);
        this.SecondaryToolStrip.Name = ResourceStore.ResolveString(-415513636);
        this.SecondaryToolStrip.Size = new System.Drawing.Size(957, 25);
        this.SecondaryToolStrip.TabIndex = 1;
        this.SecondaryToolStrip.Text = ResourceStore.ResolveString(-415542843);
        // 
        // ExpandAllButton
        // 
        this.ExpandAllButton.Image = Images.ExpandAllImage();
        this.ExpandAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.ExpandAllButton.Name = ResourceStore.ResolveString(-415513624);
        this.ExpandAllButton.Size = new System.Drawing.Size(109, 22);
        this.ExpandAllButton.Text = UiText.ExpandAllButtonText();
        this.ExpandAllButton.Click += new System.EventHandler(OnExpandAllClick);
        // 
        // CollapseAllButton
        // 
        this.CollapseAllButton.Image = Images.CollapseAllImage();
        this.CollapseAllButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.CollapseAllButton.Name = ResourceStore.ResolveString(-415513713);
        this.CollapseAllButton.Size = new System.Drawing.Size(99, 22);
        this.CollapseAllButton.Text = UiText.CollapseAllButtonText();
        this.CollapseAllButton.Click += new System.EventHandler(OnCollapseAllClick);
        // 
        // findButton
        // 
        this.findButton.Image = Images.FindImage();
        this.findButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.findButton.Name = ResourceStore.ResolveString(-415535154);
        this.findButton.Size = new System.Drawing.Size(62, 22);
        this.findButton.Text = UiText.FindButtonText();
        this.findButton.Click += new System.EventHandler(OnFindButtonClick);
        // 
        // copyButton
        // 
        this.copyButton.Image = Images.CopyGridImage();
        this.copyButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.copyButton.Name = ResourceStore.ResolveString(-415513688);
        this.copyButton.Size = new System.Drawing.Size(110, 22);
        this.copyButton.Text = UiText.CopyButtonText();
        this.copyButton.Click += new System.EventHandler(OnCopyClick);
        // 
        // printSplitButton
        // 
        this.printSplitButton.DropDownItems.AddRange(new ToolStripItem[] { this.printMenuItem
        }
        );
        this.printSplitButton.Image = Images.PrintButtonImage();
        this.printSplitButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.printSplitButton.Name = ResourceStore.ResolveString(-415514039);
        this.printSplitButton.Size = new System.Drawing.Size(78, 22);
        this.printSplitButton.Text = UiText.PrintMenuText();
        this.printSplitButton.ButtonClick += new System.EventHandler(
                (s24, e28) => { AppContext.PrintGrid(Grid, this.Text); }
        );
        // 
        // printMenuItem
        // 
        this.printMenuItem.Name = ResourceStore.ResolveString(-415535115);
        this.printMenuItem.Size = new System.Drawing.Size(233, 22);
        this.printMenuItem.Text = UiText.PrintPreviewItem();
        this.printMenuItem.Click += new System.EventHandler(OnPrintMenuItemClick);
        // 
        // orderSeparator
        // 
        this.orderSeparator.Name = ResourceStore.ResolveString(-415536538);
        this.orderSeparator.Size = new System.Drawing.Size(6, 25);
        // 
        // importButton
        // 
        this.importButton.Image = Images.ImportItemsImage();
        this.importButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.importButton.Name = ResourceStore.ResolveString(-415608067);
        this.importButton.Size = new System.Drawing.Size(98, 22);
        this.importButton.Text = UiText.ImportButtonText();
        this.importButton.Visible = false;
        this.importButton.Click += new System.EventHandler(OnImportButtonClick);
        // 
        // exportButton
        // 
        this.exportButton.Image = Images.ExportItemsImage();
        this.exportButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.exportButton.Name = ResourceStore.ResolveString(-415620241);
        this.exportButton.Size = new System.Drawing.Size(103, 22);
        this.exportButton.Text = UiText.ExportItemsButtonText();
        this.exportButton.Visible = false;
        this.exportButton.Click += new System.EventHandler((s26, e29) => { ExportItems(); }
        );
        // 
        // importFileButton
        // 
        this.importFileButton.Image = Images.FileTransferImage();
        this.importFileButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.importFileButton.Name = ResourceStore.ResolveString(-415514004);
        this.importFileButton.Size = new System.Drawing.Size(110, 22);
        this.importFileButton.Text = UiText.ImportFileButtonText();
        this.importFileButton.Visible = false;
        this.importFileButton.Click += new System.EventHandler(OnImportFileButtonClick);
        // 
        // exportFileButton
        // 
        this.exportFileButton.Image = Images.FileTransferImage();
        this.exportFileButton.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.exportFileButton.Name = ResourceStore.ResolveString(-415513994);
        this.exportFileButton.Size = new System.Drawing.Size(105, 22);
        this.exportFileButton.Text = UiText.ExportFileButtonText();
        this.exportFileButton.Visible = false;
        this.exportFileButton.Click += new System.EventHandler(OnExportFileButtonClick);
        // 
        // pasteMenuItem
        // 
        this.pasteMenuItem.Image = Images.PropertiesImage();
        this.pasteMenuItem.Name = ResourceStore.ResolveString(-415514082);
        this.pasteMenuItem.Size = new System.Drawing.Size(232, 22);
        this.pasteMenuItem.Text = UiText.PasteMenuText();
        this.pasteMenuItem.Click += new System.EventHandler(OnPasteMenuItemClick);
        // 
        // CatalogPickerForm
        // 
        this.AcceptButton = this.OkButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.CancelButton = this.CancelButton;
        this.ClientSize = new System.Drawing.Size(957, 366);
        this.Controls.Add(this.mainLayout);
        this.Controls.Add(this.SecondaryToolStrip);
        this.Controls.Add(this.MainToolStrip);
        this.Icon = ((System.Drawing.Icon) (resources.GetObject(ResourceStore.ResolveString(-415536972))));
        this.KeyPreview = true;
        this.MinimumSize = new System.Drawing.Size(700, 400);
        this.Name = ResourceStore.ResolveString(-415514050);
        this.ShowInTaskbar = false;
        this.Text = ResourceStore.ResolveString(-415514050);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnFormClosed);
        this.Shown += new System.EventHandler((s27, e30) => { UpdateActionState(); }
        );
        this.mainLayout.ResumeLayout(false);
        this.gridPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.GridContextMenu.ResumeLayout(false);
        this.ButtonPanel.ResumeLayout(false);
        this.MainToolStrip.ResumeLayout(false);
        this.MainToolStrip.PerformLayout();
        this.SecondaryToolStrip.ResumeLayout(false);
        this.SecondaryToolStrip.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
