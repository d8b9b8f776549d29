using System;

using System.Windows.Forms;

/// <summary>
/// Edits one FMA account (TableDefinition3): its name and alias; the number, the parent category and the
/// other values stay as the server holds them (a new account gets the number the server reserves).
/// </summary>
internal sealed class FmaAccountEditDialog : DialogBase
{
    private DetailedItemRecord group;

    private int? parentId;

    private int groupId = -1;

    private FmaAccountEditDialog(DetailedItemRecord group, int? parentId, EditMode mode)
    {
        this.group = group;
        this.parentId = parentId;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.FmaAccount();
        this.Text = TitleText;

        Load += (sender, e) => { this.ActiveControl = nameTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            nameTextBox.Text = group.label;
            noteTextBox.Text = group.body;
            DataModified = false;
        }
    }

    protected override bool HasChanges()
    {
        if (group == null) {
            return nameTextBox.Text.Length > 0 || noteTextBox.Text.Length > 0;
        }
        return nameTextBox.Text != (group.label ?? string.Empty) || noteTextBox.Text != (group.body ?? string.Empty);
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
            CallResult reservation = DelegateBridge.ConvertLockRequestToCallResultAlt(new LockRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (reservation.GetMode() != ResultCode.Success) {
                AppContext.ShowError(reservation.GetDescription());
                return false;
            }
            StatusQueryResponse response = DelegateBridge.ConvertFileRecordToStatusQueryResponse(new FileRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), nameTextBox.Text, parentId, reservation.GetReservation().GetText(), 0, 0, 0, noteTextBox.Text, null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = response.GetRecord();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            NamedRecord response = DelegateBridge.ConvertExportRecordToNamedRecord(new ExportRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id, nameTextBox.Text, parentId, group.descriptionValue, group.width, group.height, group.depth,
                noteTextBox.Text, false, null));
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
    /// Releases the lock taken on the account when it was opened for editing.
    /// </summary>
    protected override void DeleteRecord()
    {
        if (GetEditMode() == EditMode.Edit) {
            DelegateBridge.ConvertNumberedRecordToKeyedTextEntry(new NumberedRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id));
        }
    }

    /// <summary>
    /// Shows the dialog for a new account in the category (null: in none); true and the new id when saved.
    /// </summary>
    public static bool ShowCreate(CategoryNode3 parent, out int id)
    {
        id = -1;
        FmaAccountEditDialog form = new FmaAccountEditDialog(null, parent == null ? (int?)null : parent.GetId(), EditMode.Create);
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
    /// Locks the account with this id, shows it for editing and releases it on close; true and its id when saved.
    /// </summary>
    public static bool ShowById(int id, out int savedId)
    {
        savedId = -1;
        FieldSetResult response = DelegateBridge.ConvertNumberedRecordToFieldSetResult(new NumberedRecord(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), id));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        FmaAccountEditDialog form = new FmaAccountEditDialog(response.GetFieldSet(), response.GetFieldSet().groupid, EditMode.Edit);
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
        noteLabel = new System.Windows.Forms.Label();
        noteTextBox = new System.Windows.Forms.TextBox();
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
        noteLabel.AutoSize = true;
        noteLabel.Name = "noteLabel";
        noteLabel.Text = UiText.Alias();
        noteTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        noteTextBox.Name = "noteTextBox";
        noteTextBox.Size = new System.Drawing.Size(137, 20);
        noteTextBox.TabIndex = 1;
        noteTextBox.MaxLength = 100;
        noteTextBox.TextChanged += OnInputChanged;
        labelPanel.Controls.Add(nameLabel);
        inputPanel.Controls.Add(nameTextBox);
        labelPanel.Controls.Add(noteLabel);
        inputPanel.Controls.Add(noteTextBox);
        okButton.TabIndex = 2;
        cancelButton.TabIndex = 3;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(450, 120);
        Name = "FmaAccountEditDialog";
        ArrangeRows();
        RegisterInput(nameTextBox);
        RegisterInput(noteTextBox);
        ResumeLayout(false);
    }

    private System.Windows.Forms.Label nameLabel;
    private System.Windows.Forms.TextBox nameTextBox;
    private System.Windows.Forms.Label noteLabel;
    private System.Windows.Forms.TextBox noteTextBox;
}
