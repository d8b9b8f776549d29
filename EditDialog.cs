using System;

using System.Windows.Forms;
using System.ComponentModel;

internal sealed class EditDialog : DialogBase
{
	private ProfileRecord profile;

	private int accountCID = -1;

	private System.ComponentModel.IContainer components;


	#region Constructor and Destructor

	private EditDialog(ProfileRecord profile, EditMode mode)
	{
        this.profile = profile;
        SetEditMode(mode);
        InitializeComponent();

        TitleText = UiText.FormTitle();
        this.Text = TitleText;

		Load += (sender, e) => { this.ActiveControl = captionTextBox; };

        if (GetEditMode() == EditMode.Edit) {
            captionTextBox.Text = profile.GetDescription();
            companyPanel.SetSelectedId(profile.GetRank());
            companyPanel.SetText(profile.GetEmail());
            notesTextBox.Text = profile.GetPhone();
        }
	}

	private EditDialog(PageRecord record)
	{
        this.profile = null;
        SetEditMode(EditMode.Create);
        InitializeComponent();

        TitleText = UiText.FormTitle();
        this.Text = TitleText;

		Load += (sender, e) => { this.ActiveControl = captionTextBox; };

        captionTextBox.Text = record.GetTitle();
        companyPanel.SetSelectedId(record.GetParentNumber());
        companyPanel.SetText(record.GetCategory());
        notesTextBox.Text = record.GetSummary();
	}


	protected override bool HasChanges( )
	{
        if (captionTextBox.Text != profile.GetDescription()) {
            return true;
        }
        if (companyPanel.GetSelectedId() != profile.GetRank()) {
            return true;
        }
        if (notesTextBox.Text != profile.GetPhone()) {
            return true;
        }
        return false;
	}

    bool VerifyCaption() {
        return ValidateRequired(captionTextBox, UiText.Caption());
    }

    bool VerifyNotes() {
        return true;
    }

    private bool VerifyCompany() {
        return true;
    }

    bool VerifyForSave() {
        if (!BeginValidation()) {
            return false;
        }
        VerifyCaption();
        VerifyNotes();
        VerifyCompany();

        if (!EndValidation()) {
            return false;
        }
        return !HasErrors();
    }

    protected override bool SaveChanges() {
        if (!VerifyForSave()) {
            return false;
        }

        if (GetEditMode() == EditMode.Create) {
            SerializedValue response = DelegateBridge.ConvertCatalogRequestToSerializedValue(new CatalogRequest(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), captionTextBox.Text,
                companyPanel.GetSelectedId(), notesTextBox.Text,
                null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            accountCID = response.GetValue().GetCode();
            DataModified = false;
            return true;
        }
        if (GetEditMode() == EditMode.Edit) {
            StatusResponse response = DelegateBridge.ConvertSerializedRecordToStatusResponse(new SerializedRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), profile.GetCode(),
                this.captionTextBox.Text,
                companyPanel.GetSelectedId(), notesTextBox.Text,
                false,
                null));
            if (response.GetMode() != ResultCode.Success) {
                AppContext.ShowError(response.GetDescription());
                return false;
            }
            accountCID = profile.GetCode();
            DataModified = false;
            return true;
        }
        return false;
    }

    private void CompanySelectHandler(object sender, EventArgs e) {
        bool fromSelection = false;
        CategoryNode selectedCategory = FmaSearchForm.SelectItem(companyPanel.GetSelectedId(), null, out fromSelection);
        if (fromSelection) {
            if (selectedCategory == null) {
                companyPanel.SetSelectedId(null);
                companyPanel.SetText(string.Empty);
                return;
            }
            companyPanel.SetSelectedId(selectedCategory.GetOrderIndex());
            companyPanel.SetText(selectedCategory.GetLabel());
        }
    }

    public static bool ShowEdit(CategoryNode category, out int newCID) {
        newCID = -1;
        EditDialog selectedForm = new EditDialog(null, EditMode.Create);
        try {
            if (category != null) {
                selectedForm.companyPanel.SetSelectedId(category.GetOrderIndex());
                selectedForm.companyPanel.SetText(category.GetLabel());
            }
            if (selectedForm.ShowDialog() == DialogResult.OK) {
                newCID = selectedForm.accountCID;
                return true;
            }
        } finally {
            selectedForm.Dispose();
        }
        return false;
    }

    public static bool ShowFromRecord(PageRecord record, out int newCID) {
        newCID = -1;
        EditDialog selectedForm = new EditDialog(record);
        try {
            if (selectedForm.ShowDialog() == DialogResult.OK) {
                newCID = selectedForm.accountCID;
                return true;
            }
        } finally {
            selectedForm.Dispose();
        }
        return false;
    }

    public static bool ShowNew(out int newCID) {
        return ShowEdit(null, out newCID);
    }

    public static bool ShowById(int taxCID) {
        TemplateRecord response = DelegateBridge.ConvertIndexedBlobRecordToTemplateRecord(new IndexedBlobRecord(AppContext.GetSession().GetLimit(),
            AppContext.GetSession().GetOwnerId(), taxCID));
        if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
        }
        EditDialog entryForm = new EditDialog(
            response.GetTemplate(), EditMode.Edit );
        try {
            if (entryForm.ShowDialog() == DialogResult.OK) {
                return true;
            }
        } finally {
            entryForm.Dispose();
        }
        return false;
    }

    protected override void DeleteRecord() {
        if (GetEditMode() == EditMode.Edit) {
            DelegateBridge.ConvertIndexedBlobRecordToKeyedTextEntry(new IndexedBlobRecord(AppContext.GetSession().GetLimit(),
                AppContext.GetSession().GetOwnerId(), profile.GetCode()));
        }
    }

