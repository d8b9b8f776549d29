/*
 * Modal dialog for creating or editing a group record with a name, an accountant chosen through a
 * picker, and a description. The static Show methods build the form, optionally prefill it from a
 * folder node, a ProfileEntry or a record fetched by id, show it modally and dispose it.
 * SaveChanges, an override of the base dialog, runs validation and then sends a create or update
 * request through DelegateBridge depending on the edit mode. It stores the resulting group id in
 * m_nFMAGroupId, which the Add and profile dialogs return through their out parameter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class EditEntryForm : DialogBase
{

	/// <summary>
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components;

	/// <summary>
	/// Group being edited; null in Create mode, set from the fetched record in Edit mode.
	/// </summary>
	private ComplexInfo m_FmaGroup;
	/// <summary>
	/// Id of the saved group: -1 until SaveChanges succeeds, then the id returned by the create
	/// call or the edited group's own id.
	/// </summary>
	private int m_nFMAGroupId = -1;
	/// <summary>
	/// Stays null unless ShowEditDialog sets it from the profile entry; it is sent only with the
	/// create request.
	/// </summary>
	private int? m_nContactId = null;

	private System.Windows.Forms.Label lblName;
	private System.Windows.Forms.TextBox txtName;
	private System.Windows.Forms.Label lblAccountant;
	private ValuePicker txtAccountantId;
	private System.Windows.Forms.Label lblDescription;
	private System.Windows.Forms.TextBox txtDescription;

	#region Private Methods

	/// <summary>
	/// Field values are copied only after InitializeComponent, since the controls do not exist
	/// before it; Create mode leaves them as built.
	/// </summary>
	private EditEntryForm(ComplexInfo item, EditMode editMode)
	{
		this.m_FmaGroup = item;
		SetEditMode(editMode);

		InitializeComponent();

		TitleText = UiText.GetFmaGroupTitle();
		this.Text = TitleText;
		AssignControlsEvent();

		Load += new EventHandler(FMAGroupForm_Load);

		if (GetEditMode() == EditMode.Edit)
		{
			this.txtName.Text = m_FmaGroup.GetGroupName();
			this.txtAccountantId.SetSelectedId(m_FmaGroup.GetAccountantId());
			this.txtAccountantId.SetText(m_FmaGroup.GetAccountantName());
			this.txtDescription.Text = m_FmaGroup.GetDescription();
		}
	}

	/// <summary>
	/// Always opens in Create mode with no stored group, prefilling the fields from the profile:
	/// name to the name box, level to the picker id, email to the picker text and phone to the
	/// description.
	/// </summary>
	private EditEntryForm(ProfileEntry item)
	{
		m_FmaGroup = null;
		SetEditMode(EditMode.Create);

		InitializeComponent();

		TitleText = UiText.GetFmaGroupTitle();
		this.Text = TitleText;
		AssignControlsEvent();

		Load += new EventHandler(FMAGroupForm_Load);
		this.txtName.Text = item.GetName();
		this.txtAccountantId.SetSelectedId(item.GetLevel());
		this.txtAccountantId.SetText(item.GetEmail());
		this.txtDescription.Text = item.GetPhone();
	}

	protected override bool HasChanges()
	{
		if (this.txtName.Text != m_FmaGroup.GetGroupName())
			return true;

		// Nullable comparison: two nulls count as equal, while null against a value or two
		// different values count as a change.
		int? id = this.txtAccountantId.GetSelectedId();
		int? prid = m_FmaGroup.GetAccountantId();
		if (id != prid || id.HasValue != prid.HasValue)
			return true;

		if (this.txtDescription.Text != m_FmaGroup.GetDescription())
			return true;

		return false;
	}

	private void FMAGroupForm_Load(object sender, EventArgs e)
	{
		// Puts initial focus on the name box when the dialog opens.
		this.ActiveControl = this.txtName;
	}

	private bool ValidateData()
	{
		if (!ValidateRequired(this.txtName, UiText.GetGroupNameLabel()))
			return false;
		return true;
	}

	private bool CheckDuplicateGroupName()
	{

		return true;
	}

	private bool CheckData()
	{

		return true;
	}

	/// <summary>
	/// The BeginValidation/EndValidation pair brackets the checks; only HasErrors decides the
	/// result, not the check return values.
	/// </summary>
	private bool ValidateDataAndServer()
	{
		if (!BeginValidation()) return false;

		//do general validatyion
		ValidateData();
		//do logical validatyion
		CheckData();
		CheckDuplicateGroupName();

		//back to exit
		if (!EndValidation()) return false;
		if (HasErrors()) return false;
		return true;
	}

	private void txtAccountantId_ValidSelection(object sender, EventArgs e)
	{
		bool isVisible = false;
		// Opens the selector starting from the current id; the picker is only updated when
		// isVisible comes back true, otherwise it keeps its value. A null item clears the picker,
		// any other item supplies its id and name.
		FolderNode item = ItemSelectorForm.SelectItem(txtAccountantId.GetSelectedId(), null,
			out isVisible);
		if (isVisible)
		{
			if (item == null)
			{
				txtAccountantId.SetSelectedId(null);
				txtAccountantId.SetText(string.Empty);
			}
			else
			{
				txtAccountantId.SetSelectedId(item.GetNodeId());
				txtAccountantId.SetText(item.GetNodeName());
			}
		}
	}

	private void AssignControlsEvent()
	{
	}
	#endregion Private Methods

	#region Public Methods
	/// <summary>
	/// Builds a Create-mode dialog, prefilling the accountant from node when given. Returns true
	/// and the new id only when the dialog closes with OK; the form is disposed either way.
	/// </summary>
	public static bool ShowAddDialog(FolderNode node, out int nNewFMAGroupId)
	{
		nNewFMAGroupId = -1;
		EditEntryForm frm = new EditEntryForm(null, EditMode.Create);
		try
		{
			if (node != null)
			{
				frm.txtAccountantId.SetSelectedId(node.GetNodeId());
				frm.txtAccountantId.SetText(node.GetNodeName());
			}
			if (frm.ShowDialog() == DialogResult.OK)
			{
				nNewFMAGroupId = frm.m_nFMAGroupId;
				return true;
			}
		}
		finally
		{
			frm.Dispose();
		}
		return false;
	}

	public static bool ShowEditDialog(ProfileEntry contactInfo, out int nNewFMAGroupId)
	{
		nNewFMAGroupId = -1;
		EditEntryForm frm = new EditEntryForm(contactInfo);
		try
		{
			// The contact id must be set before ShowDialog so the create request in SaveChanges
			// carries it.
			frm.m_nContactId = contactInfo.GetIdentifier2();
			if (frm.ShowDialog() == DialogResult.OK)
			{
				nNewFMAGroupId = frm.m_nFMAGroupId;
				return true;
			}
		}
		finally
		{
			frm.Dispose();
		}
		return false;
	}

	public static bool ShowNewDialog(out int nNewFMAGroupId)
	{
		// Same as ShowAddDialog with no node to prefill.
		return ShowAddDialog(null, out nNewFMAGroupId);
	}

	public static bool ShowEditById(int nFMAGroupId)
	{
		// Loads the record first; on failure the error is shown and no dialog opens.
		ComplexResult res = DelegateBridge.ConvertSequencedRecordToComplexResult(
			new SequencedRecord(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				nFMAGroupId));
		if (res.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(res.GetDescription());
			return false;
		}

		EditEntryForm frm = new EditEntryForm(res.GetDetails(), EditMode.Edit);
		try
		{
			if (frm.ShowDialog() == DialogResult.OK)
			{
				return true;
			}
		}
		finally
		{
			frm.Dispose();
		}
		return false;
	}
	#endregion Public Methods

	#region Override Methods

	/// <summary>
	/// Add stores the id returned by the service; Update keeps the existing id. DataModified
	/// is cleared after a save so the saved values are not flagged as unsaved changes.
	/// </summary>
	protected override bool SaveChanges()
	{
		if (!ValidateDataAndServer()) return false;

		if (GetEditMode() == EditMode.Create)
		{
			TargetedMessage res = DelegateBridge.ConvertConfigRequest2ToTargetedMessage(new ConfigRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), txtName.Text,
				txtAccountantId.GetSelectedId(), txtDescription.Text, m_nContactId));
			if (res.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(res.GetDescription());
				return false;
			}
			m_nFMAGroupId = res.GetTarget().GetRowIndex();
			DataModified = false;
			return true;
		}
		else if (GetEditMode() == EditMode.Edit)
		{
			StatusResult res = DelegateBridge.ConvertTransferRequest3ToStatusResult(new TransferRequest3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(),
				m_FmaGroup.GetGroupId().Value, txtName.Text, txtAccountantId.GetSelectedId(), txtDescription.Text));
			if (res.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(res.GetDescription());
				return false;
			}
			m_nFMAGroupId = m_FmaGroup.GetGroupId().Value;
			DataModified = false;
			return true;
		}
		// Reached only for a mode other than Create or Edit, which saves nothing.
		return false;
	}

	protected override void DeleteRecord()
	{
		// Only an existing group in Edit mode has a request sent; in Create mode nothing happens.
		if (GetEditMode() == EditMode.Edit)
		{
			DelegateBridge.ConvertSequencedRecordToKeyedTextEntry(new SequencedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), m_FmaGroup.GetGroupId().Value));
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#endregion Override Methods

	#region Window Forms Designer Generated Code
	/// <summary>
	/// Each label goes into labelPanel and each input into inputPanel in matching order before
	/// ArrangeRows is called; all three inputs report edits through OnInputChanged and are
	/// registered with RegisterInput.
	/// </summary>
	private void InitializeComponent()
	{
		this.lblName = new System.Windows.Forms.Label();
		this.txtName = new System.Windows.Forms.TextBox();
		this.lblAccountant = new System.Windows.Forms.Label();
		this.txtAccountantId = new ValuePicker();
		this.lblDescription = new System.Windows.Forms.Label();
		this.txtDescription = new System.Windows.Forms.TextBox();
		this.SuspendLayout();
		// 
		// Dialogs base class
		// 
		this.layoutTable.ColumnStyles[0].Width = 107F;

		// 
		// lblName
		// 
		this.lblName.AutoSize = true;
		this.lblName.Name = "lblName";
		this.lblName.Text = UiText.GetGroupNameLabel() + ":";
		this.lblName.Location = new System.Drawing.Point(5, 13);
		this.lblName.Size = new System.Drawing.Size(100, 23);
		// 
		// txtName
		// 
		this.txtName.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
			| System.Windows.Forms.AnchorStyles.Right;
		this.txtName.Location = new System.Drawing.Point(5, 10);
		this.txtName.Name = "txtName";
		this.txtName.Size = new System.Drawing.Size(84, 20);
		this.txtName.TabIndex = 0;
		this.txtName.TextChanged += new System.EventHandler(this.OnInputChanged);
		this.txtName.MaxLength = 100;
		// 
		// lblAccountant
		// 
		this.lblAccountant.AutoSize = true;
		this.lblAccountant.Name = "lblAccountant";
		this.lblAccountant.Text = UiText.GetAccountantNameLabel();
		this.lblAccountant.Location = new System.Drawing.Point(60, 43);
		this.lblAccountant.Size = new System.Drawing.Size(100, 23);
		// 
		// txtAccountantId
		// 
		this.txtAccountantId.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
			| System.Windows.Forms.AnchorStyles.Right;
		this.txtAccountantId.Location = new System.Drawing.Point(5, 40);
		this.txtAccountantId.Name = "txtAccountantId";
		this.txtAccountantId.Size = new System.Drawing.Size(84, 20);
		this.txtAccountantId.TabIndex = 1;
		this.txtAccountantId.AddValueChanged(new System.EventHandler(this.OnInputChanged));
		this.txtAccountantId.AddBrowseRequested(new System.EventHandler(this.txtAccountantId_ValidSelection));
		// 
		// lblDescription
		// 
		this.lblDescription.AutoSize = true;
		this.lblDescription.Name = "lblDescription";
		this.lblDescription.Text = UiText.GetDescriptionLabel();
		this.lblDescription.Location = new System.Drawing.Point(25, 73);
		this.lblDescription.Size = new System.Drawing.Size(100, 23);
		// 
		// txtDescription
		// 
		this.txtDescription.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left
			| System.Windows.Forms.AnchorStyles.Right;
		this.txtDescription.Location = new System.Drawing.Point(5, 70);
		this.txtDescription.Name = "txtDescription";
		this.txtDescription.Size = new System.Drawing.Size(84, 45);
		this.txtDescription.TabIndex = 3;
		this.txtDescription.TextChanged += new System.EventHandler(this.OnInputChanged);
		this.txtDescription.MaxLength = 1024;
		this.txtDescription.Multiline = true;
		// 
		// Dialogs base class
		// 

		this.labelPanel.Controls.Add(this.lblName);
		this.inputPanel.Controls.Add(this.txtName);
		this.labelPanel.Controls.Add(this.lblAccountant);
		this.inputPanel.Controls.Add(this.txtAccountantId);
		this.labelPanel.Controls.Add(this.lblDescription);
		this.inputPanel.Controls.Add(this.txtDescription);
		// 
		// EditEntryForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.okButton.TabIndex = 4;
		this.cancelButton.TabIndex = 5;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(450, 175);
		this.Name = "FMAGroupForm";
		this.Text = "FMAGroupForm";
		ArrangeRows();
		RegisterInput(this.txtName);
		RegisterInput(this.txtAccountantId);
		RegisterInput(this.txtDescription);
		
		this.ResumeLayout(false);
	}
	#endregion Window Forms Designer Generated Code
}
