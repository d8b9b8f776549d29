using System;

/// <summary>
/// Folder picker showing the nested folder tree; one non-modal instance lives in Select mode, and
/// modal instances are built per call.
/// </summary>
internal sealed class ItemSelectorForm:CatalogPickerForm
{
	private static ItemSelectorForm instance;

	protected ItemSelectorForm(CatalogPickerForm.FormMode mode):base(mode)
	{
		InitializeComponent();
		this.Text = UiText.GetFoldersTitle();
		UpdateDropState();
		UpdateButtons();
		if (mode == CatalogPickerForm.FormMode.TaskList)
		{
			// Only the non-modal picker listens for audit entries; the FormClosed handler removes
			// this registration again.
			AppContext.AddEntryHandler(OnAuditEntry);
		}
	}

	private void  OnAuditEntry(AuditEntry2 entry)
	{
		if (GetMode() == CatalogPickerForm.FormMode.TaskList)
		{
			if (entry.GetKind() == EventKind.FoldersChanged)
			{
				// A folder change reloads only when the shown data is stale, which avoids
				// redundant reloads.
				if (!IsDataStale())
				{
					return ;
				}
				ReloadCatalog();
			}
		}
	}

	protected override  bool CanOpen()
	{
		if (AppContext.GetSession().GetViewMode() != ViewMode.Edit)
		{
			return false;
		}
		return true;
	}

	private FolderNode[] folders;

	private System.Nullable<int> excludedId;

	/// <summary>
	/// Adds each child folder recursively, skipping the excluded folder and, when the filter is
	/// unchecked, hidden folders. A skipped folder's whole subtree is dropped with it.
	/// </summary>
	private void  AddChildRows(TreeGridRow parentRow, FolderNode parentFolder)
	{
		if (parentFolder.GetChildren12() == null)
		{
			return ;
		}
		FolderNode[] tmpL;
		tmpL = parentFolder.GetChildren12();
		for (int i = 0; i < tmpL.Length; i++)
		{
			FolderNode l = tmpL[i];
			if (excludedId.HasValue)
			{
				System.Nullable<int> n = excludedId;
				int nodeId = l.GetNodeId();
				// Lifted comparison: it matches only when excludedId has a value equal to the node
				// id.
				if (n.GetValueOrDefault() == nodeId && n.HasValue)
				{
					continue;
				}
			}
			if (IsFilterSupported() && !IsFilterChecked() && l.GetIsHidden())
			{
				continue;
			}
			TreeGridRow obj = parentRow.GetChildRows().AddTextRow(l.GetNodeName());
			obj.SetImageIndex(0);
			obj.Tag = l;
			if (IsFilterSupported() && l.GetIsHidden())
			{
				// Hidden folders that stay visible are shown struck through.
				obj.GetCells()[0].Style.Font = GetStrikeFont();
			}
			AddChildRows(obj, l);
		}
	}

