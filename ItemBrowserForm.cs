/*
 * Tree-grid browser of folders and column definitions built on CatalogPickerForm, running either
 * as a single MDI task-list window or as a modal picker. LoadItems fetches the catalog through
 * DelegateBridge and fills the grid: root folders recurse through AddChildRows, then the columns
 * that pass the filter follow. The overridden hooks send create, delete and move requests through
 * DelegateBridge and report a non-success result with AppContext.ShowError. In task-list mode the
 * form subscribes to logged entries and reloads when the catalog changes. The static instance and
 * that subscription are cleared together when the window closes or fails to load.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

internal sealed class ItemBrowserForm : CatalogPickerForm {
    
        /// <summary>
        /// The single task-list window; set in ShowForm, cleared by OnFormClosed or by a failed
        /// first load.
        /// </summary>
        private static ItemBrowserForm instance;
        private ColumnDefinition[] columnDefinitions;
        /// <summary>
        /// Set only by SelectItem; the folder with this id is skipped together with its whole
        /// subtree, because the continue also skips its recursive AddChildRows call.
        /// </summary>
        private System.Nullable<int> excludedFolderId = default(System.Nullable<int>);
        private System.ComponentModel.IContainer components;
        private NameColumn nameColumn;
        private CustomTextColumn descriptionColumn;
        /// <summary>
        /// Created on the first OpenLookup call and reused afterwards.
        /// </summary>
        private static CatalogPickerForm.FormFactory formFactory;
        
        protected ItemBrowserForm(CatalogPickerForm.FormMode mode) : base(mode) {
            this.InitializeComponent();
            this.Text = UiText.BrowserTitle();
            this.UpdateDropState();
            this.InitializeIcons();
            // Only the task-list window listens; the handler is removed in OnFormClosed or on
            // ShowForm's failure path, using a new delegate over the same method and instance.
            if (mode == CatalogPickerForm.FormMode.TaskList) {
                AppContext.AddEntryHandler(new EntryAction(this.OnEntryLogged));
            }
        }

        static ItemBrowserForm() {
        }

        private void OnEntryLogged(AuditEntry2 entry) {
            // Ignores every entry kind but CatalogChanged, and reloads only when IsDataStale
            // reports the shown data as outdated.
            if (this.GetMode() == CatalogPickerForm.FormMode.TaskList && entry.GetKind() == EventKind.CatalogChanged) {
                if (!this.IsDataStale()) {
                    return;
                }
                this.ReloadCatalog();
            }
        }

        protected override bool CanOpen() {
            // The form opens only for sessions with edit rights.
            return AppContext.GetSession().GetHasEditRights();
        }

        /// <summary>
        /// Within a parent, subfolder rows (image 0, marked) come first, each followed by its own
        /// descendants, and the filtered column rows (image 2) come last.
        /// </summary>
        private void AddChildRows(TreeGridRow parentRow, Folder folder) {
            if (folder.GetSubFolders() == null) {
                // Returning here also skips the column loop, so a folder whose subfolder list is
                // null adds no column rows.
                return;
            }
            foreach (Folder subFolder in folder.GetSubFolders()) {
                System.Nullable<int> excluded;
                int folderId;
                if (this.excludedFolderId.HasValue) {
                    excluded = this.excludedFolderId;
                    folderId = subFolder.GetId();
                    // True only when an id is set and equals this folder's; example: excluded 7
                    // skips folder 7 and keeps folder 8.
                    if (excluded.GetValueOrDefault() == folderId && excluded.HasValue) {
                        continue;
                    }
                }
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(subFolder.GetName());
                row.SetImageIndex(0);
                row.Tag = (object)subFolder;
                row.SetMarked(true);
                this.AddChildRows(row, subFolder);
            }
            foreach (ColumnDefinition column in folder.GetColumns()) {
                if (this.PassesItemFilter(column)) {
                    DataRowCollection rows = parentRow.GetChildRows();
                    object[] values = new object[2];
                    values[0] = column.GetName();
                    // The description is flattened to one line so it fits the single-line second
                    // grid column.
                    values[1] = DateComboHelper.ToSingleLine(column.GetDescription());
                    TreeGridRow columnRow = rows.AddValuesRow(values);
                    columnRow.Tag = (object)column;
                    columnRow.SetImageIndex(2);
                }
            }
        }

        /// <summary>
        /// Returns false after showing the error and emptying both the grid and the stored column
        /// definitions; on success the root rows are cleared before rebuilding, so a reload does
        /// not add duplicate rows.
        /// </summary>
        protected override bool LoadItems() {
            TableDefinition2 result = DelegateBridge.ConvertEntryListRequestToTableDefinition2(new EntryListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (result.GetMode() != ResultCode.Success) {
                AppContext.ShowError(result.GetDescription());
                this.columnDefinitions = null;
                Grid.GetRootRows().Clear();
                return false;
            }
            this.columnDefinitions = result.GetColumnDefinitions();
            Grid.GetRootRows().Clear();
            foreach (Folder folder in result.GetIndexDefinitions()) {
                System.Nullable<int> excluded;
                int folderId;
                if (this.excludedFolderId.HasValue) {
                    excluded = this.excludedFolderId;
                    folderId = folder.GetId();
                    if (excluded.GetValueOrDefault() == folderId && excluded.HasValue) {
                        continue;
                    }
                }
                TreeGridRow row = Grid.GetRootRows().AddTextRow(folder.GetName());
                row.Tag = (object)folder;
                row.SetImageIndex(0);
                row.SetMarked(true);
                this.AddChildRows(row, folder);
            }
            // Root-level columns are added after all folder subtrees, with the same filter and
            // layout as AddChildRows.
            foreach (ColumnDefinition column in result.GetColumnDefinitions()) {
                if (this.PassesItemFilter(column)) {
                    DataRowCollection rows = Grid.GetRootRows();
                    object[] values = new object[2];
                    values[0] = column.GetName();
                    values[1] = DateComboHelper.ToSingleLine(column.GetDescription());
                    TreeGridRow columnRow = rows.AddValuesRow(values);
                    columnRow.Tag = (object)column;
                    columnRow.SetImageIndex(2);
                }
            }
            return true;
        }

        protected override bool CanSelect(NodeBase node) {
            if (node == null) {
                return false;
            }
            // A non-null node must be a ColumnDefinition, or this cast throws.
            ColumnDefinition column = (ColumnDefinition)(object)node;
            return AccountEditorDialog.ShowExisting(column.GetId());
        }

        protected override bool IsValidCode(NodeBase node) {
            if (node == null) {
                return false;
            }
            // A non-null node must be a Folder, or this cast throws.
            Folder folder = (Folder)(object)node;
            return FolderRules.ShowExisting(folder.GetId());
        }

        protected override bool TryRemove(NodeBase node) {
            if (node == null) {
                return false;
            }
            ColumnDefinition column = (ColumnDefinition)(object)node;
            // The request carries the session limit, the owner id and the column id; only
            // ResultCode.Success counts as removed.
            LabeledSourceRecord result = DelegateBridge.ConvertCountedRecord2ToLabeledSourceRecord(new CountedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), column.GetId()));
            if (result.GetMode() != ResultCode.Success) {
                AppContext.ShowError(result.GetDescription());
                return false;
            }
            return true;
        }

        protected override bool CanDeleteNode(NodeBase node) {
            if (node == null) {
                return false;
            }
            Folder folder = (Folder)(object)node;
            // Same pattern as TryRemove, built from the folder id.
            ReferenceEntry result = DelegateBridge.ConvertSequencedMessage2ToReferenceEntry(new SequencedMessage2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), folder.GetId()));
            if (result.GetMode() != ResultCode.Success) {
                AppContext.ShowError(result.GetDescription());
                return false;
            }
            return true;
        }

        public override bool HasSelectedRow() {
            // PreserveSelection changes which tag type counts as a selection; GetCurrentRow must
            // not return null here.
            if (this.PreserveSelection) {
                return Grid.GetCurrentRow().Tag is StatefulRecordBase;
            }
            return Grid.GetCurrentRow().Tag is ColumnDefinition;
        }

        protected override bool TryGetSelectedId(out int id) {
            // Set to -1 first so the out value is defined before the dialog call writes it.
            id = -1;
            return AccountEditorDialog.ShowNew(out id);
        }

        protected override bool TryGetNextId(out int id) {
            id = -1;
            return FolderRules.ShowNew(out id);
        }

        protected override bool TryGetId(NodeBase node, out int id) {
            id = -1;
            if (node == null) {
                return false;
            }
            Folder folder = (Folder)(object)node;
            // The node is cast to Folder and passed to AccountEditorDialog.ShowEdit, which
            // supplies the id.
            return AccountEditorDialog.ShowEdit(folder, out id);
        }

        protected override bool TryGetRowId(ColumnSetBase columns, out int id) {
            id = -1;
            if (columns == null) {
                return false;
            }
            // The column set must be a Folder instance for this cast.
            Folder folder = (Folder)(object)columns;
            return FolderRules.ShowCreate(folder, out id);
        }

        public static void ShowForm() {
            // A second request reloads and raises the existing window instead of opening another.
            if (ItemBrowserForm.instance != null) {
                ItemBrowserForm.instance.ReloadCatalog();
                ItemBrowserForm.instance.BringToFront();
                return;
            }
            ItemBrowserForm.instance = new ItemBrowserForm(CatalogPickerForm.FormMode.TaskList);
            ItemBrowserForm.instance.MdiParent = (System.Windows.Forms.Form)AppContext.GetMainForm();
            // On a failed load the handler added by the constructor is removed and the instance is
            // disposed and cleared, so the next call starts fresh.
            if (!ItemBrowserForm.instance.LoadCatalog(false)) {
                AppContext.RemoveEntryHandler(new EntryAction(ItemBrowserForm.instance.OnEntryLogged));
                ItemBrowserForm.instance.Dispose();
                ItemBrowserForm.instance = null;
                return;
            }
            ItemBrowserForm.instance.ApplyStartupState();
            ItemBrowserForm.instance.Show();
        }

        public static ColumnDefinition SelectItem(System.Nullable<int> selectedId, System.Nullable<int> excludedFolderId, out bool accepted) {
            return ItemBrowserForm.SelectItem(selectedId, excludedFolderId, out accepted, null);
        }

        public static ColumnDefinition SelectItem(System.Nullable<int> selectedId, System.Nullable<int> excludedFolderId, out bool accepted, ItemPredicate filter) {
            // Outcomes: OK with a current row returns that row's tag with accepted true; Ignore
            // returns null with accepted true; any other result, or a failed load, returns null
            // with accepted false.
            accepted = true;
            ItemBrowserForm form = new ItemBrowserForm(CatalogPickerForm.FormMode.TaskPicker);
            try {
                form.excludedFolderId = excludedFolderId;
                form.ItemFilter = filter;
                if (!form.LoadCatalog(false)) {
                    accepted = false;
                    return null;
                }
                // Preselects the given id before the dialog opens.
                form.SelectRowById(selectedId, false);
                System.Windows.Forms.DialogResult result = form.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK && form.Grid.GetCurrentRow() != null) {
                    return (ColumnDefinition)form.Grid.GetCurrentRow().Tag;
                }
                if (result == System.Windows.Forms.DialogResult.Ignore) {
                    return null;
                }
            } finally {
                ((System.IDisposable)form).Dispose();
            }
            accepted = false;
            return null;
        }

        public static StatefulRecordBase OpenLookup(System.Nullable<int> selectedId, out bool accepted) {
            if (ItemBrowserForm.formFactory == null) {
                ItemBrowserForm.formFactory = new CatalogPickerForm.FormFactory(ItemBrowserForm.CreateForm);
            }
            return CatalogPickerForm.PickItem(ItemBrowserForm.formFactory, selectedId, out accepted);
        }

        private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e) {
            if (this.GetMode() == CatalogPickerForm.FormMode.TaskList) {
                // Only the task-list window clears the shared instance, so closing a picker leaves
                // the open list window registered.
                ItemBrowserForm.instance = null;
                AppContext.RemoveEntryHandler(new EntryAction(this.OnEntryLogged));
            }
        }

        protected override bool CanDeleteRow(TreeGridRow row) {
            if (row == null) {
                return false;
            }
            if (row.Tag == null) {
                return false;
            }
            // Only folder rows can be deleted; rows with a column tag or no tag return false.
            if (row.Tag is Folder) {
                return true;
            }
            return false;
        }

        protected override bool TryActivateItem(TreeGridRow row) {
            // The row must not be null; a folder sends a CountRecord2 request and a column a
            // DeleteRequest2 request, and any other tag returns false.
            Folder folder = row.Tag as Folder;
            ScalarRecord folderResult;
            if (folder != null) {
                folderResult = DelegateBridge.ConvertCountRecord2ToScalarRecord(new CountRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), folder.GetId()));
                if (folderResult.GetMode() != ResultCode.Success) {
                    AppContext.ShowError(folderResult.GetDescription());
                    return false;
                }
                return true;
            }
            ColumnDefinition column = row.Tag as ColumnDefinition;
            if (column != null) {
                TemplateRecord2 columnResult = DelegateBridge.ConvertDeleteRequest2ToTemplateRecord2(new DeleteRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), column.GetId()));
                if (columnResult.GetMode() != ResultCode.Success) {
                    AppContext.ShowError(columnResult.GetDescription());
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses the same request kinds as TryActivateItem but has no result, so a failure is only
        /// reported to the user.
        /// </summary>
        protected override void RemoveItem(TreeGridRow row) {
            Folder folder = row.Tag as Folder;
            KeyedTextEntry folderResult;
            if (folder != null) {
                folderResult = DelegateBridge.ConvertCountRecord2ToKeyedTextEntry(new CountRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), folder.GetId()));
                if (folderResult.GetMode() != ResultCode.Success) {
                    AppContext.ShowError(folderResult.GetDescription());
                }
                return;
            }
            ColumnDefinition column = row.Tag as ColumnDefinition;
            if (column != null) {
                KeyedTextEntry columnResult = DelegateBridge.ConvertDeleteRequest2ToKeyedTextEntry(new DeleteRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), column.GetId()));
                if (columnResult.GetMode() != ResultCode.Success) {
                    AppContext.ShowError(columnResult.GetDescription());
                }
            }
        }

        protected override void MoveRow(TreeGridRow sourceRow, TreeGridRow targetRow) {
            // The target row must carry a Folder; otherwise targetFolder is null and GetId throws.
            Folder targetFolder = targetRow.Tag as Folder;
            Folder folder = sourceRow.Tag as Folder;
            ResultValue result;
            if (folder != null) {
                // Resends the folder's id and name with the target folder as its new parent id.
                result = DelegateBridge.ConvertSerializableEntryToResultValue(new SerializableEntry(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), folder.GetId(), folder.GetName(), new System.Nullable<int>(targetFolder.GetId()), false, (string)null));
                if (result.GetMode() != ResultCode.Success) {
                    AppContext.ShowError(result.GetDescription());
                }
                // Reloads on failure too, so the grid shows what the server holds.
                this.ReloadCatalog();
                return;
            }
            ColumnDefinition column = sourceRow.Tag as ColumnDefinition;
            if (column != null) {
                // Columns are never moved; the user only gets a message.
                AppContext.ShowInfo(UiText.MoveNotAllowed());
            }
        }

        protected override void OnRowDoubleClick(TreeGridRow row) {
            int id = -1;
            Folder folder = row.Tag as Folder;
            if (folder != null) {
                // After a successful edit the catalog is reloaded and the edited row is selected
                // by the id the dialog returned.
                if (FolderRules.ShowEdit(folder, out id)) {
                    this.LoadCatalog(false);
                    this.SelectRowById(new System.Nullable<int>(id), true);
                }
                return;
            }
            ColumnDefinition column = row.Tag as ColumnDefinition;
            // A column row opens AccountEditorDialog.ShowCreate and reselects the returned id
            // after the reload.
            if (column != null && AccountEditorDialog.ShowCreate(column, out id)) {
                this.LoadCatalog(false);
                this.SelectRowById(new System.Nullable<int>(id), false);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        protected override bool AllowsFilter() {
            return true;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.nameColumn = new NameColumn();
            this.descriptionColumn = new CustomTextColumn();
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
            this.SuspendLayout();
            this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                        this.nameColumn,
                        this.descriptionColumn});
            this.Grid.SetShowLines(true);
            this.nameColumn.SetImage(null);
            this.nameColumn.HeaderText = UiText.NameHeader();
            this.nameColumn.Name = ResourceStore.ResolveString(-415591238);
            this.nameColumn.ReadOnly = true;
            this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.nameColumn.Width = this.nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
            this.descriptionColumn.HeaderText = UiText.DescriptionHeader();
            this.descriptionColumn.Name = ResourceStore.ResolveString(-415593741);
            this.descriptionColumn.ReadOnly = true;
            this.descriptionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            this.descriptionColumn.Width = this.descriptionColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(500, 300);
            this.Name = ResourceStore.ResolveString(-415590588);
            this.Text = ResourceStore.ResolveString(-415590588);
            ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
            this.ResumeLayout(false);
        }

        private void InitializeIcons() {
            // The folder image is added here; folder rows use image index 0.
            this.IconList.Images.Add((System.Drawing.Image)ImageResources.GetFolderImage());
            // The insert, insert-sibling and open buttons are shown only when CanEdit allows it.
            if (this.CanEdit()) {
                this.InsertButton.Visible = true;
                this.InsertSiblingButton.Visible = true;
                this.OpenButton.Visible = true;
            }
        }

        protected override bool AllowsClose() {
            return true;
        }

        /// <summary>
        /// Used by formFactory so PickItem can build this form in whatever mode it asks for.
        /// </summary>
        private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
            return new ItemBrowserForm(mode);
        }
    }
