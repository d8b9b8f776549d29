using System;
using System.Windows.Forms;

/// <summary>
/// Dialog for adding or editing a contractor (name, group, requisites, in-holding flag and
/// comment); the static Show methods create, show and dispose it and report the saved contractor
/// id. An edited contractor is locked while it is loaded and released when the dialog closes.
/// </summary>
internal sealed class ContractorDialog : DialogBase
{
	private System.ComponentModel.IContainer components;

	private FilterCriteria contractor;
	/// <summary>
	/// Stays -1 until a save succeeds.
	/// </summary>
	private int savedId = -1;

	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.TextBox nameTextBox;
	private System.Windows.Forms.Label groupLabel;
	private ValuePicker groupPicker;
	private System.Windows.Forms.Label fullNameLabel;
	private System.Windows.Forms.TextBox fullNameTextBox;
	private System.Windows.Forms.Label innLabel;
	private System.Windows.Forms.TextBox innTextBox;
	private System.Windows.Forms.Label kppLabel;
	private System.Windows.Forms.TextBox kppTextBox;
	private System.Windows.Forms.Label addressLabel;
	private System.Windows.Forms.TextBox addressTextBox;
	private System.Windows.Forms.Label bankLabel;
	private System.Windows.Forms.TextBox bankTextBox;
	private System.Windows.Forms.Label bikLabel;
	private System.Windows.Forms.TextBox bikTextBox;
	private System.Windows.Forms.Label settlementLabel;
	private System.Windows.Forms.TextBox settlementTextBox;
	private System.Windows.Forms.Label correspondentLabel;
	private System.Windows.Forms.TextBox correspondentTextBox;
	private System.Windows.Forms.CheckBox inHoldingCheckBox;
	private System.Windows.Forms.Label commentLabel;
	private System.Windows.Forms.TextBox commentTextBox;

	/// <summary>
	/// Fields are filled from the contractor only in Edit mode, so Create mode accepts a null
	/// contractor.
	/// </summary>
	private ContractorDialog(FilterCriteria contractor, EditMode mode)
	{
		this.contractor = contractor;
		SetEditMode(mode);
		InitializeComponent();

		TitleText = UiText.ContractorTitle();
		this.Text = TitleText;

		Load += (sender, e) => { this.ActiveControl = nameTextBox; };

		if (GetEditMode() == EditMode.Edit)
		{
			nameTextBox.Text = contractor.GetCategory();
			groupPicker.SetSelectedId(contractor.GetParentId());
			groupPicker.SetText(contractor.GetCode());
			fullNameTextBox.Text = contractor.GetLabel();
			innTextBox.Text = contractor.GetDescription();
			kppTextBox.Text = contractor.GetSummary();
			addressTextBox.Text = contractor.GetNotes();
			bankTextBox.Text = contractor.GetReference();
			bikTextBox.Text = contractor.GetSource();
			settlementTextBox.Text = contractor.GetTarget();
			correspondentTextBox.Text = contractor.GetAlias();
			commentTextBox.Text = contractor.GetRemark();
			inHoldingCheckBox.Checked = contractor.GetIsHidden();
		}
	}

	protected override bool HasChanges()
	{
		if (nameTextBox.Text != contractor.GetCategory())
			return true;
		if (groupPicker.GetSelectedId() != contractor.GetParentId())
			return true;
		if (fullNameTextBox.Text != (contractor.GetLabel() ?? string.Empty))
			return true;
		if (innTextBox.Text != (contractor.GetDescription() ?? string.Empty))
			return true;
		if (kppTextBox.Text != (contractor.GetSummary() ?? string.Empty))
			return true;
		if (addressTextBox.Text != (contractor.GetNotes() ?? string.Empty))
			return true;
		if (bankTextBox.Text != (contractor.GetReference() ?? string.Empty))
			return true;
		if (bikTextBox.Text != (contractor.GetSource() ?? string.Empty))
			return true;
		if (settlementTextBox.Text != (contractor.GetTarget() ?? string.Empty))
			return true;
		if (correspondentTextBox.Text != (contractor.GetAlias() ?? string.Empty))
			return true;
		if (commentTextBox.Text != (contractor.GetRemark() ?? string.Empty))
			return true;
		if (inHoldingCheckBox.Checked != contractor.GetIsHidden())
			return true;
		return false;
	}

	private bool ValidateForSave()
	{
		if (!BeginValidation())
			return false;
		ValidateRequired(nameTextBox, UiText.Name());
		if (!EndValidation())
			return false;
		return !HasErrors();
	}

