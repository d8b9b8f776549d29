using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A catalog that the entry screens open only as a modal picker: its groups with their items
/// under them and the items outside any group below. Subclasses load the catalog and name the
/// rows.
/// </summary>
internal abstract class LookupPickerForm : CatalogPickerForm
{
    private NameColumn nameColumn;

    /// <summary>
    /// The group left out of the tree together with its subtree, or null.
    /// </summary>
    protected int? ExcludedId;

    protected LookupPickerForm(string title) : base(FormMode.TaskPicker)
    {
        nameColumn = new NameColumn();
        ((ISupportInitialize)Grid).BeginInit();
        SuspendLayout();
        Grid.Columns.Add(nameColumn);
        Grid.SetShowLines(true);
        nameColumn.SetImage(null);
        nameColumn.HeaderText = title;
        nameColumn.ReadOnly = true;
        nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        nameColumn.Width = 300;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(500, 300);
        Text = title;
        ((ISupportInitialize)Grid).EndInit();
        ResumeLayout(false);
        // The base form holds the two group icons; items take the third.
        IconList.Images.Add(ImageResources.GetItemImage());
    }

    /// <summary>
    /// Returns the text a group or item row shows.
    /// </summary>
    protected abstract string GetRowText(NodeBase node);

    /// <summary>
    /// Fills the grid with the groups and, below them, the items outside any group.
    /// </summary>
    protected void ShowRows(TreeItem[] groups, StatefulRecordBase[] items)
    {
        Grid.GetRootRows().Clear();
        AddRows(Grid.GetRootRows(), groups, items);
    }

    private void AddRows(DataRowCollection rows, TreeItem[] groups, StatefulRecordBase[] items)
    {
        if (groups != null)
        {
            foreach (TreeItem item in groups)
            {
                ColumnSetBase group = (ColumnSetBase)item;
                if (ExcludedId.HasValue && ExcludedId.Value == group.GetIdentifier())
                {
                    continue;
                }
                TreeGridRow row = rows.AddTextRow(GetRowText(group));
                row.Tag = group;
                row.SetImageIndex(0);
                row.SetMarked(true);
                AddRows(row.GetChildRows(), group.GetChildren(), group.GetColumns());
            }
        }
        if (items != null)
        {
            foreach (StatefulRecordBase item in items)
            {
                if (PassesItemFilter(item))
                {
                    TreeGridRow row = rows.AddTextRow(GetRowText(item));
                    row.Tag = item;
                    row.SetImageIndex(2);
                }
            }
        }
    }

    /// <summary>
    /// Shows the picker; the chosen row's Tag, or null with picked true for Ignore. Picked is
    /// false when the load fails or the dialog is closed without a row.
    /// </summary>
    protected static object Pick(LookupPickerForm form, int? selectedId, ItemPredicate filter, out bool picked)
    {
        picked = true;
        using (form)
        {
            form.ItemFilter = filter;
            if (!form.LoadCatalog(false))
            {
                picked = false;
                return null;
            }
            form.SelectRowById(selectedId, false);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK && form.Grid.GetCurrentRow() != null)
            {
                return form.Grid.GetCurrentRow().Tag;
            }
            if (result == DialogResult.Ignore)
            {
                return null;
            }
        }
        picked = false;
        return null;
    }
}
