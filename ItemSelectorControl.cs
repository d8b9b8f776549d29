/*
 * Shows folders and items as a checkable tree grid, lets the user tick rows and reports which
 * folder and item ids are ticked. LoadOptions must run first. It stores the options, builds rows
 * from the folder hierarchy and the top-level items, records each row by id, sets each check cell
 * from the initially checked ids and attaches the expand and collapse handlers. Clicking the check
 * column flips a row and reshades it and its descendants; rows that are ticked or sit under a
 * ticked row are painted light gray. GetSelection and ClearSelection later work from the id-to-row
 * maps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

sealed partial class ItemSelectorControl : UserControl
{
    #region Структуры
    /// <summary>
    /// Built by GetSelection. Each array lists the ids whose rows have their own check cell set, so
    /// a folder's tick does not add its descendants.
    /// </summary>
    internal sealed class SelectionResult
    {
        public int[] SelectedFolderIds;
        public int[] SelectedItemIds;
    }

    /// <summary>
    /// Input for LoadOptions. The two id arrays are enumerated without a null check, and the text
    /// delegates are called for each row added. The image list must hold indexes 0, 1 and 2, which
    /// this control uses for collapsed folders, expanded folders and items.
    /// </summary>
    internal sealed class SelectorOptions
    {
        public delegate string FolderTextGetter(ColumnSetBase p0);
        public delegate void SelectionChangedHandler();
        public delegate string ItemTextGetter(StatefulRecordBase p0);

        public string Title;
        public string Subtitle;
        public ColumnSetBase[] Folders;
        public StatefulRecordBase[] Items;
        public FolderTextGetter FolderTextSelector;
        public ItemTextGetter ItemTextSelector;
        public SelectionChangedHandler SelectionChanged;
        public int[] CheckedFolderIds;
        public int[] CheckedItemIds;
        public ImageList Images;
        public string ReportTitle;
    }
    #endregion

    #region Члены
    SelectorOptions m_Options;
    /// <summary>
    /// Row for each registered folder id, nested ones included; a repeated id keeps the last row
    /// added.
    /// </summary>
    Dictionary<int, TreeGridRow> m_FolderRows = new Dictionary<int, TreeGridRow>();
    Dictionary<int, TreeGridRow> m_ItemRows = new Dictionary<int, TreeGridRow>();
    /// <summary>
    /// Used as sets of initially checked ids: only the keys are read, and the values are always
    /// null.
    /// </summary>
    Dictionary<int, string> m_CheckedFolderIds = new Dictionary<int, string>();
    Dictionary<int, string> m_CheckedItemIds = new Dictionary<int, string>();
    /// <summary>
    /// Cleared during toolbar expand-all and collapse-all so the per-row handlers skip their work,
    /// letting a single column resize run afterwards.
    /// </summary>
    bool m_ResizeOnToggle = true;
    #endregion

    public ItemSelectorControl()
    {
        InitializeComponent();
    }

    #region Код доступа
    #region Основные
    public void LoadOptions(SelectorOptions p0)
    {
        m_Options = p0;
        dgvItems.SetImageList(m_Options.Images);

        foreach (int a_Id in m_Options.CheckedFolderIds)
        {
            m_CheckedFolderIds[a_Id] = null;
        }
        foreach (int a_Id in m_Options.CheckedItemIds)
        {
            m_CheckedItemIds[a_Id] = null;
        }

        dgvItems.GetRootRows().Clear();

        foreach (ColumnSetBase a_Folder in m_Options.Folders)
        {
            // Objects for which Utilities.IsTreeRow returns true get no row; for folders, their
            // descendants get none either.
            if (!Utilities.IsTreeRow(a_Folder))
            {
                TreeGridRow a_Row = dgvItems.GetRootRows().AddTextRow(m_Options.FolderTextSelector(a_Folder));
                a_Row.SetImageIndex(0);
                a_Row.Tag = a_Folder;
                a_Row.SetMarked(false);
                AddChildRows(a_Row, a_Folder);
                m_FolderRows[a_Folder.GetIdentifier()] = a_Row;
                // The check cell holds a bool from the start, which the unboxing casts in
                // GetSelection rely on.
                a_Row.GetCells()[dgvcChecked.Index].Value = m_CheckedFolderIds.ContainsKey(a_Folder.GetIdentifier());
            }
        }

        foreach (StatefulRecordBase a_Item in m_Options.Items)
        {
            if (!Utilities.IsTreeRow(a_Item))
            {
                TreeGridRow a_Row = dgvItems.GetRootRows().AddTextRow(m_Options.ItemTextSelector(a_Item));
                a_Row.Tag = a_Item;
                a_Row.SetImageIndex(2);
                m_ItemRows[a_Item.GetIdentifier()] = a_Row;
                a_Row.GetCells()[dgvcChecked.Index].Value = m_CheckedItemIds.ContainsKey(a_Item.GetIdentifier());
            }
        }

        // The expand and collapse handlers are attached only after this, so this initial ExpandAll
        // runs without them.
        dgvItems.ExpandAll();
        dgvItems.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        // Adds 5 pixels of padding to the name column's preferred width (for example, 120 becomes
        // 125) and to the check column's current width.
        dgvItems.Columns[0].Width = dgvItems.Columns[0].GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        dgvItems.Columns[1].Width = dgvItems.Columns[1].Width + 5;

        dgvItems.AddCollapsedHandler(new ChangeHandler(dgvItems_RowCollapsed));
        dgvItems.AddExpandedHandler(new ValueChangedHandler(dgvItems_RowExpanded));

        // Shading starts at each root with no inherited tick and recurses down from there.
        foreach (TreeGridRow a_Row in dgvItems.GetRootRows())
        {
            dgvItems_CellFormattingChecked(false, a_Row);
        }
    }

    public SelectorOptions GetOptions()
    {
        return m_Options;
    }

    /// <summary>
    /// Reads the live check cells rather than the initial id sets, so it reflects every click since
    /// loading; ids come out in the maps' enumeration order.
    /// </summary>
    public SelectionResult GetSelection()
    {
        List<int> a_FolderIds = new List<int>();
        List<int> a_ItemIds = new List<int>();

        foreach (TreeGridRow a_Row in m_FolderRows.Values)
        {
            if ((bool)a_Row.GetCells()[dgvcChecked.Index].Value)
            {
                ColumnSetBase a_Folder = a_Row.Tag as ColumnSetBase;
                if (a_Folder != null)
                {
                    a_FolderIds.Add(a_Folder.GetIdentifier());
                }
            }
        }

        foreach (TreeGridRow a_Row in m_ItemRows.Values)
        {
            if ((bool)a_Row.GetCells()[dgvcChecked.Index].Value)
            {
                StatefulRecordBase a_Item = a_Row.Tag as StatefulRecordBase;
                if (a_Item != null)
                {
                    a_ItemIds.Add(a_Item.GetIdentifier());
                }
            }
        }

        SelectionResult a_Result = new SelectionResult();
        a_Result.SelectedFolderIds = a_FolderIds.ToArray();
        a_Result.SelectedItemIds = a_ItemIds.ToArray();
        return a_Result;
    }

    /// <summary>
    /// Unticks every registered row and repaints all rows white; the initial id sets are left as
    /// they are.
    /// </summary>
    public void ClearSelection()
    {
        foreach (TreeGridRow a_Row in m_FolderRows.Values)
        {
            a_Row.GetCells()[dgvcChecked.Index].Value = false;
        }
        foreach (TreeGridRow a_Row in m_ItemRows.Values)
        {
            a_Row.GetCells()[dgvcChecked.Index].Value = false;
        }
        foreach (TreeGridRow a_Row in dgvItems.GetRootRows())
        {
            dgvItems_CellFormattingChecked(false, a_Row);
        }
    }
    #endregion
    #endregion

    #region Обработчики событий
    #region ts
    /// <summary>
    /// Per-row handlers return early while the flag is off, so one resize runs after all rows
    /// expand, without the 5-pixel padding those handlers add.
    /// </summary>
    void tsbExpandAll_Click(object sender, EventArgs e)
    {
        m_ResizeOnToggle = false;
        dgvItems.ExpandAll();
        m_ResizeOnToggle = true;
        dgvItems.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    void tsbCollapseAll_Click(object sender, EventArgs e)
    {
        m_ResizeOnToggle = false;
        dgvItems.CollapseAll();
        m_ResizeOnToggle = true;
        dgvItems.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    void tsbFind_Click(object sender, EventArgs e)
    {
        GridFinder.Show(dgvItems);
    }

    void tsbCopy_Click(object sender, EventArgs e)
    {
        ClipboardHelper.CopyGrid(dgvItems, m_Options.ReportTitle);
    }

    void tssbPrint_ButtonClick(object sender, EventArgs e)
    {
        AppContext.PrintGrid(dgvItems, m_Options.ReportTitle);
    }

    void tsmiPrintPreview_Click(object sender, EventArgs e)
    {
        AppContext.PrintGridPreview(dgvItems, m_Options.ReportTitle);
    }
    #endregion

    #region dgv
    /// <summary>
    /// Folder rows get image 0 on collapse, and item rows keep theirs. While the flag is set, both
    /// columns are resized and padded by 5 pixels.
    /// </summary>
    void dgvItems_RowCollapsed(object sender, GridEventArgs e)
    {
        if (!m_ResizeOnToggle)
        {
            return;
        }

        if (IsFolderRow(e.GetItem()))
        {
            e.GetItem().SetImageIndex(0);
        }
        dgvItems.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        dgvItems.Columns[0].Width = dgvItems.Columns[0].Width + 5;
        dgvItems.Columns[1].Width = dgvItems.Columns[1].Width + 5;
    }

    /// <summary>
    /// Expanded folders switch to image 1, the counterpart of the image 0 set on collapse.
    /// </summary>
    void dgvItems_RowExpanded(object sender, ForwardingWrapper e)
    {
        if (!m_ResizeOnToggle)
        {
            return;
        }

        if (IsFolderRow(e.GetItem()))
        {
            e.GetItem().SetImageIndex(1);
        }
        dgvItems.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        dgvItems.Columns[0].Width = dgvItems.Columns[0].Width + 5;
        dgvItems.Columns[1].Width = dgvItems.Columns[1].Width + 5;
    }

    /// <summary>
    /// The grid edits only programmatically, so this handler flips the check cell itself, treating
    /// a null value as false.
    /// </summary>
    void dgvItems_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0 /*Заголовок*/)
        {
            return;
        }

        if (e.ColumnIndex != dgvcChecked.Index)
        {
            return;
        }

        bool a_Value = false;
        if (dgvItems.GetRows()[e.RowIndex].Cells[dgvcChecked.Index].Value != null)
        {
            a_Value = (bool)dgvItems.GetRows()[e.RowIndex].Cells[dgvcChecked.Index].Value;
        }
        a_Value = !a_Value;
        dgvItems.GetRows()[e.RowIndex].Cells[dgvcChecked.Index].Value = a_Value;

        TreeGridRow a_Row = dgvItems.GetRows()[e.RowIndex] as TreeGridRow;
        // Shades from the clicked row down, inheriting gray when the row or any ancestor is
        // ticked. For example, unticking a child of a ticked folder leaves the child gray, because
        // the walk finds the folder's tick.
        dgvItems_CellFormattingChecked(dgvItems_IsCheckedFather(a_Row), a_Row);
    }

    /// <summary>
    /// Forwards every check change to the caller; SelectionChanged is invoked without a null check
    /// once options exist.
    /// </summary>
    void dgvItems_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        if (m_Options != null)
        {
            m_Options.SelectionChanged();
        }
    }

    /// <summary>
    /// Ctrl+F finds, Ctrl+P prints, Ctrl+X copies, and Ctrl with plus or minus expands or collapses
    /// everything. Unlike the toolbar buttons, the keyboard expand and collapse leave the resize
    /// flag set, so the per-row handlers run for each row.
    /// </summary>
    void dgvItems_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Control && e.KeyCode == Keys.F)
        {
            GridFinder.Show(dgvItems);
        }
        if (e.Control && e.KeyCode == Keys.P)
        {
            AppContext.PrintGrid(dgvItems, m_Options.ReportTitle);
        }
        if (e.Control && e.KeyCode == Keys.X)
        {
            ClipboardHelper.CopyGrid(dgvItems, m_Options.ReportTitle);
        }
        if (e.Control && e.KeyCode == Keys.Oemplus)
        {
            dgvItems.ExpandAll();
        }
        if (e.Control && e.KeyCode == Keys.OemMinus)
        {
            dgvItems.CollapseAll();
        }
    }

    /// <summary>
    /// Starts at the row itself, then climbs through GetParentRow. It returns true as soon as any
    /// tick is found, and false once it passes the root and gets null.
    /// </summary>
    bool dgvItems_IsCheckedFather(TreeGridRow p0)
    {
        if (p0 == null)
        {
            return false;
        }

        bool a_Value = false;
        object a_Value2 = p0.GetCells()[dgvcChecked.Index].Value;
        if (a_Value2 != null)
        {
            a_Value = (bool)a_Value2;
        }
        if (a_Value)
        {
            return true;
        }

        return dgvItems_IsCheckedFather(p0.GetParentRow());
    }
    #endregion
    #endregion

    #region Вспомогательные методы
    /// <summary>
    /// Builds depth first: each child folder's subtree is built before the next child, and a
    /// folder's items, taken from GetColumns, follow all of its subfolders.
    /// </summary>
    void AddChildRows(TreeGridRow p0, ColumnSetBase p1)
    {
        if (p1.GetChildren() == null)
        {
            return;
        }

        foreach (ColumnSetBase a_Folder in p1.GetChildren())
        {
            if (!Utilities.IsTreeRow(a_Folder))
            {
                TreeGridRow a_Row = p0.GetChildRows().AddTextRow(m_Options.FolderTextSelector(a_Folder));
                a_Row.SetImageIndex(0);
                a_Row.Tag = a_Folder;
                a_Row.SetMarked(false);
                AddChildRows(a_Row, a_Folder);
                m_FolderRows[a_Folder.GetIdentifier()] = a_Row;
                a_Row.GetCells()[dgvcChecked.Index].Value = m_CheckedFolderIds.ContainsKey(a_Folder.GetIdentifier());
            }
        }

        foreach (StatefulRecordBase a_Item in p1.GetColumns())
        {
            if (!Utilities.IsTreeRow(a_Item))
            {
                TreeGridRow a_Row = p0.GetChildRows().AddTextRow(m_Options.ItemTextSelector(a_Item));
                a_Row.Tag = a_Item;
                a_Row.SetImageIndex(2);
                m_ItemRows[a_Item.GetIdentifier()] = a_Row;
                a_Row.GetCells()[dgvcChecked.Index].Value = m_CheckedItemIds.ContainsKey(a_Item.GetIdentifier());
            }
        }
    }

    /// <summary>
    /// Folder rows carry a ColumnSetBase in Tag and item rows a StatefulRecordBase, so the tag type
    /// decides the kind.
    /// </summary>
    bool IsFolderRow(TreeGridRow p0)
    {
        object a_Tag = p0.Tag;
        if (a_Tag == null)
        {
            return false;
        }
        if (a_Tag is ColumnSetBase)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// p0 says whether an ancestor is ticked. A row is gray if it is ticked itself or p0 is true,
    /// and that result is passed on to its children. With a ticked root, the whole subtree turns
    /// gray; with an unticked root and a ticked child, the root stays white and the child's subtree
    /// turns gray.
    /// </summary>
    void dgvItems_CellFormattingChecked(bool p0, TreeGridRow p1)
    {
        bool a_Value = false;
        object a_CellValue = p1.GetCells()[dgvcChecked.Index].Value;
        if (a_CellValue != null)
        {
            a_Value = (bool)a_CellValue;
        }
        bool a_Checked = a_Value ? true : p0;

        if (a_Checked)
        {
            p1.DefaultCellStyle.BackColor = Color.LightGray;
        }
        else
        {
            p1.DefaultCellStyle.BackColor = Color.White;
        }

        foreach (TreeGridRow a_ChildRow in p1.GetChildRows())
        {
            dgvItems_CellFormattingChecked(a_Checked, a_ChildRow);
        }
    }
    #endregion
}