	protected override bool SaveChanges()
	{
		if (!ValidateForSave())
			return false;

		if (GetEditMode() == EditMode.Create)
		{
			AmountRecord2 result = DelegateBridge.ConvertExtendedRecord5ToAmountRecord2(new ExtendedRecord5(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), nameTextBox.Text, groupPicker.GetSelectedId(), fullNameTextBox.Text, innTextBox.Text,
				kppTextBox.Text, addressTextBox.Text, bankTextBox.Text, bikTextBox.Text, settlementTextBox.Text, correspondentTextBox.Text,
				commentTextBox.Text, null, inHoldingCheckBox.Checked));
			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			savedId = result.GetAmount().GetKey();
			DataModified = false;
			return true;
		}
		if (GetEditMode() == EditMode.Edit)
		{
			PayloadRecord result = DelegateBridge.ConvertLogRequestToPayloadRecord(new LogRequest(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), contractor.GetPriority(), nameTextBox.Text, groupPicker.GetSelectedId(), fullNameTextBox.Text,
				innTextBox.Text, kppTextBox.Text, addressTextBox.Text, bankTextBox.Text, bikTextBox.Text, settlementTextBox.Text,
				correspondentTextBox.Text, commentTextBox.Text, false, null, inHoldingCheckBox.Checked));
			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			savedId = contractor.GetPriority();
			DataModified = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the contractor's group. A shown picker with nothing picked clears the group.
	/// </summary>
	private void OnGroupBrowse(object sender, EventArgs e)
	{
		bool selected = false;
		NavigationNode group = DrataTra.ItemListForm.SelectItem(groupPicker.GetSelectedId(), null, out selected);
		if (!selected)
			return;
		if (group == null)
		{
			groupPicker.SetSelectedId(null);
			groupPicker.SetText(string.Empty);
			return;
		}
		groupPicker.SetSelectedId(group.GetId());
		groupPicker.SetText(group.GetTitle());
	}

