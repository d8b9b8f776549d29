/*
 * Edits one account record in a dialog built on DialogBase. The static Show methods construct it
 * in create or edit mode, prefill it from an EntryData, a ColumnDefinition template or a Folder,
 * and return the saved id when it closes with OK. On save, the fields go through the base
 * validation helpers, the port is parsed and the password text is hashed with SHA-1. A create or
 * update request then goes through DelegateBridge, and a failed result shows its description and
 * returns false. HasChanges compares each control against the original record.
 */
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// A dialog that allows the user to create or edit accounts.
/// </summary>
internal sealed class AccountEditorDialog : DialogBase
{
	/// <summary>
	/// Record being edited; null when built from a template or through ShowEdit and ShowNew.
	/// </summary>
	private EntryData _original;
	/// <summary>
	/// Set on each KeyDown in the port box and read by the KeyPress that follows, so control keys
	/// bypass the digit filter.
	/// </summary>
	private bool _editingKey;
	/// <summary>
	/// Stays -1 until SaveChanges succeeds; the Show methods hand it back as the out id.
	/// </summary>
	private int _savedId = -1;
	private IContainer components;
	private System.Windows.Forms.Label _labelName;
	private System.Windows.Forms.TextBox _textName;
	private System.Windows.Forms.Label _labelAddress;
	private System.Windows.Forms.TextBox _textAddress;
	private System.Windows.Forms.Label _labelPort;
	private System.Windows.Forms.TextBox _textPort;
	private System.Windows.Forms.Label _labelUserName;
	private System.Windows.Forms.TextBox _textUserName;
	private System.Windows.Forms.Label _labelPassword;
	private System.Windows.Forms.TextBox _textPassword;
	private System.Windows.Forms.CheckBox _checkEnabled;
	private System.Windows.Forms.Label _labelFolder;
	private ValuePicker _folderPicker;
	private System.Windows.Forms.Label _labelNotes;
	private System.Windows.Forms.TextBox _textNotes;

	/// <summary>
	/// SetEditMode runs before the designer code, and the controls are filled only after
	/// _InitializeComponent has created them. The enabled box defaults to checked and is then
	/// overwritten from the record in edit mode.
	/// </summary>
	private AccountEditorDialog(EntryData original, EditMode mode) : base()
	{
		_original = original;
		SetEditMode(mode);
		this._InitializeComponent();
		_textPassword.PasswordChar = '●';

		TitleText = UiText.AccountTitle();
		this.Text = TitleText;
		_checkEnabled.Checked = true;

		Load += new System.EventHandler(_Load);
		if (GetEditMode() == EditMode.Edit)
		{
			_textName.Text = _original.GetName();
			_folderPicker.SetSelectedId(_original.GetFolderId());
			_folderPicker.SetText(_original.GetFolderName());
			_textNotes.Text = _original.GetNotes();
			_textAddress.Text = _original.GetAddress();
			_textPort.Text = _original.GetPort().ToString();
			_textUserName.Text = _original.GetUserName();
			// The box starts empty because only a hash of its text is sent, so any typed text
			// counts as a change in HasChanges.
			_textPassword.Text = string.Empty;
			_checkEnabled.Checked = _original.GetEnabled();
		}
	}

	/// <summary>
	/// Template-based create fills name, folder and notes only, and unlike the other constructor
	/// leaves the enabled box unchecked.
	/// </summary>
	private AccountEditorDialog(ColumnDefinition template) : base()
	{
		_original = null;
		SetEditMode(EditMode.Create);
		this._InitializeComponent();
		_textPassword.PasswordChar = '●';

		TitleText = UiText.AccountTitle();
		this.Text = TitleText;

		Load += new System.EventHandler(_Load);
		_textName.Text = template.GetName();
		_folderPicker.SetSelectedId(template.GetFolderId());
		_folderPicker.SetText(template.GetFolderName());
		_textNotes.Text = template.GetNotes();
	}

