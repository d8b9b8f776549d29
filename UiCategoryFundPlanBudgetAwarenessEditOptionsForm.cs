/*
 * Modal picker that shows a tree of TreeNode4 group rows and OptionRecord item rows for a catalog
 * kind, and returns the row the user chooses. ShowPicker sets the revenue flag and kind, loads the
 * catalog, preselects the row matching a code and shows the dialog. LoadItems fetches data through
 * DelegateBridge and fills the grid, recursing through BuildNodesByTreeCategories. In revenue mode
 * only group rows are built and accepted; otherwise item rows are added and only those are
 * accepted. Most editing hooks return false or do nothing, and the editing controls are hidden, so
 * the form browses and picks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class UiCategoryFundPlanBudgetAwarenessEditOptionsForm : CatalogPickerForm
{
    private bool isRevenue;
    private CatalogKind status;
    private OptionRecord[] NodeChilds;
    private TreeNode4[] TreeViewNodes;
    private IContainer components;
    private NameColumn TreeNodeGridColumn;
    /// <summary>
    /// Set to true at declaration and not changed in this class, so LoadItems adds the synthetic
    /// top row on every load.
    /// </summary>
    private bool showAllRows = true;

    //Constructor
    protected UiCategoryFundPlanBudgetAwarenessEditOptionsForm(FormMode mode)
        : base(mode)
    {
        InitializeComponent();
        // Runs after InitializeComponent, so this caption replaces the one InitializeComponent
        // assigns.
        Text = ResourceStore.ResolveString(-415590194);
        UpdateDropState();
        OtherInitializations();
    }

    protected override bool CanOpen()
    {
        return false;
    }

    private void BuildNodesByTreeCategories(TreeGridRow row, TreeNode4 treeNode)
    {
        // A node with null children returns here before its item rows are added, so its
        // OptionRecords never appear, even in expense mode.
        if (treeNode.GetChildren6() == null)
        {
            return;
        }

        foreach (TreeNode4 t in treeNode.GetChildren6())
        {
            TreeGridRow r = row.GetChildRows().AddTextRow(t.GetTitle());
            r.SetImageIndex(0);
            r.Tag = t;
            r.SetMarked(true);

            BuildNodesByTreeCategories(r, t);
        }

        // Item rows follow all subgroup rows under the same parent and use image 2 with no mark.
        if (!isRevenue)
        {
            foreach (OptionRecord cat in treeNode.GetChildItems())
            {
                TreeGridRow r = row.GetChildRows().AddTextRow(cat.GetTitle());
                r.Tag = cat;
                r.SetImageIndex(2);
            }
        }
    }

    protected override bool LoadItems()
    {
        // The request carries the session's limit and owner id plus the kind that ShowPicker set.
        ParameterTable getResult = DelegateBridge.ConvertPayloadEnvelopeToParameterTable(new PayloadEnvelope(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), status));
        if (getResult.GetMode() != ResultCode.Success)
        {
            // On failure the cached arrays and the grid are emptied so no rows from an earlier
            // load remain, and false reports the failed load.
            AppContext.ShowError(getResult.GetDescription());
            NodeChilds = null;
            TreeViewNodes = null;
            Grid.GetRootRows().Clear();
            return false;
        }

        NodeChilds = getResult.GetParameters();
        TreeViewNodes = getResult.GetMethods();
        Grid.GetRootRows().Clear();
        if (showAllRows)
        {
            TreeGridRow rootRow = null;
            if (isRevenue)
            {
                rootRow = Grid.GetRootRows().AddTextRow(UiText.GetRevenueCategoryText());
                // The synthetic top row has id -1 and a tag type matching the mode, so
                // HasSelectedRow accepts it like any other selectable row.
                rootRow.Tag = new TreeNode4(-1, null, UiText.GetRevenueCategoryText(), String.Empty, null);
            }
            else
            {
                rootRow = Grid.GetRootRows().AddTextRow(UiText.GetExpenseCategoryText());
                rootRow.Tag = new OptionRecord(-1, UiText.GetExpenseCategoryText(), null, String.Empty, null);
            }
            rootRow.SetImageIndex(3);
        }

        foreach (TreeNode4 t in getResult.GetMethods())
        {
            TreeGridRow node = Grid.GetRootRows().AddTextRow(t.GetTitle());
            node.Tag = t;
            node.SetImageIndex(0);
            node.SetMarked(true);

            BuildNodesByTreeCategories(node, t);
        }

        if (!isRevenue)
        {
            foreach (OptionRecord cat in getResult.GetParameters())
            {
                TreeGridRow r = Grid.GetRootRows().AddTextRow(cat.GetTitle());
                r.Tag = cat;
                r.SetImageIndex(2);
            }
        }
        return true;
    }

    protected override bool CanSelect(NodeBase e)
    {
        return false;
    }

    protected override bool IsValidCode(NodeBase e)
    {
        return false;
    }

    protected override bool TryRemove(NodeBase e)
    {
        return false;
    }

    protected override bool CanDeleteNode(NodeBase e)
    {
        return false;
    }

    /// <summary>
    /// Selectability follows the tag type: TreeNode4 rows in revenue mode and OptionRecord rows
    /// otherwise, which agrees with CanSelectGroups.
    /// </summary>
    public override bool HasSelectedRow()
    {
        if (isRevenue)
        {
            return Grid.GetCurrentRow().Tag is TreeNode4;
        }
        return Grid.GetCurrentRow().Tag is OptionRecord;
    }

    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetNextId(out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetId(NodeBase e, out int id)
    {
        id = -1;
        return false;
    }

    protected override bool TryGetRowId(ColumnSetBase e, out int id)
    {
        id = -1;
        return false;
    }

    protected override bool CanSelectGroups()
    {
        return isRevenue;
    }

    /// <summary>
    /// Depth-first search that checks a row before its children, matching TreeNode4 by description
    /// and OptionRecord by label. On a match, each ancestor is inserted at the front of path while
    /// the recursion unwinds. Example: for a match C under B under root row A, path ends as [A, B],
    /// without C.
    /// </summary>
    private TreeGridRow FindRowByCode(string code, DataRowCollection rows, List<TreeGridRow> path)
    {
        foreach (TreeGridRow r in rows)
        {
            object tag = r.Tag;
            if (tag != null)
            {
                TreeNode4 node = tag as TreeNode4;
                if (node != null)
                {
                    if (node.GetDescription() == code)
                    {
                        return r;
                    }
                }
                else
                {
                    OptionRecord cat = tag as OptionRecord;
                    if (cat != null && cat.GetLabel() == code)
                    {
                        return r;
                    }
                }
            }

            TreeGridRow found = FindRowByCode(code, r.GetChildRows(), path);
            if (found != null)
            {
                path.Insert(0, r);
                return found;
            }
        }
        return null;
    }

    private void FindCategory(string code)
    {
        // A null or empty code, like a code with no match, leaves no current cell.
        if (string.IsNullOrEmpty(code))
        {
            Grid.SetCurrentCell(null);
            return;
        }

        List<TreeGridRow> path = new List<TreeGridRow>();
        TreeGridRow selectedRow = FindRowByCode(code, Grid.GetRootRows(), path);
        if (selectedRow == null)
        {
            Grid.SetCurrentCell(null);
            return;
        }

        // Each ancestor, outermost first, gets AddToTable before the found row's first cell
        // becomes current.
        foreach (TreeGridRow r in path)
        {
            r.AddToTable();
        }
        Grid.SetCurrentCell(selectedRow.GetCells()[0]);
    }

    /// <summary>
    /// Outcomes: a failed load gives null with initOk false. OK with a current row returns its tag
    /// cast to KeyedItem. Ignore gives null with initOk true. Any other result, or OK without a
    /// current row, falls through to null with initOk false.
    /// </summary>
    public static KeyedItem ShowPicker(string code, bool isRevenue, CatalogKind kind, bool unused, out bool initOk)
    {
        initOk = true;
        UiCategoryFundPlanBudgetAwarenessEditOptionsForm form = new UiCategoryFundPlanBudgetAwarenessEditOptionsForm(FormMode.TaskPicker);
        try
        {
            // Both fields are assigned after construction and before LoadCatalog; LoadItems reads
            // them when it builds rows.
            form.isRevenue = isRevenue;
            form.status = kind;
            if (!form.LoadCatalog(false))
            {
                initOk = false;
                return null;
            }

            form.FindCategory(code);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    return (KeyedItem)form.Grid.GetCurrentRow().Tag;
                }
            }
            else if (result == DialogResult.Ignore)
            {
                return null;
            }
        }
        finally
        {
            // Runs on every exit, including the early return after a failed load.
            form.Dispose();
        }
        initOk = false;
        return null;
    }

    /// <summary>
    /// Only rows tagged TreeNode4 qualify; null rows, untagged rows and OptionRecord rows return
    /// false.
    /// </summary>
    protected override bool CanDeleteRow(TreeGridRow e)
    {
        if (e == null)
        {
            return false;
        }
        if (e.Tag == null)
        {
            return false;
        }
        if (e.Tag is TreeNode4)
        {
            return true;
        }
        return false;
    }

    protected override bool TryActivateItem(TreeGridRow e)
    {
        return false;
    }

    protected override void RemoveItem(TreeGridRow e)
    {
    }

    protected override void MoveRow(TreeGridRow row, TreeGridRow target)
    {
    }

    protected override void OnRowDoubleClick(TreeGridRow e)
    {
    }

    protected override bool AllowsFilter()
    {
        return true;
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
    /// Adds the single name column between BeginInit/SuspendLayout and EndInit/ResumeLayout. The
    /// column's width is its preferred all-cells width plus 5 pixels.
    /// </summary>
    private void InitializeComponent()
    {
        TreeNodeGridColumn = new NameColumn();
        ((ISupportInitialize)Grid).BeginInit();
        this.SuspendLayout();
        //
        //dataGrid
        //
        Grid.Columns.AddRange(new DataGridViewColumn[] { TreeNodeGridColumn });
        Grid.SetShowLines(true);
        // 
        // Tree Node Column
        // 
        TreeNodeGridColumn.SetImage(null);
        TreeNodeGridColumn.HeaderText = ResourceStore.ResolveString(-415590118);
        TreeNodeGridColumn.Name = ResourceStore.ResolveString(-415590095);
        TreeNodeGridColumn.ReadOnly = true;
        TreeNodeGridColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        TreeNodeGridColumn.Width = TreeNodeGridColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(592, 366);
        this.Name = ResourceStore.ResolveString(-415590191);
        this.Text = ResourceStore.ResolveString(-415590145);
        ((ISupportInitialize)Grid).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Adds two images to IconList and hides the listed insert, open, properties, delete and edit
    /// buttons and menu items, leaving the grid for browsing and choosing.
    /// </summary>
    private void OtherInitializations()
    {
        IconList.Images.Add(ImageResources.GetNodeImage());
        IconList.Images.Add(ImageResources.GetItemImage());
        InsertButton.Visible = false;
        InsertSiblingButton.Visible = false;
        OpenButton.Visible = false;
        PropertiesButton.Visible = false;
        DeleteButton.Visible = false;
        InsertMenuItem.Visible = false;
        InsertChildMenuItem.Visible = false;
        InsertAfterMenuItem.Visible = false;
        InsertSiblingMenuItem.Visible = false;
        DeleteMenuItem.Visible = false;
        EditMenuItem.Visible = false;
        PropertiesMenuItem.Visible = false;
    }

    protected override bool AllowsClose()
    {
        return false;
    }
}