	/// <summary>
	/// Adds a contractor to group (ungrouped when group is null); id is -1 unless it was saved.
	/// </summary>
	public static bool ShowNew(NavigationNode group, out int id)
	{
		id = -1;
		using (ContractorDialog dialog = new ContractorDialog(null, EditMode.Create))
		{
			if (group != null)
			{
				dialog.groupPicker.SetSelectedId(group.GetId());
				dialog.groupPicker.SetText(group.GetTitle());
			}
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				id = dialog.savedId;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Locks and loads the contractor first; if that fails, the error is shown and no dialog opens.
	/// </summary>
	public static bool ShowById(int id)
	{
		ExtendedRecord4 result = DelegateBridge.ConvertIndexedChunkBlobToExtendedRecord4(new IndexedChunkBlob(AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(), id));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return false;
		}
		using (ContractorDialog dialog = new ContractorDialog(result.GetData(), EditMode.Edit))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Releases the lock of an edited contractor; a new contractor holds none.
	/// </summary>
	protected override void DeleteRecord()
	{
		if (GetEditMode() == EditMode.Edit)
		{
			DelegateBridge.ConvertIndexedChunkBlobToKeyedTextEntry(new IndexedChunkBlob(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), contractor.GetPriority()));
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Places a label and its text box on one row of the dialog.
	/// </summary>
	private void AddTextRow(System.Windows.Forms.Label label, System.Windows.Forms.TextBox textBox, string name, string text, int row)
	{
		label.AutoSize = true;
		label.Name = name + "Label";
		label.Text = text + ":";
		label.Location = new System.Drawing.Point(5, 13 + row * 30);
		label.Size = new System.Drawing.Size(100, 23);
		textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		textBox.Location = new System.Drawing.Point(5, 10 + row * 30);
		textBox.Name = name + "TextBox";
		textBox.Size = new System.Drawing.Size(137, 20);
		textBox.TabIndex = row;
		textBox.TextChanged += new System.EventHandler(this.OnInputChanged);
		this.labelPanel.Controls.Add(label);
		this.inputPanel.Controls.Add(textBox);
		RegisterInput(textBox);
	}

	private void InitializeComponent()
	{
		this.nameLabel = new System.Windows.Forms.Label();
		this.nameTextBox = new System.Windows.Forms.TextBox();
		this.groupLabel = new System.Windows.Forms.Label();
		this.groupPicker = new ValuePicker();
		this.fullNameLabel = new System.Windows.Forms.Label();
		this.fullNameTextBox = new System.Windows.Forms.TextBox();
		this.innLabel = new System.Windows.Forms.Label();
		this.innTextBox = new System.Windows.Forms.TextBox();
		this.kppLabel = new System.Windows.Forms.Label();
		this.kppTextBox = new System.Windows.Forms.TextBox();
		this.addressLabel = new System.Windows.Forms.Label();
		this.addressTextBox = new System.Windows.Forms.TextBox();
		this.bankLabel = new System.Windows.Forms.Label();
		this.bankTextBox = new System.Windows.Forms.TextBox();
		this.bikLabel = new System.Windows.Forms.Label();
		this.bikTextBox = new System.Windows.Forms.TextBox();
		this.settlementLabel = new System.Windows.Forms.Label();
		this.settlementTextBox = new System.Windows.Forms.TextBox();
		this.correspondentLabel = new System.Windows.Forms.Label();
		this.correspondentTextBox = new System.Windows.Forms.TextBox();
		this.inHoldingCheckBox = new System.Windows.Forms.CheckBox();
		this.commentLabel = new System.Windows.Forms.Label();
		this.commentTextBox = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		//
		// layoutTable
		//
		this.layoutTable.ColumnStyles[0].Width = 150F;
		//
		// name
		//
		AddTextRow(this.nameLabel, this.nameTextBox, "name", UiText.Name(), 0);
		this.nameTextBox.MaxLength = 100;
		//
		// groupLabel / groupPicker
		//
		this.groupLabel.AutoSize = true;
		this.groupLabel.Name = "groupLabel";
		this.groupLabel.Text = UiText.GroupHeader() + ":";
		this.groupLabel.Location = new System.Drawing.Point(5, 43);
		this.groupLabel.Size = new System.Drawing.Size(100, 23);
		this.groupPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.groupPicker.Location = new System.Drawing.Point(5, 40);
		this.groupPicker.Name = "groupPicker";
		this.groupPicker.Size = new System.Drawing.Size(137, 20);
		this.groupPicker.TabIndex = 1;
		this.groupPicker.AddValueChanged(new System.EventHandler(this.OnInputChanged));
		this.groupPicker.AddBrowseRequested(new System.EventHandler(this.OnGroupBrowse));
		this.labelPanel.Controls.Add(this.groupLabel);
		this.inputPanel.Controls.Add(this.groupPicker);
		//
		// requisites
		//
		AddTextRow(this.fullNameLabel, this.fullNameTextBox, "fullName", UiText.FullName(), 2);
		AddTextRow(this.innLabel, this.innTextBox, "inn", UiText.Inn(), 3);
		AddTextRow(this.kppLabel, this.kppTextBox, "kpp", UiText.Kpp(), 4);
		AddTextRow(this.addressLabel, this.addressTextBox, "address", UiText.Address(), 5);
		AddTextRow(this.bankLabel, this.bankTextBox, "bank", UiText.Bank(), 6);
		AddTextRow(this.bikLabel, this.bikTextBox, "bik", UiText.Bik(), 7);
		AddTextRow(this.settlementLabel, this.settlementTextBox, "settlement", UiText.SettlementAccount(), 8);
		AddTextRow(this.correspondentLabel, this.correspondentTextBox, "correspondent", UiText.CorrespondentAccount(), 9);
		//
		// inHoldingCheckBox
		//
		this.inHoldingCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.inHoldingCheckBox.Location = new System.Drawing.Point(5, 310);
		this.inHoldingCheckBox.Name = "inHoldingCheckBox";
		this.inHoldingCheckBox.TabIndex = 10;
		this.inHoldingCheckBox.Text = UiText.InHolding();
		this.inHoldingCheckBox.CheckedChanged += new System.EventHandler(this.OnInputChanged);
		this.inputPanel.Controls.Add(this.inHoldingCheckBox);
		//
		// comment
		//
		AddTextRow(this.commentLabel, this.commentTextBox, "comment", UiText.Comment(), 11);
		this.commentTextBox.Size = new System.Drawing.Size(137, 45);
		this.commentTextBox.MaxLength = 1024;
		this.commentTextBox.Multiline = true;
		//
		// ContractorDialog
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.okButton.TabIndex = 12;
		this.cancelButton.TabIndex = 13;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(450, 440);
		this.Name = "ContractorDialog";
		this.Text = "ContractorDialog";
		ArrangeRows();
		RegisterInput(this.groupPicker);
		RegisterInput(this.inHoldingCheckBox);
		this.ResumeLayout(false);
	}
}
