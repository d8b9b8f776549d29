using System;

using System.Windows.Forms;

/// <summary>
/// Edits one project group (TreeNode2): its name; the parent stays as given and moves by dragging
/// in the catalog.
/// </summary>
internal sealed class ProjectGroupDialog : DialogBase
{
    private AltItemData group;

    private int? parentId;

    private int groupId = -1;

    private ProjectGroupDialog(AltItemData group, int? parentId, EditMode mode)
    {
        this.group = group;
        this.parentId = parentId;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.ProjectGroup();
        this.Text = TitleText;

        Load += (sender, e) => { this.ActiveControl = nameTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            nameTextBox.Text = group.name;
        }
    }

    protected override bool HasChanges()
    {
        return nameTextBox.Text != (group.name ?? string.Empty);
    }

    private bool VerifyForSave()
    {
        if (!BeginValidation()) {
            return false;
        }
        ValidateRequired(nameTextBox, UiText.Name());
        if (!EndValidation()) {
            return false;
        }
        return !HasErrors();
    }

    protected override bool SaveChanges()
    {
        if (!VerifyForSave()) {
            return false;
        }
        if (GetEditMode() == EditMode.Create) {
            ObjectRecord2 response = DelegateBridge.ConvertInsertRequestToObjectRecord2(new InsertRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), nameTextBox.Text, parentId, null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = response.GetTarget().GetIndex();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            // false and null leave the group's import code as it is, as the catalog's move does.
            TemplateResponse response = DelegateBridge.ConvertTimedRecordToTemplateResponse(new TimedRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id, nameTextBox.Text, parentId, false, null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = group.id;
            DataModified = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Releases the lock taken on the group when it was opened for editing.
    /// </summary>
    protected override void DeleteRecord()
    {
        if (GetEditMode() == EditMode.Edit) {
            DelegateBridge.ConvertControlRequestToKeyedTextEntry(new ControlRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id));
        }
    }

    /// <summary>
    /// Shows the dialog for a new group under the parent (null: top level); true and the new id when saved.
    /// </summary>
    public static bool ShowCreate(TreeNode2 parent, out int id)
    {
        id = -1;
        ProjectGroupDialog form = new ProjectGroupDialog(null, parent == null ? (int?)null : parent.GetId(), EditMode.Create);
        try {
            if (form.ShowDialog() == DialogResult.OK) {
                id = form.groupId;
                return true;
            }
        } finally {
            form.Dispose();
        }
        return false;
    }

    /// <summary>
    /// Locks the group with this id, shows it for editing and releases it on close; true and its id when saved.
    /// </summary>
    public static bool ShowById(int id, out int savedId)
    {
        savedId = -1;
        AltValueRecord response = DelegateBridge.ConvertControlRequestToAltValueRecord(new ControlRequest(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), id));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        AltItemData group = (AltItemData)response.Content;
        ProjectGroupDialog form = new ProjectGroupDialog(group, group.number, EditMode.Edit);
        try {
            if (form.ShowDialog() == DialogResult.OK) {
                savedId = form.groupId;
                return true;
            }
        } finally {
            form.Dispose();
        }
        return false;
    }

    private void InitializeComponent()
    {
        nameLabel = new System.Windows.Forms.Label();
        nameTextBox = new System.Windows.Forms.TextBox();
        SuspendLayout();
        layoutTable.ColumnStyles[0].Width = 87F;
        nameLabel.AutoSize = true;
        nameLabel.Name = "nameLabel";
        nameLabel.Text = UiText.Name() + @":";
        nameLabel.Location = new System.Drawing.Point(21, 13);
        nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        nameTextBox.Location = new System.Drawing.Point(5, 10);
        nameTextBox.Name = "nameTextBox";
        nameTextBox.Size = new System.Drawing.Size(137, 20);
        nameTextBox.TabIndex = 0;
        nameTextBox.MaxLength = 100;
        nameTextBox.TextChanged += OnInputChanged;
        labelPanel.Controls.Add(nameLabel);
        inputPanel.Controls.Add(nameTextBox);
        okButton.TabIndex = 1;
        cancelButton.TabIndex = 2;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(450, 85);
        Name = "ProjectGroupDialog";
        ArrangeRows();
        RegisterInput(nameTextBox);
        ResumeLayout(false);
    }

    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
}