#endregion


	protected override void Dispose( bool disposing )
	{
		if( disposing && components != null ) {
			components.Dispose();
		}
		base.Dispose( disposing );
	}
	private void InitializeComponent() {
        captionLabel = new System.Windows.Forms.Label();
        captionTextBox = new System.Windows.Forms.TextBox();
        companyLabel = new System.Windows.Forms.Label();
        companyPanel = new ValuePicker();
        notesLabel = new System.Windows.Forms.Label();
        notesTextBox = new System.Windows.Forms.TextBox();
        SuspendLayout();
        // 
        // layoutTable
        // 
        layoutTable.ColumnStyles[0].Width = 87F;
        // 
        // captionLabel
        // 
        captionLabel.AutoSize = true;
        captionLabel.Name = "captionLabel";
        captionLabel.Text = UiText.Caption() + @":";
        captionLabel.Location = new System.Drawing.Point( 21, 13 );
        captionLabel.Size = new System.Drawing.Size( 100, 23 );
        // 
        // captionTextBox
        // 
        captionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        captionTextBox.Location = new System.Drawing.Point( 5, 10 );
        captionTextBox.Name = "captionTextBox";
        captionTextBox.Size = new System.Drawing.Size( 137, 20 );
        captionTextBox.TabIndex = 0;
        captionTextBox.TextChanged += OnInputChanged;
        captionTextBox.MaxLength = 100;
        // 
        // companyLabel
        // 
        companyLabel.AutoSize = true;
        companyLabel.Name = "companyLabel";
        companyLabel.Text = UiText.Category();
        companyLabel.Location = new System.Drawing.Point( 40, 43 );
        companyLabel.Size = new System.Drawing.Size( 100, 23 );
        // 
        // companyPanel
        // 
        companyPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        companyPanel.Location = new System.Drawing.Point( 5, 40 );
        companyPanel.Name = "companyPanel";
        companyPanel.Size = new System.Drawing.Size( 137, 20 );
        companyPanel.TabIndex = 1;
        companyPanel.AddValueChanged(OnInputChanged);
        companyPanel.AddBrowseRequested(CompanySelectHandler);
        // 
        // notesLabel
        // 
        notesLabel.AutoSize = true;
        notesLabel.Name = "notesLabel";
        notesLabel.Text = UiText.Notes();
        notesLabel.Location = new System.Drawing.Point( 5, 73 );
        notesLabel.Size = new System.Drawing.Size( 100, 23 );
        // 
        // notesTextBox
        // 
        notesTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        notesTextBox.Location = new System.Drawing.Point( 5, 70 );
        notesTextBox.Name = "notesTextBox";
        notesTextBox.Size = new System.Drawing.Size( 137, 45 );
        notesTextBox.TabIndex = 2;
        notesTextBox.TextChanged += OnInputChanged;
        notesTextBox.MaxLength = 1024;
        notesTextBox.Multiline = true;
        // 
        // labelPanel / inputPanel
        // 
        labelPanel.Controls.Add( captionLabel );
        inputPanel.Controls.Add( captionTextBox );
        labelPanel.Controls.Add( companyLabel );
        inputPanel.Controls.Add( companyPanel );
        labelPanel.Controls.Add( notesLabel );
        inputPanel.Controls.Add( notesTextBox );

        // 
        // AccountEntryForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
        okButton.TabIndex = 2;
        cancelButton.TabIndex = 3;
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size( 450, 175 );
        Name = "AccountEntryForm";
        Text = "AccountEntryForm";

        ArrangeRows();
        RegisterInput( captionTextBox );
        RegisterInput( companyPanel );
        RegisterInput( notesTextBox );
        ResumeLayout( false );
    }
    private System.Windows.Forms.Label captionLabel;
    private System.Windows.Forms.TextBox captionTextBox;
    private System.Windows.Forms.Label notesLabel;
    private System.Windows.Forms.TextBox notesTextBox;
    private System.Windows.Forms.Label companyLabel;
    private ValuePicker companyPanel;

}
