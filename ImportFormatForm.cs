using System;
using System.ComponentModel;
using System.Windows.Forms;

/// <summary>
/// The import formats of one catalog kind (RecordEntry2 items in CacheNode groups), as a modal
/// picker. A format is edited in its record card, RecordEditorForm2.
/// </summary>
internal sealed class ImportFormatForm : CatalogPickerForm
{
    private IContainer components;
    private NameColumn nameColumn;
    private CatalogKind catalogKind;
    private int? excludedId;

    private ImportFormatForm(CatalogPickerForm.FormMode mode, CatalogKind catalogKind) : base(mode)
    {
        this.catalogKind = catalogKind;
        InitializeComponent();
        Text = UiText.CatalogRecordTitle();
        UpdateDropState();
    }

    protected override bool CanOpen()
    {
        return AppContext.GetSession().CanEditRecords();
    }

    /// <summary>
    /// Adds the subgroups of a group, then its formats, under the group's row. The excluded group
    /// is left out together with its subtree.
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow, CacheNode group)
    {
        if (group.GetChildren() != null)
        {
            foreach (CacheNode child in group.GetChildren())
            {
                if (this.excludedId.HasValue && this.excludedId.Value == child.GetId())
                {
                    continue;
                }
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetCode());
                row.SetImageIndex(0);
                row.Tag = child;
                row.SetMarked(true);
                AddChildRows(row, child);
            }
        }
        if (group.GetColumns() != null)
        {
            foreach (RecordEntry2 entry in group.GetColumns())
            {
                AddEntryRow(parentRow.GetChildRows(), entry);
            }
        }
    }

    private void AddEntryRow(DataRowCollection rows, RecordEntry2 entry)
    {
        if (!PassesItemFilter(entry))
        {
            return;
        }
        TreeGridRow row = rows.AddTextRow(entry.GetTitle());
        row.Tag = entry;
        row.SetImageIndex(2);
    }

    /// <summary>
    /// Reads the formats of the catalog kind with their groups. On failure the error is shown and
    /// the grid is left empty.
    /// </summary>
    protected override bool LoadItems()
    {
        CompositeTypeDefinition reply = DelegateBridge.ConvertLedgerRequestToCompositeTypeDefinition(new LedgerRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), this.catalogKind));
        Grid.GetRootRows().Clear();
        if (reply.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(reply.GetDescription());
            return false;
        }
        if (reply.GetGroups() != null)
        {
            foreach (CacheNode group in reply.GetGroups())
            {
                if (this.excludedId.HasValue && this.excludedId.Value == group.GetId())
                {
                    continue;
                }
                TreeGridRow row = Grid.GetRootRows().AddTextRow(group.GetCode());
                row.Tag = group;
                row.SetImageIndex(0);
                row.SetMarked(true);
                AddChildRows(row, group);
            }
        }
        if (reply.GetEntries() != null)
        {
            foreach (RecordEntry2 entry in reply.GetEntries())
            {
                AddEntryRow(Grid.GetRootRows(), entry);
            }
        }
        return true;
    }

    public override bool HasSelectedRow()
    {
        if (PreserveSelection)
        {
            return Grid.GetCurrentRow().Tag is StatefulRecordBase;
        }
        return Grid.GetCurrentRow().Tag is RecordEntry2;
    }

    protected override bool CanSelect(NodeBase item)
    {
        if (item == null)
        {
            return false;
        }
        return RecordEditorForm2.PromptEditOfKind(((RecordEntry2)item).GetEntryId(), this.catalogKind);
    }

    protected override bool TryGetSelectedId(out int id)
    {
        return RecordEditorForm2.PromptCreateBlankOfKind(out id, this.catalogKind);
    }

    protected override bool TryGetId(NodeBase item, out int id)
    {
        id = -1;
        if (item == null)
        {
            return false;
        }
        return RecordEditorForm2.PromptCreateOfKind((CacheNode)item, this.catalogKind, out id);
    }

    /// <summary>
    /// Lets the user pick an import format of the catalog kind. selected is false on a cancel or a
    /// failed load; Ignore returns null with selected true.
    /// </summary>
    public static RecordEntry2 SelectFormat(int? selectedId, int? excludedId, out bool selected, CatalogKind catalogKind)
    {
        selected = true;
        using (ImportFormatForm form = new ImportFormatForm(CatalogPickerForm.FormMode.TaskPicker, catalogKind))
        {
            form.excludedId = excludedId;
            if (!form.LoadCatalog(false))
            {
                selected = false;
                return null;
            }
            form.SelectRowById(selectedId, false);
            DialogResult result = form.ShowDialog();
            if (result == DialogResult.OK && form.Grid.GetCurrentRow() != null)
            {
                return form.Grid.GetCurrentRow().Tag as RecordEntry2;
            }
            if (result == DialogResult.Ignore)
            {
                return null;
            }
        }
        selected = false;
        return null;
    }

    /// <summary>
    /// Lets the user pick a group of import formats of the catalog kind, the owner of a format.
    /// </summary>
    public static CacheNode SelectGroup(int? selectedId, int? excludedId, out bool selected, CatalogKind catalogKind)
    {
        return (CacheNode)CatalogPickerForm.PickRow(delegate(CatalogPickerForm.FormMode mode)
        {
            ImportFormatForm form = new ImportFormatForm(mode, catalogKind);
            form.excludedId = excludedId;
            return form;
        }, selectedId, out selected);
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
