/*
 * Lists account groups in a grid, either as one shared list window or as a modal picker, and opens
 * create, edit, delete and per-group request actions. ShowOrActivate keeps a single list-mode
 * instance in openInstance, which the FormClosed handler clears; SelectItemWithOwner builds a
 * picker that is disposed when it returns. LoadItems fetches the groups through DelegateBridge and
 * tags each grid row with its ExportOptions item, which the menu, double-click and selection code
 * read back. Only in list mode does the form subscribe OaDispatch to AppContext entries, so
 * account-group events reload stale data.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

/// <summary>
/// 账户组维护类
/// </summary>
internal sealed class SegmentListForm : CatalogPickerForm
{
    /// <summary>
    /// The shared list-mode window. ShowOrActivate sets it; the FormClosed handler or a failed
    /// first load reset it to null.
    /// </summary>
    private static SegmentListForm openInstance;
    /// <summary>
    /// Items from the last successful LoadItems, or null after a failed load.
    /// </summary>
    private ExportOptions[] loadedItems;
    /// <summary>
    /// Set only by SelectItemWithOwner on the picker instance, before the catalog loads.
    /// </summary>
    private int? subjectId = null;

     /// <summary>
    /// 单布局初始化
    /// </summary>
    /// <param name="enumLoadType"></param>
    protected SegmentListForm(FormMode enumLoadType)
        : base(enumLoadType)
    {
        // Builds the grid columns before the title, icon and menu changes below. The Text set
        // inside this call is replaced on the next line.
        this.OAComponents_Initialize();
        Text = UiText.AccountGroupListTitle();
        IconList.Images.Add(Images.GroupIcon());
        // LoadItems adds every group as a root row, so these tree controls would have nothing to
        // act on.
        InsertSiblingButton.Visible = false;
        ExpandAllButton.Visible = false;
        CollapseAllButton.Visible = false;
        UpdateDropState();
        ToolStripItem itmRefresh = GridContextMenu.Items.Add(UiText.RefreshItemText());
        itmRefresh.Click += itmRefresh_Click;
        // The menu item shows only for administrators or Edit view mode; the click handler checks
        // the same condition again.
        if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().GetViewMode() == ViewMode.Edit)
        {
            itmRefresh.Visible = true;
        }
        else
        {
            itmRefresh.Visible = false;
        }
        
        // Only the list-mode window listens for entries; ShowOrActivate removes the handler when
        // the first load fails, and the FormClosed handler removes it on close.
        if (enumLoadType == FormMode.TaskList)
        {
            AppContext.AddEntryHandler(new EntryAction(OaDispatch));
        }
    }
    private void itmRefresh_Click(object sender, EventArgs e)
    {
        if (!AppContext.GetSession().IsAdministrator() && AppContext.GetSession().GetViewMode() != ViewMode.Edit)
        {
            return;
        }
        // Returns quietly when no row is current or the current row has no tag, e.g. in an empty
        // grid.
        if (Grid.GetCurrentRow() == null) return;

        NodeBase tagItem = (NodeBase)Grid.GetCurrentRow().Tag;
        if (tagItem == null) return;
        // Row tags are the ExportOptions items set in LoadItems.
        ExportOptions AccountGroup = (ExportOptions)tagItem;

        String strQuestion = String.Format(UiText.RefreshConfirmFormat(), AccountGroup.GetTitle());
        if (AppContext.AskYesNo(strQuestion) != DialogResult.Yes) { return; }

        // Sends the session limit, owner id and the group's identifier in a ConfigRequest3, and
        // converts the reply to a ScalarResult.
        ScalarResult wjAccountGroupApplyResult = DelegateBridge.ConvertConfigRequest3ToScalarResult(new ConfigRequest3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), AccountGroup.GetIdentifier3()));
        if (wjAccountGroupApplyResult.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(wjAccountGroupApplyResult.GetDescription());
        }
            // Runs after both success and failure, so the grid shows the data as it stands after
            // the request either way.
            ReloadCatalog();

    }

    /// <summary>
    /// 处理刷新消息
    /// </summary>
    /// <param name="je"></param>
    private void OaDispatch(AuditEntry2 je)
    {
        // Reloads only when all three checks pass: this is the list window, the entry concerns
        // account groups, and IsDataStale reports the loaded data as out of date.
        if(GetMode() != FormMode.TaskList) return;
        if(je.GetKind() != EventKind.AccountGroup) return;
        if(!IsDataStale()) return;

        ReloadCatalog();
    }
    protected override bool CanOpen()
    {
        // Opening is allowed only in Edit view mode; unlike the menu item, administrator status is
        // not checked here.
        return (AppContext.GetSession().GetViewMode() == ViewMode.Edit);
    }
    protected override bool AllowsClose()
    {
        return true;
    }
    /// <summary>
    /// 加载账户组列表
    /// </summary>
    /// <returns></returns>
    protected override bool LoadItems()
    {
        // Requests the list with the session limit and owner id.
        ListResponse objListResponse = DelegateBridge.ConvertPlainDataRecordToListResponse(new PlainDataRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (objListResponse.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(objListResponse.GetDescription());
            // On failure the grid is emptied and loadedItems is cleared, so no rows from an
            // earlier load remain, and the caller receives false.
            loadedItems = null;
            Grid.GetRootRows().Clear();
            return false;
        }
        loadedItems = objListResponse.GetItems();
        Grid.GetRootRows().Clear();
        // The type column shows for administrators and for the Edit or View view modes, and is
        // hidden otherwise.
        if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().GetViewMode() == ViewMode.Edit || AppContext.GetSession().GetViewMode() == ViewMode.View)
        {
            colMainType.Visible = true;
        }
        else
        {
            colMainType.Visible = false;
        }
        foreach (ExportOptions thisAccountGroup in objListResponse.GetItems())
        {
            // Items rejected by PassesItemFilter get no row but still remain in loadedItems.
            if (!PassesItemFilter(thisAccountGroup)) continue;

            DataRowCollection objRows = Grid.GetRootRows();
            // The three values fill the code, name and type columns in order; e.g. a group whose
            // IsModified is true shows the Yes text in the type column.
            object[] objValues = new object[3];
            objValues[0] = thisAccountGroup.GetTitle();
            objValues[1] = thisAccountGroup.GetCaption();
            objValues[2] = thisAccountGroup.IsModified() ? UiText.YesText() : UiText.NoText();
            TreeGridRow objRow = objRows.AddValuesRow(objValues);
            // The tag keeps the item so the menu, double-click and picker code can read it back
            // from the row.
            objRow.Tag = thisAccountGroup;
            objRow.SetImageIndex(2);
        }
        return true;
    }
    protected override bool CanSelect(NodeBase objSource)
    {
        if (objSource == null) { return false; }
        ExportOptions thisAccountGroup = (ExportOptions)objSource;
        // Returns what the edit dialog call returns for this item's identifier.
        return ShareDialog.ShowEditDialogById(thisAccountGroup.GetIdentifier3());
    }
    protected override bool TryRemove(NodeBase objSource)
    {
        if (objSource == null)
        {
            return false;
        }
        ExportOptions thisAccountGroup = (ExportOptions)objSource;
        //将要删除的账户组
        DeleteResult thisAccountGroupDelete = DelegateBridge.ConvertCodePacketToDeleteResult(new CodePacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), thisAccountGroup.GetIdentifier3()));
        if (thisAccountGroupDelete.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(thisAccountGroupDelete.GetDescription());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 当前行是否为账户组
    /// </summary>
    /// <returns></returns>
    public override bool HasSelectedRow()
    {
        // True only when the current row's tag is an ExportOptions item; a row with a null tag
        // gives false.
        return (Grid.GetCurrentRow().Tag is ExportOptions);
    }
    protected override bool TryGetSelectedId(out int iTheLeafSnID)
    {
        iTheLeafSnID = -1;
        // The create dialog supplies the id through the out parameter, and its return value is
        // passed straight through.
        return ShareDialog.ShowCreateDialog(out iTheLeafSnID);
    }
    /// <summary>
    /// 加载本类
    /// </summary>
    public static void ShowOrActivate()
    {
        // A second call reloads and raises the existing window instead of opening another.
        if (openInstance != null)
        {
            openInstance.ReloadCatalog();
            openInstance.BringToFront();
            return;
        }

        openInstance = new SegmentListForm(FormMode.TaskList);
        // The window is hosted as an MDI child of the main form.
        openInstance.MdiParent = AppContext.GetMainForm();
        //再加载这个界面的数据
        if (!openInstance.LoadCatalog(false))
        {
            // A failed first load undoes the constructor's handler registration and disposes the
            // form, then clears openInstance, so the next call starts fresh.
            AppContext.RemoveEntryHandler(openInstance.OaDispatch);
            openInstance.Dispose();
            openInstance = null;
            return;
        }

        openInstance.Show();
    }

    public static ExportOptions SelectItem(int? iParentPayGroupID, int? SubjectID, out bool picked)
    {
        // Same as SelectItemWithOwner, with no item predicate.
        return SelectItemWithOwner(iParentPayGroupID, SubjectID, out picked, null);
    }
    /// <summary>
    /// 加载本类,并返回选择的账户组
    /// </summary>
    /// <returns></returns>
    public static ExportOptions SelectItemWithOwner(int? iParentPayGroupID, int? SubjectID, out bool picked, ItemPredicate sFieldDeleteList)
    {
        // picked stays true only when OK is chosen with a current row, or the dialog returns
        // Ignore. A failed load, OK with no current row and every other result clear it.
        picked = true;
        // The using block disposes the picker on every return path.
        using (SegmentListForm _objModalForm = new SegmentListForm(FormMode.TaskPicker))
        {
            // Both values are set before LoadCatalog so they are already in place when the rows
            // load.
            _objModalForm.subjectId = SubjectID;
            _objModalForm.ItemFilter = sFieldDeleteList;
            //再加载这个界面的数据
            if (!_objModalForm.LoadCatalog(false)) { picked = false; return null; }
            // Preselects the row for the given id before the dialog opens.
            _objModalForm.SelectRowById(iParentPayGroupID, false);
            //用户终操作后,读取结果
            DialogResult modRst = _objModalForm.ShowDialog();
            if (modRst == DialogResult.OK)
            {
                if (_objModalForm.Grid.GetCurrentRow() != null)
                {
                    return (ExportOptions)_objModalForm.Grid.GetCurrentRow().Tag;
                }
            }
            else if (modRst == DialogResult.Ignore)
            {
                // Ignore returns null with picked still true, which lets callers tell an explicit
                // empty choice from a cancel.
                return null;
            }
        }

        // Reached for Cancel and every other result, and for OK with no current row; e.g. closing
        // the dialog with Cancel yields null with picked false.
        picked = false;
        return null;
    }
    protected override bool CanDeleteRow(TreeGridRow objRow)
    {
        // Always false, so no row passes this deletion check.
        return false;
    }
    /// <summary>
    /// 修改指定记录
    /// </summary>
    /// <returns></returns>
    protected override void OnRowDoubleClick(TreeGridRow objRow)
    {
        // Reloads and reselects the edited id only when the row holds an item and the dialog call
        // returns true; otherwise the grid is left as it is.
        int iEditedID = -1;
        ExportOptions objSource = objRow.Tag as ExportOptions;
        if (objSource != null && ShareDialog.ShowCreateFromSource(objSource, out iEditedID))
        {
            this.LoadCatalog(false);
            SelectRowById(iEditedID, false);
        }
    }
    protected override bool AllowsFilter()
    {
        return false;
    }
    protected override bool IsMdiChildAllowed()
    {
        return false;
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container only on explicit disposal, then lets the base form
        // release its own resources.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #region 窗口设计器生成的代码

    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    private NameColumn colMainCode;
    private CustomTextColumn colMainName,colMainType;
    #region Windows 窗体设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void OAComponents_Initialize()
    {

        // The columns are created and added inside BeginInit/EndInit and
        // SuspendLayout/ResumeLayout, so the grid applies them together.
        this.colMainCode = new NameColumn();
        this.colMainName = new CustomTextColumn();
        this.colMainType= new CustomTextColumn();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();
        // 
        // Grid
        // 
        this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.colMainCode,
        this.colMainName,
        this.colMainType}
     );
        this.Grid.SetShowLines(false);
        // 
        // colMainCode
        // 
        this.colMainCode.SetImage(null);
        this.colMainCode.HeaderText = UiText.CodeHeader();
        this.colMainCode.Name = ResourceStore.ResolveString(-415514301);
        this.colMainCode.ReadOnly = true;
        this.colMainCode.SortMode = DataGridViewColumnSortMode.Programmatic;
        // The width is measured while the column is set up, before LoadItems adds any rows, plus 5
        // pixels.
        this.colMainCode.Width = colMainCode.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        // 
        // colMainName
        // 
        this.colMainName.HeaderText = UiText.NameHeader();
        this.colMainName.Name = ResourceStore.ResolveString(-415592114);
        this.colMainName.ReadOnly = true;
        this.colMainName.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.colMainName.Width = this.colMainName.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        // 
        // colMainType
        // 
        this.colMainType.HeaderText=UiText.TypeHeader();
        this.colMainType.Name = ResourceStore.ResolveString(-415514259);
        this.colMainType.ReadOnly = true;
        this.colMainType.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.colMainType.Width = this.colMainName.GetPreferredWidth(DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        // 
        // SegmentListForm
        // 
        FormClosed += (delegate(object sender, FormClosedEventArgs e)
        {
            // Only the list-mode window clears openInstance and unsubscribes OaDispatch on close;
            // picker forms never registered the handler.
            if (GetMode() == FormMode.TaskList)
            {
                openInstance = null;
                AppContext.RemoveEntryHandler(OaDispatch);
            }

        });
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(500, 300);
        this.Name = ResourceStore.ResolveString(-415514246);
        this.Text = ResourceStore.ResolveString(-415514246);
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion
    #endregion
}
