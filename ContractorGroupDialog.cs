using System;
using System.Windows.Forms;

/// <summary>
/// Dialog for adding or editing a contractor group (name and parent group); the static Show
/// methods create, show and dispose it and report the saved group id. An edited group is locked
/// while it is loaded and released when the dialog closes.
/// </summary>
internal sealed class ContractorGroupDialog : DialogBase
{
	private System.ComponentModel.IContainer components;

	private NoteRecord group;
	/// <summary>
	/// Stays -1 until a save succeeds.
	/// </summary>
	private int savedId = -1;

	private System.Windows.Forms.Label nameLabel;
	private System.Windows.Forms.TextBox nameTextBox;
	private System.Windows.Forms.Label parentLabel;
	private ValuePicker parentPicker;

	/// <summary>
	/// Fields are filled from the group only in Edit mode, so Create mode accepts a null group.
	/// </summary>
	private ContractorGroupDialog(NoteRecord group, EditMode mode)
	{
		this.group = group;
		SetEditMode(mode);
		InitializeComponent();

		TitleText = UiText.ContractorGroupTitle();
		this.Text = TitleText;

		Load += (sender, e) => { this.ActiveControl = nameTextBox; };

		if (GetEditMode() == EditMode.Edit)
		{
			nameTextBox.Text = group.GetText();
			parentPicker.SetSelectedId(group.GetLimit());
			parentPicker.SetText(group.GetNote());
		}
	}

	protected override bool HasChanges()
	{
		if (nameTextBox.Text != group.GetText())
			return true;
		if (parentPicker.GetSelectedId() != group.GetLimit())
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
			WriteResponse result = DelegateBridge.ConvertIdentityInsertRequestToWriteResponse(new IdentityInsertRequest(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), nameTextBox.Text, parentPicker.GetSelectedId(), null));
			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			savedId = result.GetGroup().GetOrdinal();
			DataModified = false;
			return true;
		}
		if (GetEditMode() == EditMode.Edit)
		{
			SingleItemEntry result = DelegateBridge.ConvertReadRequestToSingleItemEntry(new ReadRequest(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), group.GetSequence(), nameTextBox.Text, parentPicker.GetSelectedId(), false, null));
			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			savedId = group.GetSequence();
			DataModified = false;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the parent among the contractor groups; the edited group itself is left out of the
	/// list. A shown picker with nothing picked clears the parent.
	/// </summary>
	private void OnParentBrowse(object sender, EventArgs e)
	{
		bool selected = false;
		int? excludedId = null;
		if (group != null)
			excludedId = group.GetSequence();
		NavigationNode parent = DrataTra.ItemListForm.SelectItem(parentPicker.GetSelectedId(), excludedId, out selected);
		if (!selected)
			return;
		if (parent == null)
		{
			parentPicker.SetSelectedId(null);
			parentPicker.SetText(string.Empty);
			return;
		}
		parentPicker.SetSelectedId(parent.GetId());
		parentPicker.SetText(parent.GetTitle());
	}

	/// <summary>
	/// Adds a group under parent (at the root when parent is null); id is -1 unless it was saved.
	/// </summary>
	public static bool ShowNew(NavigationNode parent, out int id)
	{
		id = -1;
		using (ContractorGroupDialog dialog = new ContractorGroupDialog(null, EditMode.Create))
		{
			if (parent != null)
			{
				dialog.parentPicker.SetSelectedId(parent.GetId());
				dialog.parentPicker.SetText(parent.GetTitle());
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
	/// Locks and loads the group first; if that fails, the error is shown and no dialog opens.
	/// </summary>
	public static bool ShowById(int id)
	{
		ReferenceRecord4 result = DelegateBridge.ConvertBinaryBlobItemToReferenceRecord4(new BinaryBlobItem(AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(), id));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return false;
		}
		using (ContractorGroupDialog dialog = new ContractorGroupDialog((NoteRecord)result.Content, EditMode.Edit))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Releases the lock of an edited group; a new group holds none.
	/// </summary>
	protected override void DeleteRecord()
	{
		if (GetEditMode() == EditMode.Edit)
		{
			DelegateBridge.ConvertBinaryBlobItemToKeyedTextEntry(new BinaryBlobItem(AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(), group.GetSequence()));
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

	private void InitializeComponent()
	{
		this.nameLabel = new System.Windows.Forms.Label();
		this.nameTextBox = new System.Windows.Forms.TextBox();
		this.parentLabel = new System.Windows.Forms.Label();
		this.parentPicker = new ValuePicker();
		this.SuspendLayout();
		//
		// layoutTable
		//
		this.layoutTable.ColumnStyles[0].Width = 107F;
		//
		// nameLabel
		//
		this.nameLabel.AutoSize = true;
		this.nameLabel.Name = "nameLabel";
		this.nameLabel.Text = UiText.Name() + ":";
		this.nameLabel.Location = new System.Drawing.Point(5, 13);
		this.nameLabel.Size = new System.Drawing.Size(100, 23);
		//
		// nameTextBox
		//
		this.nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.nameTextBox.Location = new System.Drawing.Point(5, 10);
		this.nameTextBox.Name = "nameTextBox";
		this.nameTextBox.Size = new System.Drawing.Size(137, 20);
		this.nameTextBox.TabIndex = 0;
		this.nameTextBox.TextChanged += new System.EventHandler(this.OnInputChanged);
		this.nameTextBox.MaxLength = 100;
		//
		// parentLabel
		//
		this.parentLabel.AutoSize = true;
		this.parentLabel.Name = "parentLabel";
		this.parentLabel.Text = UiText.ParentGroupLabel();
		this.parentLabel.Location = new System.Drawing.Point(5, 43);
		this.parentLabel.Size = new System.Drawing.Size(100, 23);
		//
		// parentPicker
		//
		this.parentPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.parentPicker.Location = new System.Drawing.Point(5, 40);
		this.parentPicker.Name = "parentPicker";
		this.parentPicker.Size = new System.Drawing.Size(137, 20);
		this.parentPicker.TabIndex = 1;
		this.parentPicker.AddValueChanged(new System.EventHandler(this.OnInputChanged));
		this.parentPicker.AddBrowseRequested(new System.EventHandler(this.OnParentBrowse));
		//
		// labelPanel / inputPanel
		//
		this.labelPanel.Controls.Add(this.nameLabel);
		this.inputPanel.Controls.Add(this.nameTextBox);
		this.labelPanel.Controls.Add(this.parentLabel);
		this.inputPanel.Controls.Add(this.parentPicker);
		//
		// ContractorGroupDialog
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.okButton.TabIndex = 2;
		this.cancelButton.TabIndex = 3;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(450, 125);
		this.Name = "ContractorGroupDialog";
		this.Text = "ContractorGroupDialog";
		ArrangeRows();
		RegisterInput(this.nameTextBox);
		RegisterInput(this.parentPicker);
		this.ResumeLayout(false);
	}
}