	/// <summary>
	/// The port is compared as text, so typing "0080" against a stored 80 counts as a change.
	/// </summary>
	protected override bool HasChanges()
	{
		if (_textName.Text != _original.GetName())
			return true;
		if (_folderPicker.GetSelectedId() != _original.GetFolderId())
			return true;
		if (_textNotes.Text != _original.GetNotes())
			return true;
		if (_textAddress.Text != _original.GetAddress())
			return true;
		if (_textPort.Text != _original.GetPort().ToString())
			return true;
		if (_textUserName.Text != _original.GetUserName())
			return true;
		if (_textPassword.Text != string.Empty)
			return true;
		if (_checkEnabled.Checked != _original.GetEnabled())
			return true;
		return false;
	}

	private void _Load(object sender, EventArgs e)
	{
		ActiveControl = _textName;
	}

	private void _textPort_KeyDown(object sender, KeyEventArgs e)
	{
		_editingKey = AppContext.IsControlKey(e);
	}

	private void _textPort_KeyPress(object sender, KeyPressEventArgs e)
	{
		if (_editingKey)
			return;
		// Outside control keys, this rejects any character IsDecimalChar refuses, plus '.' and
		// ','. For example '5' passes and ',' is swallowed.
		if (!AppContext.IsDecimalChar(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',')
			e.Handled = true;
	}

	private bool _NameValidate()
	{
		return ValidateRequired(_textName, UiText.NameLabel());
	}

	private bool _AddressValidate()
	{
		return true;
	}

	private bool _PortValidate()
	{
		return ValidateNumber(_textPort, UiText.PortLabel());
	}

	private bool _UserNameValidate()
	{
		return true;
	}

	/// <summary>
	/// All four checks run without short-circuiting, so every field's error is collected in one
	/// pass. Their return values are ignored, and HasErrors decides the outcome after
	/// EndValidation.
	/// </summary>
	private bool _Validate()
	{
		if (!BeginValidation())
			return false;
		_NameValidate();
		_AddressValidate();
		_UserNameValidate();
		_PortValidate();
		if (!EndValidation())
			return false;
		return !HasErrors();
	}

	protected override bool SaveChanges()
	{
		if (!_Validate())
			return false;

		// If the text does not fit a ushort, TryParse leaves port at 0; for example "70000", which
		// MaxLength 7 allows, is sent as 0.
		ushort port;
		ushort.TryParse(_textPort.Text, out port);

		// The text is encoded as UTF-16 (Encoding.Unicode) before SHA-1 turns it into a 20-byte
		// hash.
		SHA1Managed sha = new SHA1Managed();
		byte[] passwordBytes = Encoding.Unicode.GetBytes(_textPassword.Text);
		byte[] passwordHash = sha.ComputeHash(passwordBytes);

		// On success the new record's id is taken from the result's target.
		if (GetEditMode() == EditMode.Create)
		{
			TypedValueField result = DelegateBridge.ConvertContactRecordToTypedValueField(new ContactRecord(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				_textName.Text,
				_folderPicker.GetSelectedId(),
				_textNotes.Text,
				null,
				_textAddress.Text,
				port,
				_textUserName.Text,
				passwordHash,
				_checkEnabled.Checked
			));

			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			_savedId = result.GetTarget().GetId();
			DataModified = false;
			return true;
		}

		// The update is keyed by the original id, which also becomes the saved id.
		if (GetEditMode() == EditMode.Edit)
		{
			ItemValue result = DelegateBridge.ConvertExtendedRecord3ToItemValue(new ExtendedRecord3(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				_original.GetId(),
				_textName.Text,
				_folderPicker.GetSelectedId(),
				_textNotes.Text,
				false,
				null,
				_textAddress.Text,
				port,
				_textUserName.Text,
				passwordHash,
				_checkEnabled.Checked
			));

			if (result.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			_savedId = _original.GetId();
			DataModified = false;
			return true;
		}

		// Reached only when the dialog is in neither create nor edit mode.
		return false;
	}

	/// <summary>
	/// Opens the item selector at the current folder. Nothing changes unless it reports a change,
	/// and a changed null result clears the folder.
	/// </summary>
	private void _folderPicker_BrowseRequested(object sender, EventArgs e)
	{
		bool changed = false;
		Folder folder = ItemSelectionForm.SelectItem(_folderPicker.GetSelectedId(), null, out changed);
		if (!changed)
			return;

		if (folder == null)
		{
			_folderPicker.SetSelectedId(null);
			_folderPicker.SetText(string.Empty);
			return;
		}
		_folderPicker.SetSelectedId(folder.GetId());
		_folderPicker.SetText(folder.GetName());
	}

	/// <summary>
	/// Opens an empty dialog in create mode, with the folder preselected when one is given. It
	/// returns true and the saved id only on OK; otherwise id stays -1.
	/// </summary>
	public static bool ShowEdit(Folder folder, out int id)
	{
		id = -1;
		using (AccountEditorDialog dialog = new AccountEditorDialog(null, EditMode.Create))
		{
			if (folder != null)
			{
				dialog._folderPicker.SetSelectedId(folder.GetId());
				dialog._folderPicker.SetText(folder.GetName());
			}
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				id = dialog._savedId;
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Create dialog prefilled from a template, with the same return rules as ShowEdit.
	/// </summary>
	public static bool ShowCreate(ColumnDefinition template, out int id)
	{
		id = -1;
		using (AccountEditorDialog dialog = new AccountEditorDialog(template))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				id = dialog._savedId;
				return true;
			}
		}
		return false;
	}

	public static bool ShowNew(out int id)
	{
		return ShowEdit(null, out id);
	}

	/// <summary>
	/// Loads the record by id first and shows the error if that fails. Otherwise it opens the
	/// record in edit mode and returns true only when the dialog closes with OK.
	/// </summary>
	public static bool ShowExisting(int id)
	{
		TemplateRecord2 result = DelegateBridge.ConvertDeleteRequest2ToTemplateRecord2(new DeleteRequest2(
			AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(),
			id));
		if (result.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(result.GetDescription());
			return false;
		}

		using (AccountEditorDialog dialog = new AccountEditorDialog(result.GetTemplate(), EditMode.Edit))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Sends a delete request for the original id, and only in edit mode, since a create dialog has
	/// no stored record.
	/// </summary>
	protected override void DeleteRecord()
	{
		if (GetEditMode() == EditMode.Edit)
		{
			DelegateBridge.ConvertDeleteRequest2ToKeyedTextEntry(new DeleteRequest2(
				AppContext.GetSession().GetLimit(),
				AppContext.GetSession().GetOwnerId(),
				_original.GetId()));
		}
	}

	/// <summary>
	/// Disposes the designer container before the base form.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void _InitializeComponent()
	{
		this._labelName = new System.Windows.Forms.Label();
		this._textName = new System.Windows.Forms.TextBox();
		this._labelFolder = new System.Windows.Forms.Label();
		this._folderPicker = new ValuePicker();
		this._labelNotes = new System.Windows.Forms.Label();
		this._textNotes = new System.Windows.Forms.TextBox();
		this._labelAddress = new System.Windows.Forms.Label();
		this._textAddress = new System.Windows.Forms.TextBox();
		this._labelPort = new System.Windows.Forms.Label();
		this._textPort = new System.Windows.Forms.TextBox();
		this._labelUserName = new System.Windows.Forms.Label();
		this._textUserName = new System.Windows.Forms.TextBox();
		this._labelPassword = new System.Windows.Forms.Label();
		this._textPassword = new System.Windows.Forms.TextBox();
		this._checkEnabled = new System.Windows.Forms.CheckBox();
		this.SuspendLayout();
		// 
		// layoutTable
		// 
		this.layoutTable.ColumnStyles[0].Width = 200F;
		// 
		// _labelName
		// 
		this._labelName.AutoSize = true;
		this._labelName.Name = ResourceStore.ResolveString(-415593820);
		this._labelName.Text = UiText.NameLabel() + ResourceStore.ResolveString(-415594195);
		this._labelName.Location = new System.Drawing.Point(135, 13);
		this._labelName.Size = new System.Drawing.Size(100, 23);
		// 
		// _textName
		// 
		this._textName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textName.Location = new System.Drawing.Point(5, 10);
		this._textName.Name = ResourceStore.ResolveString(-415591096);
		this._textName.Size = new System.Drawing.Size(137, 20);
		this._textName.TabIndex = 0;
		this._textName.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textName.MaxLength = 100;
		// 
		// _labelFolder
		// 
		this._labelFolder.AutoSize = true;
		this._labelFolder.Name = ResourceStore.ResolveString(-415591087);
		this._labelFolder.Text = UiText.FolderLabel();
		this._labelFolder.Location = new System.Drawing.Point(154, 43);
		this._labelFolder.Size = new System.Drawing.Size(100, 23);
		// 
		// _folderPicker
		// 
		this._folderPicker.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._folderPicker.Location = new System.Drawing.Point(5, 40);
		this._folderPicker.Name = ResourceStore.ResolveString(-415591155);
		this._folderPicker.Size = new System.Drawing.Size(70, 20);
		this._folderPicker.TabIndex = 1;
		this._folderPicker.AddValueChanged(new System.EventHandler(this.OnInputChanged));
		this._folderPicker.AddBrowseRequested(new System.EventHandler(this._folderPicker_BrowseRequested));
		// 
		// _labelAddress
		// 
		this._labelAddress.AutoSize = true;
		this._labelAddress.Name = ResourceStore.ResolveString(-415591122);
		this._labelAddress.Text = UiText.AddressLabel();
		this._labelAddress.Location = new System.Drawing.Point(68, 73);
		this._labelAddress.Size = new System.Drawing.Size(100, 23);
		// 
		// _textAddress
		// 
		this._textAddress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textAddress.Location = new System.Drawing.Point(5, 70);
		this._textAddress.Name = ResourceStore.ResolveString(-415591113);
		this._textAddress.Size = new System.Drawing.Size(137, 20);
		this._textAddress.TabIndex = 2;
		this._textAddress.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textAddress.MaxLength = 1000;
		// 
		// _labelPort
		// 
		this._labelPort.AutoSize = true;
		this._labelPort.Name = ResourceStore.ResolveString(-415590950);
		this._labelPort.Text = UiText.PortLabel();
		this._labelPort.Location = new System.Drawing.Point(123, 103);
		this._labelPort.Size = new System.Drawing.Size(100, 23);
		// 
		// _textPort
		// 
		this._textPort.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textPort.Location = new System.Drawing.Point(5, 100);
		this._textPort.Name = ResourceStore.ResolveString(-415590944);
		this._textPort.Size = new System.Drawing.Size(137, 20);
		this._textPort.TabIndex = 3;
		this._textPort.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textPort.MaxLength = 7;
		this._textPort.KeyDown += new System.Windows.Forms.KeyEventHandler(this._textPort_KeyDown);
		this._textPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this._textPort_KeyPress);
		// 
		// _labelUserName
		// 
		this._labelUserName.AutoSize = true;
		this._labelUserName.Name = ResourceStore.ResolveString(-415591032);
		this._labelUserName.Text = UiText.UserNameLabel();
		this._labelUserName.Location = new System.Drawing.Point(5, 133);
		this._labelUserName.Size = new System.Drawing.Size(100, 23);
		// 
		// _textUserName
		// 
		this._textUserName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textUserName.Location = new System.Drawing.Point(5, 130);
		this._textUserName.Name = ResourceStore.ResolveString(-415591022);
		this._textUserName.Size = new System.Drawing.Size(137, 20);
		this._textUserName.TabIndex = 4;
		this._textUserName.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textUserName.MaxLength = 100;
		// 
		// _labelPassword
		// 
		this._labelPassword.AutoSize = true;
		this._labelPassword.Name = ResourceStore.ResolveString(-415590986);
		this._labelPassword.Text = UiText.PasswordLabel();
		this._labelPassword.Location = new System.Drawing.Point(77, 163);
		this._labelPassword.Size = new System.Drawing.Size(100, 23);
		// 
		// _textPassword
		// 
		this._textPassword.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textPassword.Location = new System.Drawing.Point(5, 160);
		this._textPassword.Name = ResourceStore.ResolveString(-415591340);
		this._textPassword.Size = new System.Drawing.Size(137, 20);
		this._textPassword.TabIndex = 5;
		this._textPassword.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textPassword.MaxLength = 100;
		// 
		// _checkEnabled
		// 
		this._checkEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._checkEnabled.Location = new System.Drawing.Point(5, 190);
		this._checkEnabled.Name = ResourceStore.ResolveString(-415591308);
		this._checkEnabled.TabIndex = 6;
		this._checkEnabled.Text = UiText.EnabledLabel();
		this._checkEnabled.CheckedChanged += new System.EventHandler(this.OnInputChanged);
		// 
		// _labelNotes
		// 
		this._labelNotes.AutoSize = true;
		this._labelNotes.Name = ResourceStore.ResolveString(-415594104);
		this._labelNotes.Text = UiText.NotesLabel();
		this._labelNotes.Location = new System.Drawing.Point(119, 223);
		this._labelNotes.Size = new System.Drawing.Size(100, 23);
		// 
		// _textNotes
		// 
		this._textNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this._textNotes.Location = new System.Drawing.Point(5, 220);
		this._textNotes.Name = ResourceStore.ResolveString(-415594085);
		this._textNotes.Size = new System.Drawing.Size(137, 45);
		this._textNotes.TabIndex = 7;
		this._textNotes.TextChanged += new System.EventHandler(this.OnInputChanged);
		this._textNotes.MaxLength = 1024;
		this._textNotes.Multiline = true;
		// 
		// AccountEditorDialog
		// 
		this.labelPanel.Controls.Add(this._labelName);
		this.inputPanel.Controls.Add(this._textName);
		this.labelPanel.Controls.Add(this._labelAddress);
		this.inputPanel.Controls.Add(this._textAddress);
		this.labelPanel.Controls.Add(this._labelPort);
		this.inputPanel.Controls.Add(this._textPort);
		this.labelPanel.Controls.Add(this._labelUserName);
		this.inputPanel.Controls.Add(this._textUserName);
		this.labelPanel.Controls.Add(this._labelPassword);
		this.inputPanel.Controls.Add(this._textPassword);
		this.inputPanel.Controls.Add(this._checkEnabled);
		this.labelPanel.Controls.Add(this._labelFolder);
		this.inputPanel.Controls.Add(this._folderPicker);
		this.labelPanel.Controls.Add(this._labelNotes);
		this.inputPanel.Controls.Add(this._textNotes);
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		okButton.TabIndex = 8;
		cancelButton.TabIndex = 9;
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(450, 325);
		this.Name = ResourceStore.ResolveString(-415591400);
		this.Text = ResourceStore.ResolveString(-415591400);
		ArrangeRows();
		RegisterInput(this._textName);
		RegisterInput(this._textName);
		RegisterInput(this._textAddress);
		RegisterInput(this._textPort);
		RegisterInput(this._textUserName);
		RegisterInput(this._textPassword);
		RegisterInput(this._checkEnabled);
		RegisterInput(this._textNotes);
		this.ResumeLayout(false);
		RegisterInput(this._folderPicker);
	}

	#endregion
}
