/*
 * A modal dialog that creates or edits one configuration record tied to a listing and a page.
 * Static Show methods build the form in Create or Edit mode, show it, and report whether it closed
 * with OK, passing back the saved id where they have an id out parameter. The constructors store
 * record, listing, page and scopeFlag, set the mode and build the controls, and only then fill the
 * fields. Save and browse read these stored fields later. The form overrides the base dialog's
 * HasChanges, SaveChanges and DeleteRecord hooks. SaveChanges validates the input, sends an add or
 * an update request through DelegateBridge, stores the resulting id and clears DataModified.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

internal sealed class RecordEditForm: DialogBase {
   /// <summary>
   /// Stays -1 until a save succeeds. It then holds the new id in Create mode or the record's rank
   /// in Edit mode, and the Show methods read it after OK.
   /// </summary>
   private int savedId = -1;
   /// <summary>
   /// Holds the stored record in Edit mode. It is null when the form is built from a lookup entry,
   /// and null when built by ShowEditDialog.
   /// </summary>
   private ConfigurationRecord record;
   private Listing listing;
   private PageRecord page;
   /// <summary>
   /// Passed unchanged to the add request and to the category picker dialog.
   /// </summary>
   private bool scopeFlag;
   private IContainer components;
   private Label nameLabel;
   private TextBox nameTextBox;
   private Label categoryLabel;
   private ValuePicker categoryPicker;
   private Label descriptionLabel;
   private TextBox descriptionTextBox;

   /// <summary>
   /// The record's values are copied into the controls only after InitializeComponent, because the
   /// controls do not exist before it. The picker gets its id from GetLimit and its text from
   /// GetTag.
   /// </summary>
   private RecordEditForm(ConfigurationRecord record, EditMode mode, Listing listing, PageRecord page, bool scopeFlag) {
      this.listing = listing;
      this.page = page;
      this.scopeFlag = scopeFlag;
      this.record = record;
      // Mode is set before InitializeComponent so the base dialog knows it during control setup.
      SetEditMode(mode);
      this.InitializeComponent();
      // The UiText format string receives the listing title as its first argument and the page
      // title as its second.
      TitleText = string.Format(UiText.GetEditTitleFormat(), listing.GetTitle(), page.GetTitle());
      this.Text = TitleText;
      this.UpdateControls();
      this.Load += new EventHandler(this.OnFormLoad);
      if (GetEditMode() == EditMode.Edit) {
         nameTextBox.Text = this.record.GetNote();
         categoryPicker.SetSelectedId(this.record.GetLimit());
         categoryPicker.SetText(this.record.GetTag());
         descriptionTextBox.Text = this.record.GetDescription();
      }
   }

   /// <summary>
   /// This constructor always opens in Create mode, so saving it sends an add request rather than
   /// an update.
   /// </summary>
   private RecordEditForm(LookupEntry entry, Listing listing, PageRecord page, bool scopeFlag) {
      this.listing = listing;
      this.page = page;
      this.scopeFlag = scopeFlag;
      this.record = null;
      SetEditMode(EditMode.Create);
      this.InitializeComponent();
      TitleText = string.Format(UiText.GetEditTitleFormat(), listing.GetTitle(), page.GetTitle());
      this.Text = TitleText;
      this.UpdateControls();
      this.Load += new EventHandler(this.OnFormLoad);
      // Fields are filled from the lookup entry, with its tag going into the description box.
      nameTextBox.Text = entry.GetName();
      categoryPicker.SetSelectedId(entry.GetLimit());
      categoryPicker.SetText(entry.GetPath());
      descriptionTextBox.Text = entry.GetTag();
   }

   protected override bool HasChanges() {
      // Reads record directly, so this assumes a stored record; the entry-based constructor leaves
      // record null.
      if (nameTextBox.Text != record.GetNote()) {
         return true;
      }
      int? selectedId;
      selectedId = categoryPicker.GetSelectedId();
      int? storedId;
      storedId = record.GetLimit();
      // Nullable comparison: null against 0 counts as a change, since GetValueOrDefault alone
      // would treat both as 0.
      if ((selectedId.GetValueOrDefault() != storedId.GetValueOrDefault()) || (selectedId.HasValue != storedId.HasValue)) {
         return true;
      }
      if (descriptionTextBox.Text != record.GetDescription()) {
         return true;
      }
      return false;
   }

   private void OnFormLoad(object sender, EventArgs args) {
      this.ActiveControl = nameTextBox;
   }

   /// <summary>
   /// Name is the only required field; ValidateRequired gets the text box and the label text to use
   /// in its message.
   /// </summary>
   private bool ValidateName() {
      return ValidateRequired(nameTextBox, UiText.GetNameText());
   }

   /// <summary>
   /// Category and description have no rule, so any value passes, including no category.
   /// </summary>
   private bool ValidateCategory() {
      return true;
   }

   private bool ValidateDescription() {
      return true;
   }

   /// <summary>
   /// If BeginValidation refuses, no check runs. Otherwise the result is false when either
   /// EndValidation fails or errors were recorded.
   /// </summary>
   private bool ValidateInput() {
      if (!BeginValidation()) {
         return false;
      }
      // All three checks run regardless of earlier failures so every error is collected before
      // EndValidation.
      ValidateName();
      ValidateCategory();
      ValidateDescription();
      if (!EndValidation()) {
         return false;
      }
      return !HasErrors();
   }

   /// <summary>
   /// On a validation or server failure this returns false and leaves savedId and DataModified
   /// unchanged.
   /// </summary>
   protected override bool SaveChanges() {
      if (!ValidateInput()) {
         return false;
      }
      if (GetEditMode() == EditMode.Create) {
         RecordPacket response;
         // Add sends listing and page numbers plus scopeFlag; the new id comes back in the
         // response detail.
         response = DelegateBridge.ConvertScheduledRecordPacketToRecordPacket(new ScheduledRecordPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), nameTextBox.Text, categoryPicker.GetSelectedId(), descriptionTextBox.Text, listing.GetNumber(), page.GetNumber(), this.scopeFlag));
         if (response.GetMode() != ResultCode.Success) {
            AppContext.ShowError(response.GetDescription());
            return false;
         }
         // Clearing DataModified after success keeps the close path from treating saved input as
         // unsaved.
         savedId = response.GetDetail().GetId();
         DataModified = false;
         return true;
      }
      if (GetEditMode() == EditMode.Edit) {
         ReferenceDefinition result;
         // The update identifies the record by its rank and sends the current field values.
         // Listing, page and scopeFlag are not part of this request.
         result = DelegateBridge.ConvertAlertDataToReferenceDefinition(new AlertData(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetRank(), nameTextBox.Text, categoryPicker.GetSelectedId(), descriptionTextBox.Text));
         if (result.GetMode() != ResultCode.Success) {
            AppContext.ShowError(result.GetDescription());
            return false;
         }
         // Edit keeps the record's existing rank as the returned id.
         savedId = record.GetRank();
         DataModified = false;
         return true;
      }
      // This is reached only when the mode is neither Create nor Edit.
      return false;
   }

   /// <summary>
   /// The picker dialog opens at the current selection and is limited by the same listing, page and
   /// scopeFlag.
   /// </summary>
   private void OnBrowseCategory(object sender, EventArgs args) {
      bool selected = false;
      CategoryNode2 category;
      category = ItemPickerForm.Select(categoryPicker.GetSelectedId(), null, out selected, this.listing, this.page, this.scopeFlag);
      // Nothing changes when the picker dialog was cancelled.
      if (selected) {
         // A confirmed pick with no category clears the picker, both id and text.
         if (category == null) {
            categoryPicker.SetSelectedId(null);
            categoryPicker.SetText(string.Empty);
         } else {
            categoryPicker.SetSelectedId(category.GetId());
            categoryPicker.SetText(category.GetName());
         }
      }
   }

   /// <summary>
   /// This always opens in Create mode with empty fields. A non-null category is pre-selected, and
   /// on OK the id receives the new record's id.
   /// </summary>
   public static bool ShowEditDialog(CategoryNode2 category, out int id, Listing listing, PageRecord page, bool scopeFlag) {
      id = -1;
      RecordEditForm form;
      // Passing a null record in Add mode skips the field copy in the constructor; a preset
      // category is applied afterwards.
      using (form = new RecordEditForm(null, EditMode.Create, listing, page, scopeFlag)) {
         if (category != null) {
            form.categoryPicker.SetSelectedId(category.GetId());
            form.categoryPicker.SetText(category.GetName());
         }
         if (form.ShowDialog() == DialogResult.OK) {
            // savedId stays -1 unless SaveChanges succeeded.
            id = form.savedId;
            return true;
         }
      }
      return false;
   }

   /// <summary>
   /// Opens in Create mode with the name, category and description pre-filled from the lookup
   /// entry.
   /// </summary>
   public static bool ShowCreateDialog(LookupEntry entry, out int id, Listing listing, PageRecord page, bool scopeFlag) {
      id = -1;
      RecordEditForm form;
      using (form = new RecordEditForm(entry, listing, page, scopeFlag)) {
         if (form.ShowDialog() == DialogResult.OK) {
            id = form.savedId;
            return true;
         }
      }
      return false;
   }

   /// <summary>
   /// This is an add with no preset category, so it is the same as ShowEditDialog with a null
   /// category.
   /// </summary>
   public static bool ShowAddDialog(out int id, Listing listing, PageRecord page, bool scopeFlag) {
      return RecordEditForm.ShowEditDialog(null, out id, listing, page, scopeFlag);
   }

   /// <summary>
   /// Returns true only when the record was fetched and the dialog closed with OK. No id is handed
   /// back, since the caller already supplies it.
   /// </summary>
   public static bool ShowEditDialogById(int id, Listing listing, PageRecord page, bool scopeFlag) {
      ConfigResponse2 response;
      // The record is fetched first; on failure the error is shown and no dialog opens.
      response = DelegateBridge.ConvertChannelRequestToConfigResponse2(new ChannelRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), id));
      if (response.GetMode() != ResultCode.Success) {
         AppContext.ShowError(response.GetDescription());
         return false;
      }
      RecordEditForm form;
      using (form = new RecordEditForm(response.GetConfig(), EditMode.Edit, listing, page, scopeFlag)) {
         if (form.ShowDialog() == DialogResult.OK) {
            return true;
         }
      }
      return false;
   }

   protected override void DeleteRecord() {
      if (GetEditMode() == EditMode.Edit) {
         // Deletion is only sent in Edit mode, where a stored rank exists.
         DelegateBridge.ConvertChannelRequestToKeyedTextEntry(new ChannelRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetRank()));
      }
   }

   /// <summary>
   /// The components container is disposed only on an explicit dispose, and the base form is
   /// disposed in every case.
   /// </summary>
   protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
         components.Dispose();
      }
      base.Dispose(disposing);
   }

   /// <summary>
   /// Builds three label and input pairs. Labels go into labelPanel and inputs into inputPanel,
   /// added in row order so that ArrangeRows lines them up. Every input's change event goes to
   /// OnInputChanged, and RegisterInput hands each input to the base dialog. Name is capped at 100
   /// characters and the multiline description at 1024.
   /// </summary>
   private void InitializeComponent() {
      this.nameLabel = new Label();
      this.nameTextBox = new TextBox();
      this.categoryLabel = new Label();
      this.categoryPicker = new ValuePicker();
      this.descriptionLabel = new Label();
      this.descriptionTextBox = new TextBox();
      this.SuspendLayout();
      layoutTable.ColumnStyles[0].Width = 115f;
      nameLabel.AutoSize = true;
      nameLabel.Name = ResourceStore.ResolveString(-415594300);
      nameLabel.Text = UiText.GetNameText() + ResourceStore.ResolveString(-415594195);
      nameLabel.Location = new Point(5, 13);
      nameLabel.Size = new Size(100, 23);

      nameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      nameTextBox.Location = new Point(5, 10);
      nameTextBox.Name = ResourceStore.ResolveString(-415594265);
      nameTextBox.Size = new Size(84, 20);
      nameTextBox.TabIndex = 0;
      nameTextBox.TextChanged += new EventHandler(this.OnInputChanged);
      nameTextBox.MaxLength = 100;

      categoryLabel.AutoSize = true;
      categoryLabel.Name = ResourceStore.ResolveString(-415594361);
      categoryLabel.Text = UiText.GetCategoryText();
      categoryLabel.Location = new Point(68, 43);
      categoryLabel.Size = new Size(100, 23);

      categoryPicker.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      categoryPicker.Location = new Point(5, 40);
      categoryPicker.Name = ResourceStore.ResolveString(-415594310);
      categoryPicker.Size = new Size(84, 20);
      categoryPicker.TabIndex = 1;
      categoryPicker.AddValueChanged(new EventHandler(this.OnInputChanged));
      categoryPicker.AddBrowseRequested(new EventHandler(this.OnBrowseCategory));

      descriptionLabel.AutoSize = true;
      descriptionLabel.Name = ResourceStore.ResolveString(-415593646);
      descriptionLabel.Text = UiText.GetDescriptionText();
      descriptionLabel.Location = new Point(33, 73);
      descriptionLabel.Size = new Size(100, 23);

      descriptionTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      descriptionTextBox.Location = new Point(5, 70);
      descriptionTextBox.Name = ResourceStore.ResolveString(-415593613);
      descriptionTextBox.Size = new Size(84, 45);
      descriptionTextBox.TabIndex = 3;
      descriptionTextBox.TextChanged += new EventHandler(this.OnInputChanged);
      descriptionTextBox.MaxLength = 1024;
      descriptionTextBox.Multiline = true;

      labelPanel.Controls.Add(nameLabel);
      inputPanel.Controls.Add(nameTextBox);
      labelPanel.Controls.Add(categoryLabel);
      inputPanel.Controls.Add(categoryPicker);
      labelPanel.Controls.Add(descriptionLabel);
      inputPanel.Controls.Add(descriptionTextBox);
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      okButton.TabIndex = 4;
      cancelButton.TabIndex = 5;
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(450, 175);
      this.Name = ResourceStore.ResolveString(-415593693);
      this.Text = ResourceStore.ResolveString(-415593693);
      ArrangeRows();
      RegisterInput(nameTextBox);
      RegisterInput(categoryPicker);
      RegisterInput(descriptionTextBox);
      this.ResumeLayout(false);
   }

   private void UpdateControls() {
   }
}