	protected override bool LoadItems()
	{
		LoadResult jm = DelegateBridge.ConvertSelectableRecordToLoadResult(new SelectableRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
		// On failure the rows and cached folders are cleared so no stale tree remains visible.
		if (jm.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(jm.GetDescription());
			folders = null;
			Grid.GetRootRows().Clear();
			return false;
		}
		folders = jm.GetFolders();
		Grid.GetRootRows().Clear();
		FolderNode[] tmpL;
		tmpL = folders;
		for (int i = 0; i < tmpL.Length; i++)
		{
			FolderNode l = tmpL[i];
			if (excludedId.HasValue)
			{
				System.Nullable<int> n = excludedId;
				int nodeId = l.GetNodeId();
				if (n.GetValueOrDefault() == nodeId && n.HasValue)
				{
					continue;
				}
			}
			if (IsFilterSupported() && !IsFilterChecked() && l.GetIsHidden())
			{
				continue;
			}
			TreeGridRow obj = Grid.GetRootRows().AddTextRow(l.GetNodeName());
			obj.Tag = l;
			obj.SetImageIndex(0);
			if (IsFilterSupported() && l.GetIsHidden())
			{
				obj.GetCells()[0].Style.Font = GetStrikeFont();
			}
			AddChildRows(obj, l);
		}
		return true;
	}

	protected override bool CanSelect(NodeBase node)
	{
		if (node == null)
		{
			return false;
		}
		FolderNode p = (FolderNode) node;
		return EditEntryForm.ShowEditById(p.GetNodeId());
	}

	protected override bool TryRemove(NodeBase node)
	{
		if (node == null)
		{
			return false;
		}
		FolderNode p = (FolderNode) node;
		ItemResponse rs = DelegateBridge.ConvertListRequest2ToItemResponse(new ListRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), p.GetNodeId()));
		if (rs.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(rs.GetDescription());
			return false;
		}
		return true;
	}

	protected override bool TryGetSelectedId(out int id)
	{
		id = - 1;
		return EditEntryForm.ShowNewDialog(out id);
	}

	protected override bool TryGetId(NodeBase node, out int id)
	{
		id = - 1;
		if (node == null)
		{
			return false;
		}
		FolderNode p = (FolderNode) node;
		return EditEntryForm.ShowAddDialog(p, out id);
	}

	/// <summary>
	/// Reuses the single open picker by reloading and raising it; a new one is kept only if its
	/// first load succeeds.
	/// </summary>
	public static void ShowOrActivate()
	{
		if (instance != null)
		{
			instance.ReloadCatalog();
			instance.BringToFront();
			return ;
		}
		instance = new ItemSelectorForm(CatalogPickerForm.FormMode.TaskList);
		instance.MdiParent = AppContext.GetMainForm();
		if (!instance.LoadCatalog(false))
		{
			AppContext.RemoveEntryHandler(instance.OnAuditEntry);
			instance.Dispose();
			instance = null;
			return ;
		}
		instance.Show();
	}

	public static FolderNode SelectItem(System.Nullable<int> selectedId, System.Nullable<int> excludeId, out bool cancelled)
	{
		return SelectItemWithFilter(selectedId, excludeId, out cancelled, null);
	}

	/// <summary>
	/// Returns the chosen folder, or null. cancelled stays true only when the dialog closes with
	/// neither OK nor Ignore; a failed load, Ignore, or OK with no current row all report false.
	/// </summary>
	public static FolderNode SelectItemWithFilter(System.Nullable<int> selectedId, System.Nullable<int> excludeId, out bool cancelled, ItemPredicate filter)
	{
		cancelled = true;
		ItemSelectorForm frm = new ItemSelectorForm(CatalogPickerForm.FormMode.TaskPicker);
		try
		{
			frm.excludedId = excludeId;
			frm.ItemFilter = filter;
			if (!frm.LoadCatalog(false))
			{
				// A load failure is not counted as a user cancel.
				cancelled = false;
				return null;
			}
			frm.SelectRowById(selectedId, false);
			System.Windows.Forms.DialogResult rs = frm.ShowDialog();
			if (rs == System.Windows.Forms.DialogResult.OK)
			{
				if (frm.Grid.GetCurrentRow() != null)
				{
					return (FolderNode) frm.Grid.GetCurrentRow().Tag;
				}
			}
			else if (rs == System.Windows.Forms.DialogResult.Ignore)
			{
				return null;
			}
		}
		finally
		{
			frm.Dispose();
		}
		cancelled = false;
		return null;
	}

	protected override bool IsMdiChildAllowed()
	{
		return true;
	}

	protected override bool SupportsHiding()
	{
		return true;
	}

	protected override ActionKind GetExportFormat()
	{
		return ActionKind.Delete;
	}

	protected override void  Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void  InitializeComponent()
	{
		this.nameColumn = new NameColumn();
		((System.ComponentModel.ISupportInitialize) (this.Grid)).BeginInit();
		this.SuspendLayout();
		//
		//Grid
		//
		this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]{this.nameColumn});
		this.Grid.SetShowLines(true);
		//
		//nameColumn
		//
		this.nameColumn.SetImage(null);
		this.nameColumn.HeaderText = UiText.GetNameHeader();
		this.nameColumn.Name = "qgNameColumn";
		this.nameColumn.ReadOnly = true;
		this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
		this.nameColumn.Width = this.nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
		this.FormClosed += delegate(object sender, System.Windows.Forms.FormClosedEventArgs args)
		{
			if (GetMode() == CatalogPickerForm.FormMode.TaskList)
			{
				instance = null;
				AppContext.RemoveEntryHandler(OnAuditEntry);
			}
		};
		//
		//VISSelect
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.ClientSize = new System.Drawing.Size(500, 300);
		this.Name = "VISSelect";
		this.Text = "VISSelect";
		((System.ComponentModel.ISupportInitialize) (this.Grid)).EndInit();
		this.ResumeLayout(false);
	}

	private void  UpdateButtons()
	{
		if (CanEdit())
		{
			this.InsertButton.Visible = true;
			this.OpenButton.Visible = true;
		}
	}

	protected override bool AllowsClose()
	{
		return true;
	}

	private System.ComponentModel.IContainer components;
	private NameColumn nameColumn;
}
