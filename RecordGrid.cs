using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Tree grid: a DataGridView whose rows are TreeGridRow nodes under one hidden root row. Only the
/// rows of expanded parents are in the grid's own row list; the tree is held by the rows' child
/// collections (DataRowCollection) and the first column's TreeIndentCell draws the indent, the
/// lines and the expand glyph.
/// </summary>
internal class RecordGrid : DataGridView
{
    /// <summary>
    /// Set while the mouse is pressed on an expand glyph, so mouse moves do not extend the
    /// selection while rows are added or removed.
    /// </summary>
    internal bool isMouseDown;

    private TreeGridRow root;
    private ImageList imageList;
    private bool showLines = true;
    private bool showParents;
    private bool inExpandCollapse;
    private int updateCount;

    private ValueChangedHandler expanded;
    private ChangeHandler collapsed;

    /// <summary>
    /// Editing starts only programmatically, so a click on the expand glyph does not open an editor.
    /// </summary>
    public RecordGrid()
    {
        this.EditMode = DataGridViewEditMode.EditProgrammatically;
        this.RowTemplate = new TreeGridRow();
        this.AllowUserToAddRows = false;
        this.AllowUserToDeleteRows = false;
        this.root = new TreeGridRow(this);
        this.root.IsBuffered = true;
    }

    /// <summary>
    /// The hidden root row; its child rows are the top level of the tree.
    /// </summary>
    public TreeGridRow GetRootRow()
    {
        return root;
    }

    /// <summary>
    /// The top-level rows of the tree.
    /// </summary>
    public DataRowCollection GetRootRows()
    {
        return root.GetChildRows();
    }

    /// <summary>
    /// The rows now shown in the grid, indexed as RowIndex.
    /// </summary>
    public DataGridViewRowCollection GetRows()
    {
        return base.Rows;
    }

    public TreeGridRow GetCurrentRow()
    {
        return base.CurrentRow as TreeGridRow;
    }

    public DataGridViewCell GetCurrentCell()
    {
        return base.CurrentCell;
    }

    public void SetCurrentCell(DataGridViewCell cell)
    {
        base.CurrentCell = cell;
    }

    public ImageList GetImageList()
    {
        return imageList;
    }

    public void SetImageList(ImageList value)
    {
        imageList = value;
    }

    public bool GetShowLines()
    {
        return showLines;
    }

    public void SetShowLines(bool value)
    {
        if (value != showLines)
        {
            showLines = value;
            this.Invalidate();
        }
    }

    /// <summary>
    /// When true every row shows the expand glyph, even without child rows.
    /// </summary>
    public bool GetShowParents()
    {
        return showParents;
    }

    public void AddExpandedHandler(ValueChangedHandler value)
    {
        expanded += value;
    }

    public void RemoveExpandedHandler(ValueChangedHandler value)
    {
        expanded -= value;
    }

    public void AddCollapsedHandler(ChangeHandler value)
    {
        collapsed += value;
    }

    public void RemoveCollapsedHandler(ChangeHandler value)
    {
        collapsed -= value;
    }

    /// <summary>
    /// Suspends layout until SetFocusRow ends it, so that many rows can be expanded at once.
    /// </summary>
    public void BeginUpdate()
    {
        if (updateCount++ == 0)
        {
            this.SuspendLayout();
        }
    }

    /// <summary>
    /// Ends an update begun by BeginUpdate and, when a row is given, makes its first cell current.
    /// </summary>
    public void SetFocusRow(TreeGridRow row)
    {
        if (updateCount > 0 && --updateCount == 0)
        {
            this.ResumeLayout(true);
        }
        if (row != null && row.DataGridView == this)
        {
            base.CurrentCell = row.Cells[0];
        }
    }

    /// <summary>
    /// Expands a row so that its child rows are shown. Returns false if it was expanded already.
    /// </summary>
    public bool ExpandRow(TreeGridRow row)
    {
        if (row.IsBound && !showParents)
        {
            return false;
        }
        this.SuspendLayout();
        inExpandCollapse = true;
        row.IsBound = true;
        foreach (TreeGridRow child in row.GetChildRows())
        {
            if (child.DataGridView == null)
            {
                ShowRow(child);
            }
        }
        inExpandCollapse = false;
        this.ResumeLayout(true);
        if (row.DataGridView == this)
        {
            this.InvalidateRow(row.Index);
        }
        if (expanded != null)
        {
            expanded(this, new ForwardingWrapper(row));
        }
        return true;
    }

    /// <summary>
    /// Collapses a row, taking its descendants out of the grid. Returns false if it was not expanded.
    /// </summary>
    public bool CollapseRow(TreeGridRow row)
    {
        if (!row.IsBound)
        {
            return false;
        }
        this.SuspendLayout();
        inExpandCollapse = true;
        row.IsBound = false;
        foreach (TreeGridRow child in row.GetChildRows())
        {
            HideRow(child);
        }
        inExpandCollapse = false;
        this.ResumeLayout(true);
        if (row.DataGridView == this)
        {
            this.InvalidateRow(row.Index);
        }
        if (collapsed != null)
        {
            collapsed(this, new GridEventArgs(row));
        }
        return true;
    }

