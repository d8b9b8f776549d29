using System;

using System.Windows.Forms;

/// <summary>
/// Edits one payment-register template group (GroupNode): its name; the parent stays as given and
/// moves by dragging in the catalog.
/// </summary>
internal sealed class TemplateGroupDialog : DialogBase
{
    private Item group;

    private int? parentId;

    private int groupId = -1;

    private TemplateGroupDialog(Item group, int? parentId, EditMode mode)
    {
        this.group = group;
        this.parentId = parentId;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.TemplateGroup();
        this.Text = TitleText;

        Load += (sender, e) => { this.ActiveControl = nameTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            nameTextBox.Text = group.GetLabel();
        }
    }

    protected override bool HasChanges()
    {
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
            ConfigReply response = DelegateBridge.ConvertFileRequestToConfigReply(new FileRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), nameTextBox.Text, parentId, null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = response.GetPositionMessage().GetPosition();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            // false and null leave the group's import code as it is, as the catalog's move does.
            ModifyResult response = DelegateBridge.ConvertRecordEntry3ToModifyResult(new RecordEntry3(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.GetNumber(), nameTextBox.Text, parentId, false, null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = group.GetNumber();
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
            DelegateBridge.ConvertAmountRecord3ToKeyedTextEntry(new AmountRecord3(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.GetNumber()));
        }
    }

    /// <summary>
    /// Shows the dialog for a new group under the parent (null: top level); true and the new id when saved.
    /// </summary>
    public static bool ShowCreate(GroupNode parent, out int id)
    {
        id = -1;
        TemplateGroupDialog form = new TemplateGroupDialog(null, parent == null ? (int?)null : parent.GetLevel(), EditMode.Create);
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
        StructRecord response = DelegateBridge.ConvertAmountRecord3ToStructRecord(new AmountRecord3(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), id));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        TemplateGroupDialog form = new TemplateGroupDialog(response.GetStructValue(), response.GetStructValue().GetParentId(), EditMode.Edit);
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
        Name = "TemplateGroupDialog";
        ArrangeRows();
        RegisterInput(nameTextBox);
        ResumeLayout(false);
    }

    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
}
