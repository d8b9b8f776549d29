using System;

using System.Windows.Forms;

/// <summary>
/// Edits one FMA category (CategoryNode3): its name and description; the parent stays as given.
/// </summary>
internal sealed class CategoryEditDialog : DialogBase
{
    private DetailRecord3 group;

    private int? parentId;

    private int groupId = -1;

    private CategoryEditDialog(DetailRecord3 group, int? parentId, EditMode mode)
    {
        this.group = group;
        this.parentId = parentId;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.FmaCategory();
        this.Text = TitleText;

        Load += (sender, e) => { this.ActiveControl = nameTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            nameTextBox.Text = group.name;
            noteTextBox.Text = group.descriptionValue;
            DataModified = false;
        }
    }

    protected override bool HasChanges()
    {
        if (group == null) {
            return nameTextBox.Text.Length > 0 || noteTextBox.Text.Length > 0;
        }
        return nameTextBox.Text != (group.name ?? string.Empty) || noteTextBox.Text != (group.descriptionValue ?? string.Empty);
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
            ObjectReferenceItem response = DelegateBridge.ConvertAddRequestToObjectReferenceItem(new AddRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), nameTextBox.Text, parentId, noteTextBox.Text));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            groupId = response.GetLink().GetCode();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            KeyEntry response = DelegateBridge.ConvertProfileRequestToKeyEntry(new ProfileRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id, nameTextBox.Text, parentId, false, noteTextBox.Text));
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
    /// Releases the lock taken on the category when it was opened for editing.
    /// </summary>
    protected override void DeleteRecord()
    {
        if (GetEditMode() == EditMode.Edit) {
            DelegateBridge.ConvertChunkToKeyedTextEntry(new Chunk(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), group.id));
        }
    }

    /// <summary>
    /// Shows the dialog for a new category under the parent (null: top level); true and the new id when saved.
    /// </summary>
    public static bool ShowCreate(CategoryNode3 parent, out int id)
    {
        id = -1;
        CategoryEditDialog form = new CategoryEditDialog(null, parent == null ? (int?)null : parent.GetId(), EditMode.Create);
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
    /// Locks the category with this id, shows it for editing and releases it on close; true and its id when saved.
    /// </summary>
    public static bool ShowById(int id, out int savedId)
    {
        savedId = -1;
        DetailResponse response = DelegateBridge.ConvertChunkToDetailResponse(new Chunk(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), id));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        CategoryEditDialog form = new CategoryEditDialog(response.GetDetails(), response.GetDetails().parentid, EditMode.Edit);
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
        noteLabel.Text = UiText.Notes();
        noteTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        noteTextBox.Name = "noteTextBox";
        noteTextBox.Size = new System.Drawing.Size(137, 45);
        noteTextBox.TabIndex = 1;
        noteTextBox.MaxLength = 1024;
        noteTextBox.Multiline = true;
        noteTextBox.TextChanged += OnInputChanged;
        labelPanel.Controls.Add(nameLabel);
        inputPanel.Controls.Add(nameTextBox);
        labelPanel.Controls.Add(noteLabel);
        inputPanel.Controls.Add(noteTextBox);
        okButton.TabIndex = 2;
        cancelButton.TabIndex = 3;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(450, 145);
        Name = "CategoryEditDialog";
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
