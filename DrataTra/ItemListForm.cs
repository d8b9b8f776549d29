/*
 * Tree-grid catalog of navigation nodes. It runs either as one shared MDI list window (TaskList
 * mode) or as a modal picker (TaskPicker mode). LoadItems fetches every node through
 * DelegateBridge and fills the grid recursively. It skips the excluded id and leaves out hidden
 * nodes unless the filter is checked; hidden nodes that are shown get a strike-through font.
 * Opening, creating and deleting go through GroupService and DelegateBridge. In TaskList mode the
 * form subscribes to entry events so it can reload on FMA updates, and the static instance and the
 * handler are released when the form closes or fails to load.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DrataTra {
	internal sealed class ItemListForm : CatalogPickerForm {
		private NavigationNode[] nodes;
		/// <summary>
		/// The single open TaskList window. Show reuses it while it is non-null, and
		/// HandleFormClosed or a failed first load resets it.
		/// </summary>
		private static ItemListForm instance = null;
		private IContainer components;
		private NameColumn nameColumn;
		private static CatalogPickerForm.FormFactory formFactory = null;
		/// <summary>
		/// Id of a node to leave out, together with its whole subtree. It is set only by
		/// SelectItemWithFilter.
		/// </summary>
		private int? excludedId = null;

		protected ItemListForm(CatalogPickerForm.FormMode mode) : base(mode) {
			InitializeComponent();
			Text = UiText.ItemListFormTitle();
			UpdateDropState();
			UpdateButtons();
			if (mode == CatalogPickerForm.FormMode.TaskList) {
				AppContext.AddEntryHandler(new EntryAction(OnEntryChanged));
			}
		}

		/// <summary>
		/// Reloads only for FMA update events in list mode, and only when IsDataStale reports the
		/// shown data as outdated.
		/// </summary>
		private void OnEntryChanged(AuditEntry2 entry) {
			if (GetMode() == CatalogPickerForm.FormMode.TaskList) {
				if (entry.GetKind() == EventKind.FMAUpdate) {
					if (!IsDataStale()) {
						return;
					}
					ReloadCatalog();
				}
			}
		}

		protected override bool CanOpen() {
			return AppContext.GetSession().CanEditContractors();
		}

		/// <summary>
		/// Recursion happens only for rows that were added, so a child skipped by exclusion or
		/// hiding also drops all its descendants.
		/// </summary>
		private void AddChildRows(TreeGridRow parentRow, NavigationNode parent) {
			if (parent.GetChildren8() == null) {
				return;
			}
			foreach (NavigationNode child in parent.GetChildren8()) {
				if (excludedId.HasValue) {
					int? excluded = excludedId;
					int childId = child.GetId();
					// Equivalent to excludedId == childId. For example, excludedId 7 skips node 7
					// and everything under it.
					if (excluded.GetValueOrDefault() == childId && (excluded.HasValue)) {
						continue;
					}
				}
				// A node is shown when filtering is unsupported, the filter is checked, or the
				// node is not hidden. With filtering supported but unchecked, a hidden node is
				// skipped; once checked, it appears in the strike font.
				if (!IsFilterSupported() || IsFilterChecked() || !child.GetIsHidden()) {
					TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetTitle());
					row.SetImageIndex(0);
					row.Tag = child;
					if (IsFilterSupported() && child.GetIsHidden()) {
						row.GetCells()[0].Style.Font = GetStrikeFont();
					}
					AddChildRows(row, child);
				}
			}
		}

		/// <summary>
		/// If the status is not Success, the error is shown and both nodes and the grid are
		/// cleared, so no old rows remain. On success the root rows are cleared and rebuilt from
		/// scratch.
		/// </summary>
		protected override bool LoadItems() {
			RecordTable table = DelegateBridge.ConvertPayloadRecord3ToRecordTable(new PayloadRecord3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if (table.GetMode() != ResultCode.Success) {
				AppContext.ShowError(table.GetDescription());
				nodes = null;
				Grid.GetRootRows().Clear();
				return false;
			}
			nodes = table.GetRows();
			Grid.GetRootRows().Clear();
			foreach (NavigationNode node in nodes) {
				if (excludedId.HasValue) {
					int? excluded = excludedId;
					int nodeId = node.GetId();
					if (excluded.GetValueOrDefault() == nodeId && (excluded.HasValue)) {
						continue;
					}
				}
				if (!IsFilterSupported() || IsFilterChecked() || !node.GetIsHidden()) {
					TreeGridRow row = Grid.GetRootRows().AddTextRow(node.GetTitle());
					row.Tag = node;
					row.SetImageIndex(0);
					if (IsFilterSupported() && node.GetIsHidden()) {
						row.GetCells()[0].Style.Font = GetStrikeFont();
					}
					AddChildRows(row, node);
				}
			}
			return true;
		}

		/// <summary>
		/// The cast assumes every row tag is a NavigationNode. Editing is delegated to GroupService
		/// by the node's id.
		/// </summary>
		protected override bool CanSelect(NodeBase item) {
			if (item == null) {
				return false;
			}
			NavigationNode node = (NavigationNode)item;
			return GroupService.EditById(node.GetId());
		}

		/// <summary>
		/// Sends a delete request for the node's id. A status other than Success is shown and
		/// reported as failure.
		/// </summary>
		protected override bool TryRemove(NodeBase item) {
			if (item == null) {
				return false;
			}
			NavigationNode node = (NavigationNode)item;
			ValueEntry result = DelegateBridge.ConvertListRequestToValueEntry(new ListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId()));
			if (result.GetMode() != ResultCode.Success) {
				AppContext.ShowError(result.GetDescription());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Delegates to GroupService.Create and passes its id back unchanged.
		/// </summary>
		protected override bool TryGetSelectedId(out int id) {
			id = -1;
			return GroupService.Create(out id);
		}

		/// <summary>
		/// Same as TryGetSelectedId, but creates the group inside the given node through
		/// GroupService.CreateIn.
		/// </summary>
		protected override bool TryGetId(NodeBase item, out int id) {
			id = -1;
			if (item == null) {
				return false;
			}
			NavigationNode node = (NavigationNode)item;
			return GroupService.CreateIn(node, out id);
		}

		/// <summary>
		/// A second call reuses the open window: it reloads and brings it to front. If the first
		/// load fails, the constructor's entry handler is removed, the form is disposed and
		/// instance goes back to null, so the next call tries again.
		/// </summary>
		public static new void Show() {
			if (instance != null) {
				instance.ReloadCatalog();
				instance.BringToFront();
				return;
			}
			instance = new ItemListForm(CatalogPickerForm.FormMode.TaskList);
			instance.MdiParent = AppContext.GetMainWindow();
			if (!instance.LoadCatalog(false)) {
				AppContext.RemoveEntryHandler(new EntryAction(instance.OnEntryChanged));
				instance.Dispose();
				instance = null;
				return;
			}
			((Form)instance).Show();
		}

		public static NavigationNode SelectItem(int? selectedId, int? excludeId, out bool selected) {
			return SelectItemWithFilter(selectedId, excludeId, out selected, null);
		}

		/// <summary>
		/// selected starts true. OK with a current row returns that row's node. Ignore returns null
		/// with selected still true. A failed load, any other close, or OK with no current row ends
		/// with selected false and null.
		/// </summary>
		public static NavigationNode SelectItemWithFilter(int? selectedId, int? excludeId, out bool selected, ItemPredicate filter) {
			selected = true;
			ItemListForm form = new ItemListForm(CatalogPickerForm.FormMode.TaskPicker);
			try {
				form.excludedId = excludeId;
				form.ItemFilter = filter;
				if (!form.LoadCatalog(false)) {
					selected = false;
					return null;
				}
				form.SelectRowById(selectedId, false);
				DialogResult result = form.ShowDialog();
				if (result == DialogResult.OK && form.Grid.GetCurrentRow() != null) {
					return (NavigationNode)form.Grid.GetCurrentRow().Tag;
				}
				if (result == DialogResult.Ignore) {
					return null;
				}
			} finally {
				form.Dispose();
			}
			selected = false;
			return null;
		}

		/// <summary>
		/// Creates the factory delegate once and keeps it in a static field. The base PickRow
		/// builds its forms through it.
		/// </summary>
		public static ColumnSetBase CreateSelector(int? selectedId, out bool selected) {
			if (formFactory == null) {
				formFactory = new CatalogPickerForm.FormFactory(CreateForm);
			}
			return CatalogPickerForm.PickRow(formFactory, selectedId, out selected);
		}

		/// <summary>
		/// Only the list window owns the static instance and the entry subscription, so closing a
		/// picker leaves both untouched.
		/// </summary>
		private void HandleFormClosed(object sender, FormClosedEventArgs e) {
			if (GetMode() == CatalogPickerForm.FormMode.TaskList) {
				instance = null;
				AppContext.RemoveEntryHandler(new EntryAction(OnEntryChanged));
			}
		}

		protected override bool IsMdiChildAllowed() {
			return true;
		}

		protected override bool SupportsHiding() {
			return true;
		}

		protected override ActionKind GetExportFormat() {
			return ActionKind.Reset;
		}

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			nameColumn = new NameColumn();
			((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
			SuspendLayout();
			Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] { nameColumn });
			Grid.SetShowLines(true);
			nameColumn.SetImage(null);
			nameColumn.HeaderText = UiText.CatalogNameHeader();
			nameColumn.Name = ResourceStore.ResolveString(-415590778);
			nameColumn.ReadOnly = true;
			nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
			nameColumn.Width = nameColumn.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
			FormClosed += new FormClosedEventHandler(HandleFormClosed);
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(500, 300);
			Name = ResourceStore.ResolveString(-415590744);
			Text = ResourceStore.ResolveString(-415590744);
			((System.ComponentModel.ISupportInitialize)Grid).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Shows the insert and open buttons when editing is allowed; otherwise their visibility is
		/// left as it is.
		/// </summary>
		private void UpdateButtons() {
			if (CanEdit()) {
				InsertButton.Visible = true;
				OpenButton.Visible = true;
			}
		}

		protected override bool AllowsClose() {
			return true;
		}

		private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
			return new ItemListForm(mode);
		}
	}
}
