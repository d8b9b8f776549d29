using System.Windows.Forms;

/// <summary>
/// Modal picker of the reports (profiles) the user may see, grouped under their folders.
/// </summary>
internal sealed class ReportPicker : CatalogPickerForm
{
    private System.ComponentModel.IContainer components = null;
    private CustomTextColumn nameColumn;

    private ReportPicker(FormMode mode)
        : base(mode)
    {
        this.InitializeComponent();
        IconList.Images.Add(ImageResources.GetFolderImage());
        IconList.Images.Add(ImageResources.GetOpenFolderImage());
        IconList.Images.Add(ImageResources.GetProfileImage());
    }

    /// <summary>
    /// Loads the folders and the visible profiles; folders go in as rows with their profiles
    /// below them, profiles outside any folder as root rows.
    /// </summary>
    protected override bool LoadItems()
    {
        TableDefinition profiles = DelegateBridge.ConvertFlaggedRecord2ToTableDefinitionAlt(new FlaggedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        Grid.GetRootRows().Clear();
        if (profiles.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(profiles.GetDescription());
            return false;
        }
        if (profiles.GetTables() != null)
        {
            foreach (FolderNode folder in profiles.GetTables())
            {
                if (folder.GetIsHidden()) continue;
                TreeGridRow folderRow = Grid.GetRootRows().AddTextRow(folder.GetNodeName());
                folderRow.Tag = folder;
                folderRow.SetImageIndex(0);
                AddFolderRows(folderRow, folder);
            }
        }
        if (profiles.GetColumns() != null)
        {
            foreach (ProfileEntry profile in profiles.GetColumns())
            {
                AddProfileRow(Grid.GetRootRows(), profile);
            }
        }
        return true;
    }

    private void AddFolderRows(TreeGridRow parentRow, FolderNode folder)
    {
        if (folder.GetChildren12() != null)
        {
            foreach (FolderNode child in folder.GetChildren12())
            {
                if (child.GetIsHidden()) continue;
                TreeGridRow childRow = parentRow.GetChildRows().AddTextRow(child.GetNodeName());
                childRow.Tag = child;
                childRow.SetImageIndex(0);
                AddFolderRows(childRow, child);
            }
        }
        if (folder.GetEntries() != null)
        {
            foreach (ProfileEntry profile in folder.GetEntries())
            {
                AddProfileRow(parentRow.GetChildRows(), profile);
            }
        }
    }

    private void AddProfileRow(DataRowCollection rows, ProfileEntry profile)
    {
        if (profile.GetIsHidden() || !PassesItemFilter(profile)) return;
        TreeGridRow row = rows.AddTextRow(profile.GetName());
        row.Tag = profile;
        row.SetImageIndex(2);
    }

    public override bool HasSelectedRow()
    {
        return Grid.GetCurrentRow() != null && Grid.GetCurrentRow().Tag is ProfileEntry;
    }

    protected override bool AllowsFilter()
    {
        return false;
    }

    protected override bool IsMdiChildAllowed()
    {
        return false;
    }

    /// <summary>
    /// Shows the picker; selected is true when a report was chosen with OK, and the chosen
    /// profile is returned (null on cancel or when the load fails).
    /// </summary>
    public static ProfileEntry PickProfile(int? selectedId, int? excludedId, out bool selected, ItemPredicate filter)
    {
        selected = false;
        using (ReportPicker picker = new ReportPicker(FormMode.TaskPicker))
        {
            picker.ItemFilter = filter;
            if (!picker.LoadCatalog(false)) return null;
            picker.SelectRowById(selectedId, false);
            if (picker.ShowDialog() == DialogResult.OK && picker.HasSelectedRow())
            {
                selected = true;
                return (ProfileEntry)picker.Grid.GetCurrentRow().Tag;
            }
        }
        return null;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.nameColumn = new CustomTextColumn();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();
        this.Grid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn });
        this.nameColumn.HeaderText = UiText.NameHeader();
        this.nameColumn.ReadOnly = true;
        this.nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.nameColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.ClientSize = new System.Drawing.Size(400, 400);
        this.Text = UiText.ReportsSelectorTitle();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.ResumeLayout(false);
    }
}
