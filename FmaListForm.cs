/*
 * Shows a catalog of groups and records in a tree grid, built from one service call that returns
 * the top-level groups with their nested children plus the ungrouped records; each row's Tag holds
 * the group or record it shows. The base picker form drives the overrides here to load, edit,
 * move, delete, create and export entries. It runs either as a single list window opened by
 * OpenOrActivate, which listens for audit entries and reloads when stale, or as a modal picker
 * from ShowRecordDialogWithFilter that returns the chosen record. Service calls go through
 * DelegateBridge with the session's limit and owner id, and a failed call is shown with ShowError.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


internal sealed class FmaListForm: CatalogPickerForm {
	/// <summary>
	/// InitializeComponent runs first because it sets Text from a resource; the localized title
	/// then replaces it.
	/// </summary>
	protected FmaListForm(CatalogPickerForm.FormMode mode): base(mode) {
		InitializeComponent();
		this.Text = UiText.GetFmaListTitle();
		UpdateDropState();
		InitializeIcons();
		if(mode == FormMode.TaskList) {
			// Only the list window subscribes; the handler is removed in FmaListForm_FormClosed,
			// or in OpenOrActivate when the first load fails.
			AppContext.AddEntryHandler(new EntryAction(OnAuditEntry));
		}
	}
	/// <summary>
	/// Reacts only in list mode and only to FMA entries, and reloads only when IsDataStale reports
	/// the shown data as out of date.
	/// </summary>
	private void OnAuditEntry(AuditEntry2 entry) {
		if(GetMode() == FormMode.TaskList && entry.GetKind() == EventKind.FMA) {
			if(!IsDataStale()) {
				return;
			}
			ReloadCatalog();
		}
	}
	protected override bool CanOpen() {
		return AppContext.GetSession().CanEditProducts();
	}
	/// <summary>
	/// Fills one group's subtree recursively: each child group gets a text row and then its own
	/// children, and the group's records follow as value rows. A child whose id equals
	/// excludedGroupId is skipped together with its whole subtree.
	/// </summary>
	private void AddChildRows(TreeGridRow parentRow, CategoryNode3 group) {
		if(group.GetChildren10() == null) {
			return;
		}
		foreach(CategoryNode3 child in group.GetChildren10()) {
			if(excludedGroupId != null && excludedGroupId == child.GetId()) {
				continue;
			}
			// Hidden entries are dropped only when filtering is supported and the filter box is
			// unchecked. For example, with support on and the box unchecked, a hidden child and
			// everything under it are left out. With the box checked, the child is shown in the
			// strike font.
			if(!IsFilterSupported() || IsFilterChecked() || !child.GetIsHidden()) {
				TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetName());
				row.SetImageIndex(0);
				row.Tag = child;
				row.SetMarked(true);
				if(IsFilterSupported() && child.GetIsHidden()) {
					row.GetCells()[0].Style.Font = GetStrikeFont();
				}
				AddChildRows(row, child);
			}
		}
		// Value order matches the grid columns: name, type, format, prefix, suffix, then the alias
		// flattened to one line.
		foreach(TableDefinition3 record in group.GetItems()) {
			if(PassesItemFilter(record)) {
				if(!IsFilterSupported() || IsFilterChecked() || !record.GetIsHidden()) {
					TreeGridRow recordRow = parentRow.GetChildRows().AddValuesRow(new object[] {
							record.GetName(), record.GetType(), record.GetFormat(), record.GetPrefix(),
							record.GetSuffix(), DateComboHelper.ToSingleLine(record.GetAlias())
						});
					recordRow.Tag = record;
					recordRow.SetImageIndex(2);
					if(IsFilterSupported() && record.GetIsHidden()) {
						recordRow.GetCells()[0].Style.Font = GetStrikeFont();
					}
				}
			}
		}
	}
	/// <summary>
	/// Builds the root level the same way AddChildRows builds a subtree: groups first, each with
	/// its descendants, then the ungrouped records. On a failed call the grid is emptied and
	/// records is nulled, so no rows from an earlier load remain.
	/// </summary>
	protected override bool LoadItems() {
		NestedGraphRecord tree = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if(tree.GetMode() != ResultCode.Success) {
			AppContext.ShowError(tree.GetDescription());
			records = null;
			Grid.GetRootRows().Clear();
			return false;
		}
		// Only the root-level records are kept here; records nested under groups are reached
		// through the group nodes.
		records = tree.GetChildren();
		Grid.GetRootRows().Clear();
		foreach(CategoryNode3 group in tree.GetLinks()) {
			if(excludedGroupId != null && excludedGroupId == group.GetId()) {
				continue;
			}
			if(!IsFilterSupported() || IsFilterChecked() || !group.GetIsHidden()) {
				TreeGridRow groupRow = Grid.GetRootRows().AddTextRow(group.GetName());
				groupRow.Tag = group;
				groupRow.SetImageIndex(0);
				groupRow.SetMarked(true);
				if(IsFilterSupported() && group.GetIsHidden()) {
					groupRow.GetCells()[0].Style.Font = GetStrikeFont();
				}
				AddChildRows(groupRow, group);
			}
		}
		foreach(TableDefinition3 record in tree.GetChildren()) {
			if(PassesItemFilter(record)) {
				if(!IsFilterSupported() || IsFilterChecked() || !record.GetIsHidden()) {
					TreeGridRow recordRow = Grid.GetRootRows().AddValuesRow(new object[] {
							record.GetName(), record.GetType(), record.GetFormat(), record.GetPrefix(),
							record.GetSuffix(), DateComboHelper.ToSingleLine(record.GetAlias())
						});
					recordRow.Tag = record;
					recordRow.SetImageIndex(2);
					if(IsFilterSupported() && record.GetIsHidden()) {
						recordRow.GetCells()[0].Style.Font = GetStrikeFont();
					}
				}
			}
		}
		return true;
	}
	/// <summary>
	/// Only records can be edited. Super users and product editors always can. Anyone else needs a
	/// slot range whose index equals the record's width, and the first match decides. A start of 0
	/// together with an end of EditMode2.None denies editing; any other combination allows it. No
	/// matching range also denies.
	/// </summary>
	protected override bool CanEditItem(NodeBase node) {
		if (node == null) {
			return false;
		}
		TableDefinition3 record = node as TableDefinition3;
		if (record == null) {
			return false;
		}
		if (AppContext.GetSession() == null) {
			return false;
		}
		// Always allow adding/copying/editing/moving split programs, and don't allow deleting at all, as you can't say
		// what program it is, and those are really two separate programs rolled into one
		if (AppContext.GetSession().IsSuperUser() || AppContext.GetSession().CanEditProducts()) {
			return true;
		}
		SlotRange range = (from slot in AppContext.GetSession().GetSlotRanges()
				  where slot.GetIndex() == record.GetWidth()
				  select slot).FirstOrDefault<SlotRange>();
		if (range == null) {
			return false;
		}
		return range.GetStart() != 0 || range.GetEnd() != EditMode2.None;
	}
	protected override bool CanSelect(NodeBase node) {
		if(node == null) {
			return false;
		}
		TableDefinition3 record = node as TableDefinition3;
		return RecordRules.CanSelect(record.GetId());
	}
	protected override bool IsValidCode(NodeBase node) {
		if(node == null) {
			return false;
		}
		CategoryNode3 group = node as CategoryNode3;
		return GroupRules.IsValidCode(group.GetId());
	}
	/// <summary>
	/// Sends the record's id to the service. A failure is shown and returns false, so the caller
	/// sees that the record was not removed.
	/// </summary>
	protected override bool TryRemove(NodeBase node) {
		if(node == null) {
			return false;
		}
		TableDefinition3 record = node as TableDefinition3;
		ConfigResponse response = DelegateBridge.ConvertSerializedChunkToConfigResponse(new SerializedChunk(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId()));
		if(response.GetMode() != ResultCode.Success) {
			AppContext.ShowError(response.GetDescription());
			return false;
		}
		return true;
	}
	/// <summary>
	/// The group counts as deletable only when the service call for its id succeeds; a failure is
	/// shown to the user.
	/// </summary>
	protected override bool CanDeleteNode(NodeBase node) {
		if(node == null) {
			return false;
		}
		CategoryNode3 group = node as CategoryNode3;
		ItemRecord response = DelegateBridge.ConvertChannelRequest2ToItemRecord(new ChannelRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetId()));
		if(response.GetMode() != ResultCode.Success) {
			AppContext.ShowError(response.GetDescription());
			return false;
		}
		return true;
	}
	/// <summary>
	/// With PreserveSelection, any stateful record on the current row counts as a selection;
	/// otherwise only a record row does, and group rows do not.
	/// </summary>
	public override bool HasSelectedRow() {
		if(PreserveSelection) {
			return Grid.GetCurrentRow().Tag is StatefulRecordBase;
		} else {
			return Grid.GetCurrentRow().Tag is TableDefinition3;
		}
	}
	protected override bool TryGetSelectedId(out int id) {
		id = -1;
		return RecordRules.TryGetSelectedId(out id);
	}
	protected override bool TryGetNextId(out int id) {
		id = -1;
		return GroupRules.TryGetNextId(out id);
	}
	protected override bool TryGetId(NodeBase node, out int id) {
		id = -1;
		if(node == null) {
			return false;
		}
		CategoryNode3 group = node as CategoryNode3;
		return RecordRules.TryGetId(group, out id);
	}
	protected override bool TryGetRowId(ColumnSetBase columns, out int id) {
		id = -1;
		if(columns == null) {
			return false;
		}
		CategoryNode3 group = columns as CategoryNode3;
		return GroupRules.TryGetRowId(group, out id);
	}
	/// <summary>
	/// A second call reuses the open window and reloads it instead of opening another one. A new
	/// window is attached to the main MDI form. If its first load fails, the window is disposed and
	/// instance is reset, so the next call tries again.
	/// </summary>
	public static void OpenOrActivate() {
		// This also makes the program options window a singleton, so if we change that for another reason later one of these would need to be udpated
		if (instance != null) {
			instance.ReloadCatalog();
			instance.BringToFront();
		} else {
			instance = new FmaListForm(FormMode.TaskList);
			instance.MdiParent = AppContext.GetMainForm();
			if (!instance.LoadCatalog(false)) {
				// The removal matches the handler added in the constructor because delegates
				// compare equal when they wrap the same method on the same object.
				AppContext.RemoveEntryHandler(new EntryAction(instance.OnAuditEntry));
				instance.Dispose();
				instance = null;
				return;
			}
			instance.ApplyStartupState();
			instance.Show();
		}
	}
	public static TableDefinition3 ShowRecordDialog(int? selectedId, int? excludedId, out bool succeeded) {
		return ShowRecordDialogWithFilter(selectedId, excludedId, out succeeded, null);
	}
	/// <summary>
	/// Results: OK with a current row returns that record with succeeded true, and Ignore returns
	/// null with succeeded true. A load failure, OK with no current row, or any other dialog result
	/// returns null with succeeded false. The form is disposed on every path through the finally
	/// block.
	/// </summary>
	public static TableDefinition3 ShowRecordDialogWithFilter(int? selectedId, int? excludedId, out bool succeeded, ItemPredicate filter) {
		succeeded = true;
		FmaListForm form = new FmaListForm(FormMode.TaskPicker);
		TableDefinition3 result = null;
		try {
			// excludedGroupId is read while rows are built, so it is set before the catalog is
			// loaded.
			form.excludedGroupId = excludedId;
			form.ItemFilter = filter;
			if (!form.LoadCatalog(false)) {
				succeeded = false;
				result = null;
				return result;
			}
			form.SelectRowById(selectedId, false);
			DialogResult dialogResult = form.ShowDialog();
			if (dialogResult == DialogResult.OK) {
				if (form.Grid.GetCurrentRow() != null) {
					result = (TableDefinition3)form.Grid.GetCurrentRow().Tag;
					return result;
				}
			} else if (dialogResult == DialogResult.Ignore) {
				result = null;
				return result;
			}
		} finally {
			form.Dispose();
		}
		succeeded = false;
		return null;
	}
	/// <summary>
	/// Creates the factory delegate once and caches it in a static field; each later call reuses it
	/// for the shared PickItem flow.
	/// </summary>
	public static StatefulRecordBase OpenFormShared(int? selectedId, out bool succeeded) {
		if(formFactory == null) {
			formFactory = new CatalogPickerForm.FormFactory(CreateForm);
		}
		return CatalogPickerForm.PickItem(formFactory, selectedId, out succeeded);
	}
	/// <summary>
	/// Only the list window owns the static instance and the audit handler, so picker dialogs
	/// closing leave both untouched.
	/// </summary>
	private void FmaListForm_FormClosed(object sender, FormClosedEventArgs e) {
		if (GetMode() == FormMode.TaskList) {
			instance = null;
			AppContext.RemoveEntryHandler(new EntryAction(OnAuditEntry));
		}
	}
	/// <summary>
	/// Only group rows pass this check; record rows and untagged rows are refused.
	/// </summary>
	protected override bool CanDeleteRow(TreeGridRow row) {
		if(row == null) {
			return false;
		}
		if(row.Tag == null) {
			return false;
		}
		if(row.Tag is CategoryNode3) {
			return true;
		}
		return false;
	}
	/// <summary>
	/// Groups and records use different service requests, each keyed by the entry's id. Success
	/// returns true, and a row holding anything else returns false.
	/// </summary>
	protected override bool TryActivateItem(TreeGridRow row) {
		if (row.Tag is CategoryNode3) {
			CategoryNode3 group = row.Tag as CategoryNode3;
			DetailResponse groupResponse = DelegateBridge.ConvertChunkToDetailResponse(new Chunk(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetId()));
			if (groupResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(groupResponse.GetDescription());
				return false;
			}
			return true;
		} else if (row.Tag is TableDefinition3) {
			TableDefinition3 record = row.Tag as TableDefinition3;
			FieldSetResult recordResponse = DelegateBridge.ConvertNumberedRecordToFieldSetResult(new NumberedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId()));
			if (recordResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(recordResponse.GetDescription());
				return false;
			}
			return true;
		} else {
			return false;
		}
	}
	/// <summary>
	/// Errors are shown but not returned, and no reload happens here.
	/// </summary>
	protected override void RemoveItem(TreeGridRow row) {
		if (row.Tag is CategoryNode3) {
			CategoryNode3 group = row.Tag as CategoryNode3;
			KeyedTextEntry groupResponse = DelegateBridge.ConvertChunkToKeyedTextEntry(new Chunk(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetId()));
			if (groupResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(groupResponse.GetDescription());
			}
		} else if (row.Tag is TableDefinition3) {
			TableDefinition3 record = row.Tag as TableDefinition3;
			KeyedTextEntry recordResponse = DelegateBridge.ConvertNumberedRecordToKeyedTextEntry(new NumberedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId()));
			if (recordResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(recordResponse.GetDescription());
			}
		}
	}
	/// <summary>
	/// The target row's group becomes the new parent. A group move sends its id, name and target. A
	/// record move resends all of the record's fields with the new parent. The catalog reloads even
	/// after a failed call, so the grid shows the service's current state.
	/// </summary>
	protected override void MoveRow(TreeGridRow row, TreeGridRow targetRow) {
		CategoryNode3 targetGroup = targetRow.Tag as CategoryNode3;
		if (row.Tag is CategoryNode3) {
			CategoryNode3 group = row.Tag as CategoryNode3;
			KeyEntry groupResponse = DelegateBridge.ConvertProfileRequestToKeyEntry(new ProfileRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetId(), group.GetName(), targetGroup.GetId(), false, null));
			if (groupResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(groupResponse.GetDescription());
			}
			ReloadCatalog();
		} else if (row.Tag is TableDefinition3) {
			TableDefinition3 record = row.Tag as TableDefinition3;
			NamedRecord recordResponse = DelegateBridge.ConvertExportRecordToNamedRecord(new ExportRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetId(), record.GetName(), targetGroup.GetId(), record.GetType(), record.GetWidth(), record.GetOrder(), record.GetLevel(), record.GetAlias(), false, null));
			if (recordResponse.GetMode() != ResultCode.Success) {
				AppContext.ShowError(recordResponse.GetDescription());
			}
			ReloadCatalog();
		}
	}
	/// <summary>
	/// After a successful edit the catalog reloads and the returned id is reselected. The second
	/// argument of SelectRowById is true for groups and false for records.
	/// </summary>
	protected override void OnRowDoubleClick(TreeGridRow row) {
		int id = -1;
		if (row.Tag is CategoryNode3) {
			CategoryNode3 group = row.Tag as CategoryNode3;
			if (GroupRules.TryEditGroup(group, out id)) {
				LoadCatalog(false);
				SelectRowById(id, true);
			}
		} else if (row.Tag is TableDefinition3) {
			TableDefinition3 record = row.Tag as TableDefinition3;
			if (RecordRules.TryEditRecord(record, out id)) {
				LoadCatalog(false);
				SelectRowById(id, false);
			}
		}
	}
	protected override bool AllowsFilter() {
		return true;
	}
	protected override CatalogKind GetDefaultMode() {
		return CatalogKind.Fma;
	}
	/// <summary>
	/// The tree layout is used only when the user may edit.
	/// </summary>
	protected override bool IsTreeMode() {
		return CanEdit();
	}
	protected override bool AllowsEdit() {
		return true;
	}
	/// <summary>
	/// Export columns follow the grid order. The comment column exports the raw alias, while the
	/// grid shows it flattened to one line.
	/// </summary>
	protected override CatalogPickerForm.ExportColumn[] CreateExportColumns() {
		return new CatalogPickerForm.ExportColumn[] {
		new CatalogPickerForm.ExportColumn(ImportField.FMAName, delegate (ColumnDefinition2 column, NodeBase node) {
			return TextOrEmpty(column, ((TableDefinition3) node).GetName());
		}),
		new CatalogPickerForm.ExportColumn(ImportField.FMACode, CodeText),
		new CatalogPickerForm.ExportColumn(ImportField.FMAFRC, FrcText),
		new CatalogPickerForm.ExportColumn(ImportField.FMABudget, BudgetText),
		new CatalogPickerForm.ExportColumn(ImportField.FMADirection, delegate (ColumnDefinition2 column, NodeBase node) {
			return TextOrEmpty(column, ((TableDefinition3) node).GetSuffix());
		}),
		new CatalogPickerForm.ExportColumn(ImportField.FMAComment, delegate (ColumnDefinition2 column, NodeBase node) {
			return TextOrEmpty(column, ((TableDefinition3) node).GetAlias());
		})
	}
	;
	}
	protected override bool SupportsHiding() {
		return true;
	}
	protected override ActionKind GetExportFormat() {
		return ActionKind.Csv;
	}
	/// <summary>
	/// Disposes the designer container before the base form releases its own resources.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// The grid columns are added in the same order as the values in AddValuesRow. Each width is
	/// the column's preferred width for all cells plus 5 pixels.
	/// </summary>
	private void InitializeComponent() {
		colNumber = new NameColumn();
		colName = new CustomTextColumn();
		colCode = new CustomTextColumn();
		colFrc = new CustomTextColumn();
		colBudget = new CustomTextColumn();
		colDirection = new CustomTextColumn();
		((ISupportInitialize)(Grid)).BeginInit();
		SuspendLayout();
		Grid.Columns.AddRange(new DataGridViewColumn[] {
		        colNumber,
		        colName,
		        colCode,
		        colFrc,
		        colBudget,
		        colDirection});
		Grid.SetShowLines(true);
		// 
		// col_100_Num
		// 
		colNumber.SetImage(null);
		colNumber.HeaderText = UiText.GetProgramNumberHeader();
		colNumber.Name = ResourceStore.ResolveString(-415591805);
		colNumber.ReadOnly = true;
		colNumber.SortMode = DataGridViewColumnSortMode.Programmatic;
		colNumber.Width = colNumber.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// col_13_Name
		// 
		colName.HeaderText = UiText.GetProgramNameHeader();
		colName.Name = ResourceStore.ResolveString(-415591791);
		colName.ReadOnly = true;
		colName.SortMode = DataGridViewColumnSortMode.Programmatic;
		colName.Width = colName.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// col_100_Pgm
		// 
		colCode.HeaderText = UiText.GetProgramCodeHeader();
		colCode.Name = ResourceStore.ResolveString(-415606668);
		colCode.ReadOnly = true;
		colCode.SortMode = DataGridViewColumnSortMode.Programmatic;
		colCode.Width = colCode.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// col_200_FRC
		// 
		colFrc.HeaderText = UiText.GetFrcNumberHeader();
		colFrc.Name = ResourceStore.ResolveString(-415593758);
		colFrc.ReadOnly = true;
		colFrc.SortMode = DataGridViewColumnSortMode.Programmatic;
		colFrc.Width = colFrc.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// col_23_Budget
		// 
		colBudget.HeaderText = UiText.GetFrcBudgetHeader();
		colBudget.Name = ResourceStore.ResolveString(-415591833);
		colBudget.ReadOnly = true;
		colBudget.SortMode = DataGridViewColumnSortMode.Programmatic;
		colBudget.Width = colBudget.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// col_30_Dir
		// 
		colDirection.HeaderText = UiText.GetDirectionHeader();
		colDirection.Name = ResourceStore.ResolveString(-415593741);
		colDirection.ReadOnly = true;
		colDirection.SortMode = DataGridViewColumnSortMode.Programmatic;
		colDirection.Width = colDirection.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		// 
		// PgmMgr
		// 
		this.FormClosed += FmaListForm_FormClosed;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(500, 300);
		this.Name = ResourceStore.ResolveString(-415591769);
		this.Text = ResourceStore.ResolveString(-415591769);
		((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
		this.ResumeLayout(false);
	}
	/// <summary>
	/// The insert, sibling-insert and open buttons become visible only for users who can edit.
	/// </summary>
	private void InitializeIcons() {
		IconList.Images.Add(ImageResources.GetFmaImage());
		if(CanEdit()) {
			InsertButton.Visible = true;
			InsertSiblingButton.Visible = true;
			OpenButton.Visible = true;
		}
	}
	protected override bool AllowsClose() {
		return true;
	}
	protected override void ShowBusy() {
		ItemSelectionForm3.ShowSelection(CatalogKind.Fma, true);
	}
	protected override void HideBusy() {
		ItemSelectionForm3.ShowSelection(CatalogKind.Fma, false);
	}
	/// <summary>
	/// An invalid license blocks creation for everyone, super users included.
	/// </summary>
	protected override bool CanCreateItem() {
		if(!AppContext.GetLicense().IsValid()) {
			return false;
		}
		if (AppContext.GetSession().IsSuperUser()) {
			// Always allow copying for split programs (see comments on the do-delete code and the DeleteOK code)
			return true;
		}
		return AppContext.GetSession().CanEditProducts();
	}
	protected override bool CanCopyItem() {
		if(!AppContext.GetLicense().IsValid()) {
			return false;
		}
		if (AppContext.GetSession().IsSuperUser()) {
			// Always allow editing for split programs (see comments on the do-delete code and the DeleteOK code)
			return true;
		}
		return AppContext.GetSession().CanEditProducts();
	}
	protected override bool AllowsReorder() {
		return true;
	}
	/// <summary>
	/// Adds a group with the given name under parentId. It returns the code of the new link, or -1
	/// after showing the error.
	/// </summary>
	protected override int GetItemSequence(ColumnSetBase columns, int? parentId) {
		CategoryNode3 group = columns as CategoryNode3;
		ObjectReferenceItem response = DelegateBridge.ConvertAddRequestToObjectReferenceItem(new AddRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), group.GetName(), parentId, null));
		if(response.GetMode() != ResultCode.Success) {
			AppContext.ShowError(response.GetDescription());
			return -1;
		}
		return response.GetLink().GetCode();
	}
	/// <summary>
	/// First reserves a code with a lock request, and the reserved text becomes the new record's
	/// code. Either call failing shows the error and returns -1; otherwise the new record's value
	/// from the response is returned.
	/// </summary>
	protected override int CreateItemSequence(StatefulRecordBase item, int parentId) {
		string text = new string('0', SystemDefaults.GetMaxEntries());
		CallResult reservation = DelegateBridge.ConvertLockRequestToCallResultAlt(new LockRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		if(reservation.GetMode() != ResultCode.Success) {
			AppContext.ShowError(reservation.GetDescription());
			return -1;
		}
		TableDefinition3 record = item as TableDefinition3;
		StatusQueryResponse response = DelegateBridge.ConvertFileRecordToStatusQueryResponse(new FileRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record.GetName(), parentId, reservation.GetReservation().GetText(), record.GetWidth(), record.GetOrder(), record.GetLevel(), record.GetAlias(), null));
		if(response.GetMode() != ResultCode.Success) {
			AppContext.ShowError(response.GetDescription());
			return -1;
		}
		return response.GetRecord();
	}
	/// <summary>
	/// Factory target for OpenFormShared, so the shared picker creates this form type in whichever
	/// mode it asks for.
	/// </summary>
	private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
		return new FmaListForm(mode);
	}
	/// <summary>
	/// Export helpers for the code, FRC and budget columns, reading the record's type, format and
	/// prefix.
	/// </summary>
	private string CodeText(ColumnDefinition2 column, NodeBase node) {
		return TextOrEmpty(column, ((TableDefinition3)node).GetType());
	}
	private string FrcText(ColumnDefinition2 column, NodeBase node) {
		return TextOrEmpty(column, ((TableDefinition3)node).GetFormat());
	}
	private string BudgetText(ColumnDefinition2 column, NodeBase node) {
		return TextOrEmpty(column, ((TableDefinition3)node).GetPrefix());
	}
	/// <summary>
	/// The open list window, or null when none is open or its first load failed.
	/// </summary>
	private static FmaListForm instance;
	/// <summary>
	/// Root-level records from the last successful load; null after a failed one.
	/// </summary>
	private TableDefinition3[] records;
	private System.ComponentModel.IContainer components;
	private NameColumn colNumber;
	private CustomTextColumn colName;
	private CustomTextColumn colCode;
	private CustomTextColumn colFrc;
	private CustomTextColumn colBudget;
	private CustomTextColumn colDirection;
	private static CatalogPickerForm.FormFactory formFactory;
	/// <summary>
	/// Id of a group to leave out of the tree together with its whole subtree; null excludes
	/// nothing.
	/// </summary>
	private int? excludedGroupId = null;
}