    /// <summary>
    /// Expands every ancestor of a row so that the row is shown.
    /// </summary>
    public void ExpandToRow(TreeGridRow row)
    {
        TreeGridRow parent = row.GetParentRow();
        if (parent == null || parent == root)
        {
            return;
        }
        ExpandToRow(parent);
        ExpandRow(parent);
    }

    public void ExpandAll()
    {
        BeginUpdate();
        ExpandRows(root.GetChildRows());
        SetFocusRow(null);
    }

    public void CollapseAll()
    {
        BeginUpdate();
        foreach (TreeGridRow row in root.GetChildRows())
        {
            CollapseRows(row);
        }
        SetFocusRow(null);
    }

    private void ExpandRows(DataRowCollection rows)
    {
        foreach (TreeGridRow row in rows)
        {
            if (row.HasChildRows())
            {
                ExpandRow(row);
                ExpandRows(row.GetChildRows());
            }
        }
    }

    private void CollapseRows(TreeGridRow row)
    {
        if (row.HasChildRows())
        {
            foreach (TreeGridRow child in row.GetChildRows())
            {
                CollapseRows(child);
            }
        }
        CollapseRow(row);
    }

    /// <summary>
    /// Makes the font of the cells one point larger.
    /// </summary>
    public void ZoomIn()
    {
        Font font = this.DefaultCellStyle.Font ?? this.Font;
        this.DefaultCellStyle.Font = new Font(font.FontFamily, font.Size + 1, font.Style);
        this.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Makes the font of the cells one point smaller, down to 6 points.
    /// </summary>
    public void ZoomOut()
    {
        Font font = this.DefaultCellStyle.Font ?? this.Font;
        if (font.Size - 1 < 6)
        {
            return;
        }
        this.DefaultCellStyle.Font = new Font(font.FontFamily, font.Size - 1, font.Style);
        this.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Puts a row into the grid below its previous sibling's shown rows (or below its parent), then
    /// its child rows if it is expanded.
    /// </summary>
    internal void ShowRow(TreeGridRow row)
    {
        TreeGridRow parent = row.GetParentRow();
        DataRowCollection siblings = parent.GetChildRows();
        int position = siblings.IndexOf(row);
        int index;
        if (position > 0)
        {
            TreeGridRow previous = siblings[position - 1];
            index = previous.DataGridView == this ? LastShownIndex(previous) + 1 : base.Rows.Count;
        }
        else if (parent != root && parent.DataGridView == this)
        {
            index = parent.Index + 1;
        }
        else
        {
            index = 0;
        }
        if (index < base.Rows.Count)
        {
            base.Rows.Insert(index, row);
        }
        else
        {
            base.Rows.Add(row);
        }
        if (row.IsBound)
        {
            foreach (TreeGridRow child in row.GetChildRows())
            {
                ShowRow(child);
            }
        }
    }

    private int LastShownIndex(TreeGridRow row)
    {
        int index = row.Index;
        if (row.IsBound && row.HasChildRows())
        {
            foreach (TreeGridRow child in row.GetChildRows())
            {
                if (child.DataGridView == this)
                {
                    index = Math.Max(index, LastShownIndex(child));
                }
            }
        }
        return index;
    }

    /// <summary>
    /// Takes a row and its shown descendants out of the grid.
    /// </summary>
    internal void HideRow(TreeGridRow row)
    {
        if (row.HasChildRows())
        {
            foreach (TreeGridRow child in row.GetChildRows())
            {
                HideRow(child);
            }
        }
        if (row.DataGridView == this)
        {
            base.Rows.Remove(row);
            row.Collapse();
        }
    }

    /// <summary>
    /// Rows entering the grid get their indent set up.
    /// </summary>
    protected override void OnRowsAdded(DataGridViewRowsAddedEventArgs e)
    {
        base.OnRowsAdded(e);
        for (int i = e.RowCount - 1; i >= 0; i--)
        {
            TreeGridRow row = base.Rows[e.RowIndex + i] as TreeGridRow;
            if (row != null)
            {
                row.Expand();
            }
        }
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
        base.OnMouseUp(e);
        isMouseDown = false;
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        if (!isMouseDown)
        {
            base.OnMouseMove(e);
        }
    }

    /// <summary>
    /// The grid never sorts by itself, since that would mix the levels: an added column sorts only
    /// programmatically, through CatalogPickerForm.SortGridByColumn, which sets its glyph.
    /// </summary>
    protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
    {
        e.Column.SortMode = DataGridViewColumnSortMode.Programmatic;
        base.OnColumnAdded(e);
    }
}
