/*
 * A DataGridView row that also acts as a node in a tree. Each row knows its ParentRow, lazily owns
 * a DataRowCollection of children, and shares the RecordGrid held in Table with all its
 * descendants. Adding or removing a child updates the child's parent link and Table. The grid is
 * asked to show or hide the child only while this row is expanded or buffered and bound. Expand
 * and Collapse switch the indent state of the row's TreeIndentCell, which OnCellsChanged locates
 * once as cells are added. The cached list index changes only through FindIndex and
 * SetCachedIndex.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using System.Text;

[DesignTimeVisible(false), ToolboxItem(false)]
internal sealed class TreeGridRow : System.Windows.Forms.DataGridViewRow
{
    internal RecordGrid Table;
    internal TreeGridRow ParentRow;

    internal DataRowCollection Rows;
    /// <summary>
    /// Only when this is true do child changes call ShowRow or HideRow on Table.
    /// </summary>
    internal bool IsBound;

    internal bool IsBuffered;
    internal bool Expanded;

    internal bool Selected;
    internal bool Frozen;

    internal Image Icon;
    internal int IconIndex;

    /// <summary>
    /// Found by OnCellsChanged; once it is set, later cell changes are ignored.
    /// </summary>
    private TreeIndentCell indentCell;
    private DataRowCollection childRows;

    /// <summary>
    /// -1 means not yet computed: FindIndex fills it, and SetCachedIndex overwrites it.
    /// </summary>
    private int cachedIndex;
    /// <summary>
    /// -1 until GetDepth counts the ancestors.
    /// </summary>
    private int depth;

    private bool cellsCreated;

    private ISite site;
    private EventHandler stateChanged;

    private bool marked;

    /// <summary>
    /// Runs the parameterless constructor first and then binds the row to the grid, so IsBound ends
    /// up true.
    /// </summary>
    internal TreeGridRow(RecordGrid table) : this()
    {
        this.Table = table;
        this.IsBound = true;
    }

    /// <summary>
    /// Field initializers run before the constructor body, so this generator exists when Key is
    /// drawn from it; each row has its own generator.
    /// </summary>
    private Random keyGenerator = new Random();
    public int Key = -1;

    public TreeGridRow()
    {
        cachedIndex = -1;
        depth = -1;
        IsBound = false;
        Key = keyGenerator.Next();
        Expanded = false;
        Selected = false;
        Frozen = false;
        IconIndex = -1;
    }


    #region Property

    public bool IsMarked()
    {
        return marked;
    }
   
    public void SetMarked(bool value)
    {
        marked = value;
    }
    #endregion

    #region Public override
    /// <summary>
    /// Copies the tree data that the base clone does not handle. The copy gets Key -1 and the same
    /// depth, Table, parent and IsBound values. It also gets either the same IconIndex or, when
    /// there is none, the resolved image through SetImage. Children, Rows, the cached index,
    /// Expanded and the mark are not copied here.
    /// </summary>
    public override object Clone()
    {
        TreeGridRow c = (TreeGridRow)base.Clone();
        c.Key = -1;

        c.depth = depth;

        c.Table = Table;
        c.ParentRow = GetParentRow();

        c.IconIndex = IconIndex;
        if (c.IconIndex == -1)
        {
            c.SetImage(GetImage());
        }
        c.IsBound = IsBound;

        return c;
    }
    #endregion

    #region Internal Property
    /// <summary>
    /// Restores the padding of every indent cell before clearing Expanded.
    /// </summary>
    protected internal void Collapse()
    {
        foreach (System.Windows.Forms.DataGridViewCell i in GetCells())
        {
            TreeIndentCell cancelEdit = i as TreeIndentCell;
            if (cancelEdit != null)
            {
                cancelEdit.RestorePadding();
            }
        }
        Expanded = false;
    }
    /// <summary>
    /// cellsCreated is set before GetCells runs, so GetCells returns the existing Cells without
    /// calling CreateCells. Each indent cell then gets its indent enabled.
    /// </summary>
    protected internal void Expand()
    {
        Expanded = true;
        cellsCreated = true;

        foreach (System.Windows.Forms.DataGridViewCell cell in GetCells())
        {
            TreeIndentCell myDataGridViewCell = cell as TreeIndentCell;
            if (myDataGridViewCell != null)
            {
                myDataGridViewCell.EnableIndent();
            }
        }
    }

    public int GetRowIndex()
    {
        return this.Index;
    }
    /// <summary>
    /// Looks up the position in Rows once and caches it. The cache is not refreshed when rows move,
    /// so callers reset it through SetCachedIndex; a value of -1 forces a new IndexOf.
    /// </summary>
    public int FindIndex()
    {
        if (cachedIndex == -1)
        {
            cachedIndex = Rows.IndexOf(this);
        }
        return cachedIndex;
    }
    internal void SetCachedIndex(int value)
    {
        this.cachedIndex = value;
    }

    public System.Windows.Forms.ImageList GetImageList()
    {
        if (Table != null)
        {
            return Table.GetImageList();
        }
        return null;
    }

    private bool HasImageIndex()
    {
        return this.IconIndex != -1 && this.Icon == null;
    }
    public int GetImageIndex()
    {
        return this.IconIndex;
    }
    /// <summary>
    /// A real index clears Icon, so the index wins in GetImage. When the row is expanded, the
    /// indent cell updates its indent, and a displayed row is repainted.
    /// </summary>
    public void SetImageIndex(int value)
    {
        this.IconIndex = value;
        if (this.IconIndex != -1)
        {
            this.Icon = null;
        }
        if (Expanded)
        {
            this.indentCell.UpdateIndent();
            if (this.Displayed)
            {
                this.Table.InvalidateRow(this.GetRowIndex());
            }
        }
    }
    private bool HasImage()
    {
        return this.IconIndex == -1 && this.Icon != null;
    }
    /// <summary>
    /// An explicit Icon wins; otherwise a set index is resolved through the image list of Table.
    /// Example: IconIndex 3 with a two-image list gives null, and so does having no list.
    /// </summary>
    public Image GetImage()
    {
        if (this.Icon == null && this.IconIndex != -1)
        {
            if (this.GetImageList() != null && this.IconIndex < this.GetImageList().Images.Count)
            {
                return this.GetImageList().Images[this.IconIndex];
            }

            return null;
        }
        return this.Icon;
    }
    /// <summary>
    /// A non-null image clears IconIndex; setting null leaves the index as it was.
    /// </summary>
    public void SetImage(Image value)
    {
        this.Icon = value;
        if (this.Icon != null)
        {
            this.IconIndex = -1;
        }
        if (Expanded)
        {
            this.indentCell.UpdateIndent();
            if (this.Displayed)
            {
                this.Table.InvalidateRow(this.GetRowIndex());
            }
        }
    }

    /// <summary>
    /// Hooks CollectionChanged on the new cell collection so that OnCellsChanged can locate the
    /// indent cell as cells arrive.
    /// </summary>
    protected override System.Windows.Forms.DataGridViewCellCollection CreateCellsInstance()
    {
        System.Windows.Forms.DataGridViewCellCollection cells = base.CreateCellsInstance();
        cells.CollectionChanged += new CollectionChangeEventHandler(OnCellsChanged);
        return cells;
    }

    /// <summary>
    /// Runs only until an indent cell is found. On Add it checks the added element; on a Refresh,
    /// or an Add with no element, it scans Cells for the first cell that passes the type test.
    /// </summary>
    private void OnCellsChanged(object sender, CollectionChangeEventArgs e)
    {
        if (this.indentCell != null)
        {
            return;
        }
        if (e.Action == CollectionChangeAction.Add || e.Action == CollectionChangeAction.Refresh)
        {
            TreeIndentCell element = null;

            if (e.Element == null)
            {
                foreach (System.Windows.Forms.DataGridViewCell i in this.Cells)
                {
                    if (i.GetType().IsAssignableFrom(typeof(TreeIndentCell)))
                    {
                        element = (TreeIndentCell)i;
                        break;
                    }
                }
            }
            else
            {
                element = e.Element as TreeIndentCell;
            }

            if (element != null)
            {
                this.indentCell = element;
            }
        }
    }

    /// <summary>
    /// Created on first request with this row as its owner; HasChildRows checks the field first, so
    /// it does not trigger this allocation.
    /// </summary>
    public DataRowCollection GetChildRows()
    {
        if (childRows == null)
            childRows = new DataRowCollection(this);
        return childRows;
    }
    public void SetChildRows(DataRowCollection value)
    {
    }

    /// <summary>
    /// A row that is not yet in a grid builds its cells from Table once, and returns null if it has
    /// no Table. A row that is in a grid returns Cells directly.
    /// </summary>
    public System.Windows.Forms.DataGridViewCellCollection GetCells()
    {
        if (!this.cellsCreated && this.DataGridView == null)
        {
            if (Table == null)
            {
                return null;
            }
            CreateCells(Table);
            this.cellsCreated = true;
        }

        return this.Cells;
    }
    /// <summary>
    /// Counts ancestors up the ParentRow chain and caches the count: a root gives 0 and a
    /// grandchild gives 2.
    /// </summary>
    public int GetDepth()
    {
        if (depth == -1)
        {
            int iLevel = 0;
            TreeGridRow r = this.GetParentRow();
            while (r != null)
            {
                iLevel++;
                r = r.GetParentRow();
            }
            depth = iLevel;
        }

        return depth;
    }
    public TreeGridRow GetParentRow()
    {
        return ParentRow;
    }
    public bool HasChildRows()
    {
        return childRows != null && GetChildRows().Count != 0;
    }
    #endregion
    public bool IsExpanded()
    {
        return Expanded;
    }
    public bool IsFirstRow()
    {
        return this.FindIndex() == 0;
    }
    /// <summary>
    /// True for a row with no parent, for a parent without children, or for a position equal to the
    /// parent's last child index. Example: with three children, FindIndex 2 gives true.
    /// </summary>
    public bool IsLastRow()
    {
        TreeGridRow par = GetParentRow();
        return par == null || !par.HasChildRows() || (this.FindIndex() == ((int)((par.GetChildRows().Count - 1))));
    }
    /// <summary>
    /// The result is whatever Table.CollapseRow returns for this row.
    /// </summary>
    public bool IsRowDeletable()
    {
        return Table.CollapseRow(this);
    }
    /// <summary>
    /// With a Table, ExpandRow on the grid decides the result; without one, the row just marks
    /// itself bound and reports success.
    /// </summary>
    public bool AddToTable()
    {
        if (Table != null)
        {
            return Table.ExpandRow(this);
        }
        IsBound = true;
        return true;
    }
    /// <summary>
    /// Links the child to this row and to Table, and pushes Table down to the child's descendants.
    /// The child is shown only when this row is expanded or buffered and bound. Always returns
    /// true.
    /// </summary>
    protected internal bool InsertChild(int index, TreeGridRow child)
    {
        child.ParentRow = this;
        child.Table = Table;
        if (null != Table)
            PropagateTable(child);
        if (Expanded || IsBuffered)
        {
            if (IsBound)
                Table.ShowRow(child);
        }

        return true;
    }

    protected internal bool InsertChildren(int index, TreeGridRow[] children)
    {
        foreach (TreeGridRow r in children)
        {
            InsertChild(index, r);
        }

        return true;
    }

    /// <summary>
    /// Links the child the same way as InsertChild, but an already expanded child is not shown
    /// here.
    /// </summary>
    protected internal bool AppendChild(TreeGridRow child)
    {
        child.ParentRow = this;
        child.Table = Table;
        if (null != Table)
            PropagateTable(child);
        if (Expanded || IsBuffered)
        {
            if (IsBound && !child.Expanded)
                Table.ShowRow(child);
        }

        return true;
    }

    protected internal bool AppendChildren(TreeGridRow[] children)
    {
        foreach (TreeGridRow r in children)
        {
            AppendChild(r);
        }

        return true;
    }

    /// <summary>
    /// Hides the child while it may still be displayed, then detaches it from this row and from the
    /// grid.
    /// </summary>
    protected internal bool RemoveChild(TreeGridRow child)
    {
        if (IsBuffered || Expanded)
        {
            if (IsBound)
                Table.HideRow(child);
        }
        child.Table = null;
        child.ParentRow = null;

        return true;
    }

    /// <summary>
    /// Removes from the last index down, so each RemoveAt leaves the remaining indices valid.
    /// </summary>
    protected internal bool ClearChildren()
    {
        if (HasChildRows())
        {
            for (int i = GetChildRows().Count - 1; i >= 0; i--)
            {
                GetChildRows().RemoveAt(i);
            }
        }

        return true;
    }

    #region Member
    public void AddStateChanged(EventHandler value)
    {
        stateChanged += value;
    }

    public void RemoveStateChanged(EventHandler value)
    {
        stateChanged -= value;
    }

    public ISite GetSite()
    {
        return site;
    }

    public void SetSite(ISite value)
    {
        site = value;
    }

    /// <summary>
    /// Recursively gives every descendant the Table of its parent; callers set the child's Table
    /// first, so it flows down from there.
    /// </summary>
    private void PropagateTable(TreeGridRow row)
    {
        if (row.HasChildRows())
        {
            foreach (TreeGridRow r in row.GetChildRows())
            {
                r.Table = row.Table;
                PropagateTable(r);
            }
        }
    }
    #endregion

    #region Overriden method
    /// <summary>
    /// Wraps the grid row index between two resource strings and formats it with the current
    /// culture.
    /// </summary>
    public override string ToString()
    {
        StringBuilder ret = new StringBuilder(36);
        ret.Append(ResourceStore.ResolveString(-415603384));
        ret.Append(GetRowIndex().ToString(System.Globalization.CultureInfo.CurrentCulture));
        ret.Append(ResourceStore.ResolveString(-415603348));
        return ret.ToString();
    }
    #endregion
}
