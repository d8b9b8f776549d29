using System;

using System.Windows.Forms;

/// <summary>
/// Edits one account folder (Folder): its name; the parent stays as given.
/// </summary>
internal sealed class FolderEditDialog : DialogBase
{
    private ItemDescriptor group;

    private int? parentId;

    private int groupId = -1;

    private FolderEditDialog(ItemDescriptor group, int? parentId, EditMode mode)
    {
        this.group = group;
        this.parentId = parentId;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.AccountFolder();
        this.Text = TitleText;

        Load += (sender, e) => { this.ActiveControl = nameTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            nameTextBox.Text = group.GetLabel();
            DataModified = false;
        }
    }

    protected override bool HasChanges()
    {
        if (group == null) {
            return nameTextBox.Text.Length > 0;
        }
        return nameTextBox.Text != (group.GetLabel() ?? string.Empty);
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
            OutgoingRequest8 request = new OutgoingRequest8();
            request.name = nameTextBox.Text;
            request.optionalCode = parentId;
            request.revision = AppContext.GetSession().GetLimit();
            request.payload = AppContext.GetSession().GetOwnerId();
            GroupResponse response = DelegateBridge.ConvertOutgoingRequest8ToGroupResponse(request);
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = response.GetGroup().GetValue();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            ResultValue response = DelegateBridge.ConvertSerializableEntryToResultValue(new SerializableEntry(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.GetLevel(), nameTextBox.Text, parentId, false, (string)null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = group.GetLevel();
            DataModified = false;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Releases the lock taken on the folder when it was opened for editing.
    /// </summary>
    protected override void DeleteRecord()
    {
        if (GetEditMode() == EditMode.Edit) {
            DelegateBridge.ConvertCountRecord2ToKeyedTextEntry(new CountRecord2(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.GetLevel()));
        }
    }

    /// <summary>
    /// Shows the dialog for a new folder under the parent (null: top level); true and the new id when saved.
    /// </summary>
    public static bool ShowCreate(Folder parent, out int id)
    {
        id = -1;
        FolderEditDialog form = new FolderEditDialog(null, parent == null ? (int?)null : parent.GetId(), EditMode.Create);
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
    /// Locks the folder with this id, shows it for editing and releases it on close; true and its id when saved.
    /// </summary>
    public static bool ShowById(int id, out int savedId)
    {
        savedId = -1;
        ScalarRecord response = DelegateBridge.ConvertCountRecord2ToScalarRecord(new CountRecord2(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), id));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        FolderEditDialog form = new FolderEditDialog(response.GetDetails(), response.GetDetails().GetParentId(), EditMode.Edit);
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
        nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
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
        ClientSize = new System.Drawing.Size(450, 95);
        Name = "FolderEditDialog";
        ArrangeRows();
        RegisterInput(nameTextBox);
        ResumeLayout(false);
    }

    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
}
