/*
 * Lists GroupNode items as a tree grid, either as the one MDI child list window kept in the static
 * window field or as a modal picker created for each SelectParty call. LoadItems fetches the items
 * through DelegateBridge with the session's limit and owner id, caches them in maps, and builds
 * rows recursively. It leaves out the excluded id and, depending on the filter, hidden nodes. In
 * list mode the constructor subscribes to change entries, and the subscription is dropped when the
 * window closes or fails its first load.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// 科目検索画面
/// </summary>
internal sealed class LookupService : CatalogPickerForm
{
    /// <summary>
    /// 科目検索ウインドウ
    /// </summary>
    private static LookupService window;

    /// <summary>
    /// 科目コレクション
    /// </summary>
    private GroupNode[] maps;

    /// <summary>
    /// 画面コンポーネント
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// 科目名のコラム
    /// </summary>
    private NameColumn ColumnSubject;

    /// <summary>
    /// 科目検索画面の生成デリゲート
    /// </summary>
    private static CatalogPickerForm.FormFactory search;

    /// <summary>
    /// 除外する科目ID
    /// </summary>
    private int? exceptMapId = null;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="mode">科目検索の起動方法</param>
    protected LookupService(CatalogPickerForm.FormMode mode)
        : base(mode)
    {
        InitializeComponent();
        Text = UiText.LookupTitle();
        UpdateDropState();
        ShowEditButtons();

        // Registration happens only in list mode, matching the removal in the close handler and in
        // ShowForm.
        if (mode == CatalogPickerForm.FormMode.TaskList)
        {
            // 更新イベントを登録
            AppContext.AddEntryHandler(new EntryAction(OnEntryChanged));
        }
    }

    /// <summary>
    /// 更新イベントの処理
    /// </summary>
    /// <param name="entry"></param>
    private void OnEntryChanged(AuditEntry2 entry)
    {
        // Only GroupChanged entries reach the reload; other kinds and picker-mode forms are
        // ignored.
        if (GetMode() == CatalogPickerForm.FormMode.TaskList && entry.GetKind() == EventKind.GroupChanged)
        {
            // There is no reload when IsDataStale reports the data as current.
            if (!IsDataStale())
            {
                return;
            }
            ReloadCatalog();
        }
    }

    /// <summary>
    /// 科目項目の木を構築
    /// </summary>
    /// <param name="parent">科目項目の親行</param>
    /// <param name="node">科目項目ノード</param>
    private void AddChildRows(TreeGridRow parent, GroupNode node)
    {
        // A null child array marks the end of a branch.
        if (node.GetChildren7() == null) return;
        foreach (GroupNode n in node.GetChildren7())
        {
            // 除外する科目
            if (exceptMapId != null && n.GetLevel() == exceptMapId) continue;

            // Worked case: with filtering supported, IsFilterChecked false and the node hidden,
            // all three tests fail and the node and its subtree are left out; with IsFilterChecked
            // true, the same node is added and struck through below.
            if (!IsFilterSupported() || IsFilterChecked() || !n.GetIsHidden())
            {
                TreeGridRow row = parent.GetChildRows().AddTextRow(n.GetName());
                row.SetImageIndex(0);
                row.Tag = n;

                if (IsFilterSupported() && n.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }

                // 下位ノードの階層探索
                AddChildRows(row, n);
            }
        }
    }

    #region 検索デリゲート処理

    /// <summary>
    /// 科目検索を開けるか
    /// </summary>
    /// <returns></returns>
    protected override bool CanOpen()
    {
        // The list opens only when the session's CanEditEntries is true.
        return AppContext.GetSession().CanEditEntries();
    }

    /// <summary>
    /// サーバから最新の科目一覧を取得
    /// </summary>
    /// <returns></returns>
    protected override bool LoadItems()
    {
        TableRecord result = DelegateBridge.ConvertPayloadRecord5ToTableRecord(
            new PayloadRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

        // Any mode other than Success shows the description and empties both the cache and the
        // grid before reporting failure.
        if (result.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(result.GetDescription());
            maps = null;
            Grid.GetRootRows().Clear();
            return false;
        }

        // maps holds every returned item, excluded and hidden ones included; filtering affects
        // only the rows.
        this.maps = result.GetItems();

        // Rows are cleared first so a reload replaces the rows rather than appending to them.
        Grid.GetRootRows().Clear();
        foreach (GroupNode map in this.maps)
        {
            // Matching uses GetLevel as the id. Example: exceptMapId 3 removes the item whose
            // GetLevel is 3 and, since recursion runs only under added rows, all its descendants.
            if (exceptMapId != null && map.GetLevel() == exceptMapId) continue;

            if (!IsFilterSupported() || IsFilterChecked() || !map.GetIsHidden())
            {
                TreeGridRow row = Grid.GetRootRows().AddTextRow(map.GetName());
                row.Tag = map;
                row.SetImageIndex(0);

                if (IsFilterSupported() && map.GetIsHidden())
                {
                    row.GetCells()[0].Style.Font = GetStrikeFont();
                }

                AddChildRows(row, map);
            }
        }
        return true;
    }

    /// <summary>
    /// 科目を選択できるか
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    protected override bool CanSelect(NodeBase n)
    {
        if (n == null) return false;
        GroupNode map = (GroupNode)n;
        // Delegates to TemplateGroupRules.EditById with the node's GetLevel and returns its
        // answer.
        return TemplateGroupRules.EditById(map.GetLevel());
    }

    /// <summary>
    /// 科目の削除
    /// </summary>
    /// <param name="n"></param>
    /// <returns></returns>
    protected override bool TryRemove(NodeBase n)
    {
        if (n == null) return false;
        GroupNode map = (GroupNode)n;
        // The delete request is built from the session's limit, owner id and the node's GetLevel;
        // a failure is shown and returned as false, a success as true.
        ObjectNode rst = DelegateBridge.ConvertBinaryRecordToObjectNode(
            new BinaryRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), map.GetLevel()));
        if (rst.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(rst.GetDescription());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 選択中の科目ID
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    protected override bool TryGetSelectedId(out int id)
    {
        id = -1;
        return TemplateGroupRules.Create(out id);
    }

    /// <summary>
    /// 科目ノードのID
    /// </summary>
    /// <param name="n"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    protected override bool TryGetId(NodeBase n, out int id)
    {
        // id must be assigned before the early null return, because it is an out parameter.
        id = -1;
        if (n == null) return false;
        GroupNode map = (GroupNode)n;
        return TemplateGroupRules.CreateIn(map, out id);
    }
    #endregion

    /// <summary>
    /// 科目検索ウィンドウ
    /// </summary>
    public static void ShowForm()
    {
        // A second open refreshes and raises the existing window instead of creating another.
        if (window != null)
        {
            window.ReloadCatalog();
            window.BringToFront();
            return;
        }
        window = new LookupService(CatalogPickerForm.FormMode.TaskList);

        //この子ウインドウのオーナーを設定する
        window.MdiParent = AppContext.GetMainWindow();

        // If the first load fails, the window is never shown; its subscription is removed and the
        // static field reset so a later ShowForm can try again.
        if (window.LoadCatalog(false) == false)
        {
            // The delegate passed is new but targets the same instance and method as the one
            // registered in the constructor.
            AppContext.RemoveEntryHandler(new EntryAction(window.OnEntryChanged));
            window.Dispose();
            window = null;
            return;
        }
        window.Show();
    }

    /// <summary>
    /// 科目の選択
    /// </summary>
    /// <param name="mapId">初期選択する科目ID</param>
    /// <param name="exceptMapId">除外する科目ID</param>
    /// <param name="accepted">選択が確定したか</param>
    /// <returns></returns>
    public static GroupNode SelectParty(int? mapId, int? exceptMapId, out bool accepted)
    {
        return SelectParty(mapId, exceptMapId, out accepted, null);
    }

    /// <summary>
    /// 科目の選択
    /// </summary>
    /// <param name="mapId">初期選択する科目ID</param>
    /// <param name="exceptMapId">除外する科目ID</param>
    /// <param name="accepted">選択が確定したか</param>
    /// <param name="filter">候補の絞り込み条件</param>
    /// <returns></returns>
    public static GroupNode SelectParty(int? mapId, int? exceptMapId, out bool accepted, ItemPredicate filter)
    {
        // Outcome rules: OK with a current row returns its node with accepted true, and Ignore
        // returns null with accepted true. Load failure, OK without a row, and every other dialog
        // result return null with accepted false.
        accepted = true;

        LookupService form = new LookupService(CatalogPickerForm.FormMode.TaskPicker);
        try
        {
            form.exceptMapId = exceptMapId;
            form.ItemFilter = filter;

            if (form.LoadCatalog(false) == false)
            {
                accepted = false;
                return null;
            }
            form.SelectRowById(mapId, false);

            DialogResult rst = form.ShowDialog();
            if (rst == DialogResult.OK)
            {
                if (form.Grid.GetCurrentRow() != null)
                {
                    return (GroupNode)(form.Grid.GetCurrentRow().Tag);
                }
            }
            else if (rst == DialogResult.Ignore)
            {
                return null;
            }
        }
        finally
        {
            // Disposal runs on every return path above.
            form.Dispose();
        }
        accepted = false;
        return null;
    }

    /// <summary>
    /// 科目検索画面を開く
    /// </summary>
    /// <param name="mapId"></param>
    /// <param name="accepted"></param>
    /// <returns></returns>
    public static ColumnSetBase OpenForm(int? mapId, out bool accepted)
    {
        // Created on the first call and reused from the static field afterwards.
        if (search == null)
            search = new CatalogPickerForm.FormFactory(CreateForm);

        return CatalogPickerForm.PickRow(search, mapId, out accepted);
    }

    /// <summary>
    /// 画面終了イベント
    /// </summary>
    /// <param name="pt"></param>
    /// <param name="p"></param>
    private void 画面を閉じた(object pt, FormClosedEventArgs p)
    {
        // Pickers share the class but not the static window or the subscription, so only list mode
        // clears them.
        if (GetMode() == CatalogPickerForm.FormMode.TaskList)
        {
            window = null;
            AppContext.RemoveEntryHandler(new EntryAction(OnEntryChanged));
        }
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
        return ActionKind.Group;
    }

    #region 画面スタイルの定義

    /// <summary>
    /// 画面コンポーネント部分を破棄
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// 画面コンポーネント部分を初期化
    /// </summary>
    private void InitializeComponent()
    {
        this.ColumnSubject = new NameColumn();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();
        // 
        // Grid
        // 
        this.Grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.ColumnSubject});
        this.Grid.SetShowLines(true);
        // 
        // ColumnSubject
        // 
        this.ColumnSubject.SetImage(null);
        this.ColumnSubject.HeaderText = UiText.CatalogNameHeader();
        this.ColumnSubject.Name = "ColumnSubject";
        this.ColumnSubject.ReadOnly = true;
        this.ColumnSubject.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.ColumnSubject.Width = this.ColumnSubject.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
        // 
        // 科目検索
        // 
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.画面を閉じた);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(500, 300);
        this.Name = "科目検索";
        this.Text = "科目検索";
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.ResumeLayout(false);
    }

    #endregion

    /// <summary>
    /// 編集可能なら追加/開くボタンを表示
    /// </summary>
    private void ShowEditButtons()
    {
        // Without edit rights, the buttons are left as the base configured them.
        if (CanEdit())
        {
            InsertButton.Visible = true;
            OpenButton.Visible = true;
        }
    }

    protected override bool AllowsClose()
    {
        return true;
    }

    /// <summary>
    /// 画面の生成
    /// </summary>
    /// <param name="mode"></param>
    /// <returns></returns>
    private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode)
    {
        // Factory target for OpenForm, building a form in whichever mode is passed to it.
        return new LookupService(mode);
    }
}
