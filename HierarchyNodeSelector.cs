using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The pay groups (HierarchyNode tree) as a modal picker: the owner of a record in its record card.
/// </summary>
internal sealed class HierarchyNodeSelector : CatalogPickerForm
{
    private NameColumn nameColumn;
    private int? excludedId;

    private HierarchyNodeSelector(CatalogPickerForm.FormMode mode) : base(mode)
    {
        InitializeComponent();
        Text = UiText.CatalogRecordTitle();
    }

    private void AddRows(DataRowCollection rows, HierarchyNode[] nodes)
    {
        if (nodes == null)
        {
            return;
        }
        foreach (HierarchyNode node in nodes)
        {
            if (this.excludedId.HasValue && this.excludedId.Value == node.GetId())
            {
                continue;
            }
            TreeGridRow row = rows.AddTextRow(node.GetCode());
            row.Tag = node;
            row.SetImageIndex(0);
            AddRows(row.GetChildRows(), node.GetChildren5());
        }
    }

    /// <summary>
    /// Reads the pay groups. On failure the error is shown and the grid is left empty.
    /// </summary>
    protected override bool LoadItems()
    {
        PageNode reply = DelegateBridge.ConvertValueBlobToPageNode(new ValueBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        Grid.GetRootRows().Clear();
        if (reply.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(reply.GetDescription());
            return false;
        }
        AddRows(Grid.GetRootRows(), reply.GetItems());
        return true;
    }

    /// <summary>
    /// Lets the user pick a pay group. selected is false on a cancel or a failed load; Ignore
    /// returns null with selected true.
    /// </summary>
    public static HierarchyNode Select(int? selectedId, int? excludedId, out bool selected)
    {
        return (HierarchyNode)CatalogPickerForm.PickRow(delegate(CatalogPickerForm.FormMode mode)
        {
            HierarchyNodeSelector form = new HierarchyNodeSelector(mode);
            form.excludedId = excludedId;
            return form;
        }, selectedId, out selected);
    }

    private void InitializeComponent()
    {
        nameColumn = new NameColumn();
        ((ISupportInitialize)Grid).BeginInit();
        SuspendLayout();
        Grid.Columns.AddRange(new DataGridViewColumn[] { nameColumn });
        Grid.SetShowLines(true);
        nameColumn.SetImage(null);
        nameColumn.HeaderText = UiText.NameHeader();
        nameColumn.ReadOnly = true;
        nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(500, 300);
        ((ISupportInitialize)Grid).EndInit();
        ResumeLayout(false);
    }
}
