/*
 * Modal dialog for creating or editing one entry with a name, an optional group, an optional
 * contractor and notes. Static entry points build the form empty, preset from a parent group,
 * prefilled from a report row, or loaded by id. Each one shows the form modally and disposes it.
 * SaveChanges validates, sends an add or modify request through DelegateBridge and keeps the
 * resulting id in resultId for the caller. The two picker browse buttons open selection dialogs
 * and copy the chosen id and name back into the pickers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DrataTra {
	internal sealed class EntryEditForm : DialogBase {
		private ConfigRecord record;
		/// <summary>
		/// Stays -1 until a save succeeds; the static entry points read it only after the dialog
		/// returns OK.
		/// </summary>
		private int resultId = -1;
		private IContainer components;
		private Label nameLabel;
		private TextBox nameTextBox;
		private Label groupLabel;
		private ValuePicker groupPicker;
		private Label contractorLabel;
		private ValuePicker contractorPicker;
		private Label notesLabel;
		private TextBox notesTextBox;

		/// <summary>
		/// Fields are filled only in Edit mode, and only after InitializeComponent, because the
		/// controls are created there. Filling them can raise the change handlers that
		/// InitializeComponent wires up.
		/// </summary>
		private EntryEditForm(ConfigRecord record, EditMode mode) {
			this.record = record;
			SetEditMode(mode);
			InitializeComponent();
			TitleText = UiText.EntryEditTitle();
			Text = TitleText;
			InitializeExtras();
			base.Load += new EventHandler(HandleLoad);
			if (GetEditMode() == EditMode.Edit) {
				nameTextBox.Text = this.record.GetTitle();
				groupPicker.SetSelectedId(this.record.GetGroupId());
				groupPicker.SetText(this.record.GetGroupName());
				contractorPicker.SetSelectedId(this.record.GetContractorId());
				contractorPicker.SetText(this.record.GetContractorName());
				notesTextBox.Text = this.record.GetNotes();
			}
		}

		/// <summary>
		/// Builds a Create-mode form prefilled from a report row, so saving adds a new entry. The
		/// row's parent id and summary fill the group picker, its sequence and caption fill the
		/// contractor picker, and its path fills the notes.
		/// </summary>
		private EntryEditForm(ReportRow row) {
			record = null;
			SetEditMode(EditMode.Create);
			InitializeComponent();
			TitleText = UiText.EntryEditTitle();
			Text = TitleText;
			InitializeExtras();
			base.Load += new EventHandler(HandleLoad);
			nameTextBox.Text = row.GetTitle();
			groupPicker.SetSelectedId(row.GetParentId());
			groupPicker.SetText(row.GetSummary());
			contractorPicker.SetSelectedId(row.GetSequence());
			contractorPicker.SetText(row.GetCaption());
			notesTextBox.Text = row.GetPath();
		}

		/// <summary>
		/// A nullable id counts as changed when the values differ or only one side has a value. For
		/// example, null against 0 gives 0 for both from GetValueOrDefault, but HasValue differs,
		/// so it is a change.
		/// </summary>
		protected override bool HasChanges() {
			if (nameTextBox.Text != record.GetTitle()) {
				return true;
			}
			int? currentGroup = groupPicker.GetSelectedId();
			int? savedGroup = record.GetGroupId();
			if (currentGroup.GetValueOrDefault() != savedGroup.GetValueOrDefault() || (currentGroup.HasValue != savedGroup.HasValue)) {
				return true;
			}
			int? currentContractor = contractorPicker.GetSelectedId();
			int? savedContractor = record.GetContractorId();
			if (currentContractor.GetValueOrDefault() != savedContractor.GetValueOrDefault() || (currentContractor.HasValue != savedContractor.HasValue)) {
				return true;
			}
			if (notesTextBox.Text != record.GetNotes()) {
				return true;
			}
			return false;
		}

		private void HandleLoad(object sender, EventArgs e) {
			base.ActiveControl = nameTextBox;
		}

		/// <summary>
		/// The result is not used by ValidateAll; the outcome is read back later through EndValidation and
		/// HasErrors.
		/// </summary>
		private bool ValidateName() {
			return ValidateRequired(nameTextBox, UiText.ProjectNameLabel());
		}

		private bool ValidateGroup() {
			return true;
		}

		private bool ValidateContractor() {
			return true;
		}

		private bool ValidateNotes() {
			return true;
		}

		/// <summary>
		/// The checks run between BeginValidation and EndValidation, and HasErrors alone decides
		/// the outcome. Group, contractor and notes always return true, so only the required-name
		/// check can add an error.
		/// </summary>
		private bool ValidateAll() {
			if (!BeginValidation()) {
				return false;
			}
			ValidateName();
			ValidateGroup();
			ValidateContractor();
			ValidateNotes();
			if (!EndValidation()) {
				return false;
			}
			return !HasErrors();
		}

		/// <summary>
		/// On success stores the new or edited id for the caller and clears DataModified. Any nonzero status
		/// is shown and keeps the dialog open.
		/// </summary>
		protected override bool SaveChanges() {
			if (!ValidateAll()) {
				return false;
			}
			if (GetEditMode() == EditMode.Create) {
				// In Create mode the new id is taken from GetCount on the returned reference.
				ReferenceEntry2 added = DelegateBridge.ConvertAddRequest2ToReferenceEntry2(new AddRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), nameTextBox.Text, groupPicker.GetSelectedId(), contractorPicker.GetSelectedId(), notesTextBox.Text, null));
				if (added.GetMode() != ResultCode.Success) {
					AppContext.ShowError(added.GetDescription());
					return false;
				}
				resultId = added.GetReference().GetCount();
				DataModified = false;
				return true;
			}
			if (GetEditMode() == EditMode.Edit) {
				ModifyResult updated = DelegateBridge.ConvertModifyRequestToResult(new ModifyRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId(), nameTextBox.Text, groupPicker.GetSelectedId(), contractorPicker.GetSelectedId(), notesTextBox.Text, false, null));
				if (updated.GetMode() != ResultCode.Success) {
					AppContext.ShowError(updated.GetDescription());
					return false;
				}
				// Edit mode reuses the record's own id as the result.
				resultId = record.GetId();
				DataModified = false;
				return true;
			}
			// Any mode other than Create or Edit saves nothing and reports failure.
			return false;
		}

		private void OnGroupBrowse(object sender, EventArgs e) {
			bool selected = false;
			// The picker changes only when selected comes back true. A true selection with a null
			// node clears both the id and the text.
			TreeNode2 node = SelectionGridForm.Select(groupPicker.GetSelectedId(), null, out selected);
			if (selected) {
				if (node == null) {
					groupPicker.SetSelectedId(null);
					groupPicker.SetText(string.Empty);
					return;
				}
				groupPicker.SetSelectedId(node.GetId());
				groupPicker.SetText(node.GetName());
			}
		}

		private void OnContractorBrowse(object sender, EventArgs e) {
			bool selected = false;
			// Follows the same pattern as the group browse: nothing changes unless selected is
			// true, and a null choice clears the picker.
			AccountChoice choice = ContractorForm.SelectItem(contractorPicker.GetSelectedId(), null, out selected);
			if (selected) {
				if (choice == null) {
					contractorPicker.SetSelectedId(null);
					contractorPicker.SetText(string.Empty);
					return;
				}
				contractorPicker.SetSelectedId(choice.GetId());
				contractorPicker.SetText(choice.GetName());
			}
		}

		/// <summary>
		/// Opens a Create-mode dialog, with the group optionally preset from parent. id stays -1
		/// unless the dialog closes with OK, and the form is disposed on every path.
		/// </summary>
		public static bool EditOrCreate(TreeNode2 parent, out int id) {
			id = -1;
			EntryEditForm form = new EntryEditForm(null, EditMode.Create);
			try {
				if (parent != null) {
					form.groupPicker.SetSelectedId(parent.GetId());
					form.groupPicker.SetText(parent.GetName());
				}
				if (form.ShowDialog() == DialogResult.OK) {
					id = form.resultId;
					return true;
				}
			} finally {
				form.Dispose();
			}
			return false;
		}

		/// <summary>
		/// Shows a form prefilled from the report row. On OK it returns the id of the newly created
		/// entry.
		/// </summary>
		public static bool ShowExisting(ReportRow row, out int id) {
			id = -1;
			EntryEditForm form = new EntryEditForm(row);
			try {
				if (form.ShowDialog() == DialogResult.OK) {
					id = form.resultId;
					return true;
				}
			} finally {
				form.Dispose();
			}
			return false;
		}

		public static bool ShowNew(out int id) {
			return EditOrCreate(null, out id);
		}

		/// <summary>
		/// Loads the record by id first. If the status is not Success, the error is shown and no
		/// dialog opens. Unlike the other entry points, this one hands back no id.
		/// </summary>
		public static bool ShowById(int id) {
			SingleResult result = DelegateBridge.ConvertRecordIdRequestToSingleResult(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), id));
			if (result.GetMode() != ResultCode.Success) {
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			EntryEditForm form = new EntryEditForm(result.GetValue(), EditMode.Edit);
			try {
				if (form.ShowDialog() == DialogResult.OK) {
					return true;
				}
			} finally {
				form.Dispose();
			}
			return false;
		}

		/// <summary>
		/// Only Edit mode has a stored record id to send, so in Create mode this does nothing.
		/// </summary>
		protected override void DeleteRecord() {
			if (GetEditMode() == EditMode.Edit) {
				DelegateBridge.ConvertRecordIdRequestToKeyedTextEntry(new RecordIdRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId()));
			}
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds four label and input pairs, adding labels to labelPanel and inputs to inputPanel
		/// in row order. ArrangeRows then lays them out, and RegisterInput ties each input to the
		/// base dialog. The name is capped at 100 characters and the notes at 1024.
		/// </summary>
		private void InitializeComponent() {
			nameLabel = new Label();
			nameTextBox = new TextBox();
			groupLabel = new Label();
			groupPicker = new ValuePicker();
			contractorLabel = new Label();
			contractorPicker = new ValuePicker();
			notesLabel = new Label();
			notesTextBox = new TextBox();
			SuspendLayout();
			layoutTable.ColumnStyles[0].Width = 115f;
			nameLabel.AutoSize = true;
			nameLabel.Name = ResourceStore.ResolveString(-415537487);
			nameLabel.Text = UiText.ProjectNameLabel() + ResourceStore.ResolveString(-415594195);
			nameLabel.Location = new Point(5, 13);
			nameLabel.Size = new Size(100, 23);
			nameTextBox.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			nameTextBox.Location = new Point(5, 10);
			nameTextBox.Name = ResourceStore.ResolveString(-415538859);
			nameTextBox.Size = new Size(84, 20);
			nameTextBox.TabIndex = 0;
			nameTextBox.TextChanged += new EventHandler(OnInputChanged);
			nameTextBox.MaxLength = 100;
			groupLabel.AutoSize = true;
			groupLabel.Name = ResourceStore.ResolveString(-415538818);
			groupLabel.Text = UiText.GroupLabel();
			groupLabel.Location = new Point(68, 43);
			groupLabel.Size = new Size(100, 23);
			groupPicker.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			groupPicker.Location = new Point(5, 40);
			groupPicker.Name = ResourceStore.ResolveString(-415538918);
			groupPicker.Size = new Size(84, 20);
			groupPicker.TabIndex = 1;
			groupPicker.AddValueChanged(new EventHandler(OnInputChanged));
			groupPicker.AddBrowseRequested(new EventHandler(OnGroupBrowse));
			contractorLabel.AutoSize = true;
			contractorLabel.Name = ResourceStore.ResolveString(-415538818);
			contractorLabel.Text = UiText.ContractorHeader();
			contractorLabel.Location = new Point(45, 73);
			contractorLabel.Size = new Size(100, 23);
			contractorPicker.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			contractorPicker.Location = new Point(5, 70);
			contractorPicker.Name = ResourceStore.ResolveString(-415538885);
			contractorPicker.Size = new Size(84, 20);
			contractorPicker.TabIndex = 1;
			contractorPicker.AddValueChanged(new EventHandler(OnInputChanged));
			contractorPicker.AddBrowseRequested(new EventHandler(OnContractorBrowse));
			notesLabel.AutoSize = true;
			notesLabel.Name = ResourceStore.ResolveString(-415538722);
			notesLabel.Text = UiText.CommentHeader();
			notesLabel.Location = new Point(33, 103);
			notesLabel.Size = new Size(100, 23);
			notesTextBox.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
			notesTextBox.Location = new Point(5, 100);
			notesTextBox.Name = ResourceStore.ResolveString(-415538720);
			notesTextBox.Size = new Size(84, 45);
			notesTextBox.TabIndex = 3;
			notesTextBox.TextChanged += new EventHandler(OnInputChanged);
			notesTextBox.MaxLength = 1024;
			notesTextBox.Multiline = true;
			labelPanel.Controls.Add(nameLabel);
			inputPanel.Controls.Add(nameTextBox);
			labelPanel.Controls.Add(groupLabel);
			inputPanel.Controls.Add(groupPicker);
			labelPanel.Controls.Add(contractorLabel);
			inputPanel.Controls.Add(contractorPicker);
			labelPanel.Controls.Add(notesLabel);
			inputPanel.Controls.Add(notesTextBox);
			AutoScaleDimensions = new SizeF(6f, 13f);
			okButton.TabIndex = 4;
			cancelButton.TabIndex = 5;
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(450, 205);
			Name = ResourceStore.ResolveString(-415538791);
			Text = ResourceStore.ResolveString(-415538791);
			ArrangeRows();
			RegisterInput(nameTextBox);
			RegisterInput(groupPicker);
			RegisterInput(contractorPicker);
			RegisterInput(notesTextBox);
			ResumeLayout(false);
		}

		/// <summary>
		/// No-op, called by both constructors right after InitializeComponent.
		/// </summary>
		private void InitializeExtras() { }
	}
}
