/// <summary>
/// Provides save and internal result types, several records that write themselves to a BinaryWriter
/// and rebuild from a BinaryReader, a small state holder, a tree picker form and a password import
/// dialog. Each record pairs Serialize or WriteTo with a private reader that consumes fields in
/// exactly the written order. A 0/1 presence byte goes before nullable values, and -1 stands as the
/// count or length of a null array. SelectionGridForm loads tree nodes through DelegateBridge using
/// the session limit and owner id, and builds grid rows recursively. It runs either as one shared
/// MDI list window refreshed by audit entries or as a disposable modal picker. ContentEditDialog is
/// also shown modally and returns a password hash only after a confirmed import.
/// </summary>
internal sealed class ProjectSaveError : ResultBase {
    
    /// <summary>
    /// The saved project stays null when only an error code and an exception are supplied, so
    /// Project and GetData can return null.
    /// </summary>
    private EmptyBody project;
    
    public ProjectSaveError(
                DatabaseErrorCode code,
                System.Exception exception) : 
            base(code, exception) {
        this.project = null;
    }
    
    /// <summary>
    /// Success form: records DatabaseErrorCode.NoError with no exception and keeps the project for
    /// the caller.
    /// </summary>
    public ProjectSaveError(EmptyBody project) : 
            base(DatabaseErrorCode.NoError, null) {
        this.project = project;
    }
    
    public ProjectSaveError(
                EmptyBody project,
                DatabaseErrorCode code,
                System.Exception exception) : 
            base(code, exception) {
        this.project = project;
    }
    
    public EmptyBody Project() {
        return this.project;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object GetData() {
        return this.project;
    }
    
    /// <summary>
    /// No extra parameters come with this result; callers get null rather than an empty array.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override object[] GetParameters() {
        return null;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission GetOperation() {
        return AccessPermission.ProjectSave;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.ProjectEdit;
    }
}

/// <summary>
/// Result that carries only a code and an exception. It reports the Iternal operation and the
/// Internal scope and has no data.
/// </summary>
internal sealed class InternalError : ResultBase {
    
    public InternalError(
                DatabaseErrorCode code,
                System.Exception exception) : 
            base(code, exception) {
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission GetOperation() {
        return AccessPermission.Iternal;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.Internal;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object GetData() {
        // No payload exists for this result, so the data is always null.
        return null;
    }
}

/// <summary>
/// Plain id/name pair. ToString returns the name, so any string conversion of the item yields the
/// name, which may be null.
/// </summary>
internal sealed class NamedItem : NodeBase {
    
    internal int id;
    
    internal string name;
    
    public NamedItem() {
    }
    
    public NamedItem(int id, string name) {
        this.id = id;
        this.name = name;
    }
    
    /// <summary>
    /// Returns the fixed value -1, which differs from any non-negative id.
    /// </summary>
    public static int None() {
        return -1;
    }
    
    public int Id {
        get {
            return this.id;
        }
    }
    
    public string Name {
        get {
            return this.name;
        }
    }
    
    public override string ToString() {
        return this.name;
    }
}

/// <summary>
/// Snapshot holding its own revision plus period ranges and dated entries on top of the versioned
/// payload of the base class. Its revision field hides the base one, so both get written:
/// this.revision first and base.revision just before the payload.
/// </summary>
public sealed class PeriodSnapshot : BinaryPayload2 {
    
    internal int revision;
    
    internal DateRange2[] periodEntries;
    
    internal DateStamp[] dateEntries;
    
    public PeriodSnapshot() {
    }
    
    public PeriodSnapshot(
                int version,
                byte[] payload,
                int revision,
                DateRange2[] periodEntries,
                DateStamp[] dateEntries) : 
            base(version, payload) {
        this.revision = revision;
        this.periodEntries = periodEntries;
        this.dateEntries = dateEntries;
    }
    
    public int Revision() {
        return this.revision;
    }
    
    public DateRange2[] PeriodEntries() {
        return this.periodEntries;
    }
    
    public DateStamp[] DateEntries() {
        return this.dateEntries;
    }
    
    /// <summary>
    /// Wire layout: own revision int32; the period count, or -1 for null, then for each entry a
    /// presence byte and, if present, start year/month/day, end year/month/day and the period as
    /// int32; the date count, or -1, then for each entry a presence byte plus year/month/day and
    /// sequence; base revision; payload length, -1 for null, and its bytes. Only the date part of
    /// each DateTime is kept, so times of day are lost. Example: two periods with the second null
    /// write 2, then byte 1 and seven int32s, then a single 0 byte.
    /// </summary>
    public void WriteTo(System.IO.BinaryWriter writer) {
        writer.Write(this.revision);
        if ((this.periodEntries == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.periodEntries.Length);
            int i = 0;
            for (
            ; (i < this.periodEntries.Length); 
            i = (i + 1)) {
                // A null slot is kept as a single 0 byte, so the array length and the positions of
                // its entries survive a round trip.
                if ((this.periodEntries[i] == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    writer.Write(this.periodEntries[i].Start.Year);
                    writer.Write(this.periodEntries[i].Start.Month);
                    writer.Write(this.periodEntries[i].Start.Day);
                    writer.Write(this.periodEntries[i].End.Year);
                    writer.Write(this.periodEntries[i].End.Month);
                    writer.Write(this.periodEntries[i].End.Day);
                    writer.Write(((int)(this.periodEntries[i].Period)));
                }
            }
        }
        if ((this.dateEntries == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.dateEntries.Length);
            int j = 0;
            for (
            ; (j < this.dateEntries.Length); 
            j = (j + 1)) {
                if ((this.dateEntries[j] == null)) {
                    writer.Write(((byte)(0)));
                }
                else {
                    writer.Write(((byte)(1)));
                    writer.Write(this.dateEntries[j].Timestamp.Year);
                    writer.Write(this.dateEntries[j].Timestamp.Month);
                    writer.Write(this.dateEntries[j].Timestamp.Day);
                    writer.Write(this.dateEntries[j].Sequence);
                }
            }
        }
        writer.Write(base.revision);
        if ((this.payload == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }
    
    /// <summary>
    /// Creates an empty snapshot and fills it from the stream. The reader must sit at data produced
    /// by WriteTo.
    /// </summary>
    public static PeriodSnapshot Read(System.IO.BinaryReader reader) {
        PeriodSnapshot snapshot = new PeriodSnapshot();
        snapshot.ReadFrom(reader);
        return snapshot;
    }
    
    /// <summary>
    /// Reads the fields strictly in WriteTo order. A change on one side must be made on the other
    /// as well, or every later field shifts.
    /// </summary>
    private void ReadFrom(System.IO.BinaryReader reader) {
        this.revision = reader.ReadInt32();
        int periodCount = reader.ReadInt32();
        // A negative count restores a null array, matching the -1 that WriteTo writes for null. A
        // count of zero yields an empty array.
        if ((periodCount < 0)) {
            this.periodEntries = null;
        }
        else {
            this.periodEntries = new DateRange2[periodCount];
            int i = 0;
            for (
            ; (i < periodCount); 
            i = (i + 1)) {
                if ((reader.ReadByte() == 0)) {
                    this.periodEntries[i] = null;
                }
                else {
                    this.periodEntries[i] = new DateRange2();
                    int startYear = reader.ReadInt32();
                    int startMonth = reader.ReadInt32();
                    int startDay = reader.ReadInt32();
                    // An out-of-range component, such as month 13 or day 31 in April, makes the
                    // DateTime constructor throw ArgumentOutOfRangeException. That exception is
                    // turned into IOException, so callers see a single failure type for bad stream
                    // data.
                    try {
                        this.periodEntries[i].Start = new System.DateTime(startYear, startMonth, startDay);
                    }
                    catch (System.ArgumentOutOfRangeException ) {
                        throw new System.IO.IOException();
                    }
                    int endYear = reader.ReadInt32();
                    int endMonth = reader.ReadInt32();
                    int endDay = reader.ReadInt32();
                    try {
                        this.periodEntries[i].End = new System.DateTime(endYear, endMonth, endDay);
                    }
                    catch (System.ArgumentOutOfRangeException ) {
                        throw new System.IO.IOException();
                    }
                    // The period is cast from its int32 without a range check, so any value read
                    // becomes a PeriodType value.
                    this.periodEntries[i].Period = ((TortaRo.Common.PeriodType)(reader.ReadInt32()));
                }
            }
        }
        int dateCount = reader.ReadInt32();
        if ((dateCount < 0)) {
            this.dateEntries = null;
        }
        else {
            this.dateEntries = new DateStamp[dateCount];
            int j = 0;
            for (
            ; (j < dateCount); 
            j = (j + 1)) {
                if ((reader.ReadByte() == 0)) {
                    this.dateEntries[j] = null;
                }
                else {
                    this.dateEntries[j] = new DateStamp();
                    int year = reader.ReadInt32();
                    int month = reader.ReadInt32();
                    int day = reader.ReadInt32();
                    try {
                        this.dateEntries[j].Timestamp = new System.DateTime(year, month, day);
                    }
                    catch (System.ArgumentOutOfRangeException ) {
                        throw new System.IO.IOException();
                    }
                    this.dateEntries[j].Sequence = reader.ReadInt32();
                }
            }
        }
        // The base revision follows both arrays, mirroring the order in WriteTo.
        base.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // A negative length restores a null payload; otherwise the array returned by ReadBytes is
        // the one kept.
        if ((length < 0)) {
            this.payload = null;
        }
        else {
            this.payload = new byte[length];
            this.payload = reader.ReadBytes(length);
        }
    }
}

/// <summary>
/// Result item whose content is an optional reference. Only the reference's Id goes on the wire, so
/// reading back creates a new OptionInsertedId with just that Id set.
/// </summary>
internal sealed class ReferenceRecord2 : ItemBase {
    
    internal OptionInsertedId reference;
    
    public ReferenceRecord2() {
    }
    
    public ReferenceRecord2(
                ResultCode mode,
                string description,
                OptionInsertedId reference) : 
            base(mode, description) {
        this.reference = reference;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content { get {
        return this.reference;
    } }
    
    public OptionInsertedId Reference() {
        return this.reference;
    }
    
    /// <summary>
    /// Layout: a presence byte and an Id int32 for the reference, the result mode as int32, then a
    /// presence byte and a length-prefixed string for Description. ReadFields must read the same
    /// order.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        if ((this.reference == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.reference.Id);
        }
        writer.Write(((int)(this.Mode2)));
        if ((this.Description == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
    }
    
    public static ReferenceRecord2 Deserialize(System.IO.BinaryReader reader) {
        ReferenceRecord2 record = new ReferenceRecord2();
        record.ReadFields(reader);
        return record;
    }
    
    private void ReadFields(System.IO.BinaryReader reader) {
        if ((reader.ReadByte() == 0)) {
            this.reference = null;
        }
        else {
            this.reference = new OptionInsertedId();
            this.reference.Id = reader.ReadInt32();
        }
        // The mode is cast back from its int32 without a range check.
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if ((reader.ReadByte() == 0)) {
            this.Description = null;
        }
        else {
            this.Description = reader.ReadString();
        }
    }
}

/// <summary>
/// Mutable holder of a listing, an error detail and an enabled flag. It does no validation, and its
/// fields start as null and false.
/// </summary>
public sealed class ContextHolder {
    
    private Listing group;
    
    private ErrorDetail filter;
    
    private bool enabled;
    
    public ContextHolder() {
    }
    
    public Listing GetGroup() {
        return this.group;
    }
    
    public void SetGroup(Listing group) {
        this.group = group;
    }
    
    public ErrorDetail GetFilter() {
        return this.filter;
    }
    
    public void SetFilter(ErrorDetail filter) {
        this.filter = filter;
    }
    
    public bool IsEnabled() {
        return this.enabled;
    }
    
    public void SetEnabled(bool enabled) {
        this.enabled = enabled;
    }
}

/// <summary>
/// Tree picker over nodes loaded through DelegateBridge. In TaskList mode a single shared instance
/// lives as an MDI child and reloads on budget updates. In TaskPicker mode a new instance is shown
/// modally and disposed after one choice.
/// </summary>
internal sealed class SelectionGridForm : CatalogPickerForm {
    
    /// <summary>
    /// The shared TaskList window, non-null while one is open. Show reuses it, and both the
    /// FormClosed handler and the failed-load path in Show reset it to null.
    /// </summary>
    private static SelectionGridForm instance;
    
    /// <summary>
    /// Id of a node to hide together with its whole subtree; null hides nothing. Only SelectWith
    /// sets it, before loading.
    /// </summary>
    private System.Nullable<int> excludedId = null;
    
    /// <summary>
    /// Root nodes from the last successful load; null after a failed load.
    /// </summary>
    private TreeNode2[] nodes;
    
    private System.ComponentModel.IContainer components;
    
    private NameColumn nameColumn;
    
    /// <summary>
    /// Factory delegate that Open creates on its first call and reuses afterwards.
    /// </summary>
    private static CatalogPickerForm.FormFactory factory;
    
    /// <summary>
    /// Builds the column, sets the title, then updates the drop and button state. Only TaskList
    /// mode subscribes OnEntry to audit entries; the FormClosed handler and the failed-load branch
    /// in Show remove that subscription again.
    /// </summary>
    protected SelectionGridForm(CatalogPickerForm.FormMode mode) : 
            base(mode) {
        this.InitializeComponent();
        this.Text = UiText.GetSubAccountsTitle();
        this.UpdateDropState();
        this.UpdateButtons();
        if ((mode == CatalogPickerForm.FormMode.TaskList)) {
            AppContext.AddEntryHandler(new EntryAction(this.OnEntry));
        }
    }
    
    static SelectionGridForm() {
    }
    
    /// <summary>
    /// Reloads only for budget-data updates in TaskList mode, and only when IsDataStale reports
    /// true. Every other entry is ignored.
    /// </summary>
    private void OnEntry(AuditEntry2 entry) {
        if (((this.GetMode() == CatalogPickerForm.FormMode.TaskList) 
                    && (entry.GetKind() == EventKind.BudgetDataUpdated))) {
            if ((this.IsDataStale() == false)) {
                return;
            }
            this.ReloadCatalog();
        }
    }
    
    /// <summary>
    /// Opening the form requires edit rights in the current session.
    /// </summary>
    protected override bool CanOpen() {
        return AppContext.GetSession().GetHasEditRights();
    }
    
    /// <summary>
    /// Appends a row under parentRow for each visible child, depth first. A child matching
    /// excludedId is skipped together with all its descendants, because recursion happens only for
    /// rows that were added. Hidden children are added when filtering is unsupported or
    /// IsFilterChecked is true, and they are drawn in the strike-through font when filtering is
    /// supported. Otherwise they and their subtrees are left out. Example: with filtering supported
    /// and unchecked, a hidden child and its visible grandchildren are all omitted.
    /// </summary>
    private void AddChildRows(TreeGridRow parentRow, TreeNode2 node) {
        if ((node.GetChildren3() == null)) {
            return;
        }
        foreach (TreeNode2 child in node.GetChildren3()) {
            if (this.excludedId.HasValue) {
                System.Nullable<int> excluded = this.excludedId;
                int childId = child.GetId();
                if (((excluded.GetValueOrDefault() == childId) 
                            && excluded.HasValue)) {
                    continue;
                }
            }
            if (((this.IsFilterSupported() == false) 
                        || ((this.IsFilterChecked() == true) 
                        || (child.GetIsHidden() == false)))) {
                TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetName());
                row.SetImageIndex(0);
                row.Tag = child;
                if ((this.IsFilterSupported() && (child.GetIsHidden() == true))) {
                    row.GetCells()[0].Style.Font = this.GetStrikeFont();
                }
                this.AddChildRows(row, child);
            }
        }
    }
    
    protected override bool LoadItems() {
        // Requests the tree using the session limit and owner id. On failure it shows the message,
        // drops the old nodes, empties the grid and returns false, so the caller can treat the
        // load as failed.
        DataResponse2 response = DelegateBridge.ConvertBinaryBlob2ToDataResponse2(new BinaryBlob2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if ((response.GetMode() != ResultCode.Success)) {
            AppContext.ShowError(response.GetDescription());
            this.nodes = null;
            this.Grid.GetRootRows().Clear();
            return false;
        }
        this.nodes = response.GetNodes();
        // Rows are cleared before the rebuild so that a reload does not duplicate entries. Root
        // rows follow the same exclusion and hidden-node rules as AddChildRows.
        this.Grid.GetRootRows().Clear();
        foreach (TreeNode2 node in this.nodes) {
            if (this.excludedId.HasValue) {
                System.Nullable<int> excluded = this.excludedId;
                int nodeId = node.GetId();
                if (((excluded.GetValueOrDefault() == nodeId) 
                            && excluded.HasValue)) {
                    continue;
                }
            }
            if (((this.IsFilterSupported() == false) 
                        || ((this.IsFilterChecked() == true) 
                        || (node.GetIsHidden() == false)))) {
                TreeGridRow row = this.Grid.GetRootRows().AddTextRow(node.GetName());
                row.Tag = node;
                row.SetImageIndex(0);
                if ((this.IsFilterSupported() && (node.GetIsHidden() == true))) {
                    row.GetCells()[0].Style.Font = this.GetStrikeFont();
                }
                this.AddChildRows(row, node);
            }
        }
        return true;
    }
    
    /// <summary>
    /// A null item, meaning nothing is selected, is never selectable. Otherwise SelectionRules
    /// decides by node id. The cast expects a TreeNode2, which is the type LoadItems stores in each
    /// row's Tag.
    /// </summary>
    protected override bool CanSelect(NodeBase item) {
        if ((item == null)) {
            return false;
        }
        TreeNode2 node = ((TreeNode2)(item));
        return SelectionRules.CanSelectId(node.GetId());
    }
    
    /// <summary>
    /// Sends the node id, with the session limit and owner id, through DelegateBridge. A result
    /// other than success is shown to the user and reported as false.
    /// </summary>
    protected override bool TryRemove(NodeBase item) {
        if ((item == null)) {
            return false;
        }
        TreeNode2 node = ((TreeNode2)(item));
        AttachmentLink result = DelegateBridge.ConvertSavedRecordToAttachmentLink(new SavedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), node.GetId()));
        if ((result.GetMode() != ResultCode.Success)) {
            AppContext.ShowError(result.GetDescription());
            return false;
        }
        return true;
    }
    
    /// <summary>
    /// id starts at -1, and SelectionRules supplies the default id and the success flag.
    /// </summary>
    protected override bool TryGetSelectedId(out int id) {
        id = -1;
        return SelectionRules.TryGetDefaultId(out id);
    }
    
    /// <summary>
    /// A null item fails with id -1. Otherwise SelectionRules extracts the id from the node.
    /// </summary>
    protected override bool TryGetId(NodeBase item, out int id) {
        id = -1;
        if ((item == null)) {
            return false;
        }
        TreeNode2 node = ((TreeNode2)(item));
        return SelectionRules.TryGetNodeId(node, out id);
    }
    
    /// <summary>
    /// Single-instance entry point for TaskList mode. An open instance is reloaded and brought to
    /// the front instead of creating a second one. A new instance becomes an MDI child of the main
    /// form. If its first load fails, the handler added in the constructor is removed, the form is
    /// disposed and the field is cleared, so the next call starts fresh. Removing the handler
    /// through a new delegate works because delegates compare equal by target and method.
    /// </summary>
    public static new void Show() {
        if ((SelectionGridForm.instance != null)) {
            SelectionGridForm.instance.ReloadCatalog();
            SelectionGridForm.instance.BringToFront();
            return;
        }
        SelectionGridForm.instance = new SelectionGridForm(CatalogPickerForm.FormMode.TaskList);
        SelectionGridForm.instance.MdiParent = AppContext.GetMainForm();
        if ((SelectionGridForm.instance.LoadCatalog(false) == false)) {
            AppContext.RemoveEntryHandler(new EntryAction(SelectionGridForm.instance.OnEntry));
            SelectionGridForm.instance.Dispose();
            SelectionGridForm.instance = null;
            return;
        }
        ((System.Windows.Forms.Form)(SelectionGridForm.instance)).Show();
    }
    
    /// <summary>
    /// Picker with no item filter; SelectWith does the work.
    /// </summary>
    public static TreeNode2 Select(System.Nullable<int> selectedId, System.Nullable<int> excludedId, out bool found) {
        return SelectionGridForm.SelectWith(selectedId, excludedId, out found, null);
    }
    
    /// <summary>
    /// Shows a modal picker and always disposes it. found stays true when the load succeeds and the
    /// dialog returns OK with a current row, in which case that row's node is returned. It also
    /// stays true when the dialog returns Ignore, and null is returned. A failed load, any other
    /// dialog result, or OK with no current row all give null with found false. Example: Ignore
    /// gives null with found true; Cancel gives null with found false.
    /// </summary>
    public static TreeNode2 SelectWith(System.Nullable<int> selectedId, System.Nullable<int> excludedId, out bool found, ItemPredicate filter) {
        found = true;
        SelectionGridForm form = new SelectionGridForm(CatalogPickerForm.FormMode.TaskPicker);
        try {
            // excludedId and ItemFilter are set before LoadCatalog, so the load already sees them
            // when it builds rows.
            form.excludedId = excludedId;
            form.ItemFilter = filter;
            if ((form.LoadCatalog(false) == false)) {
                found = false;
                return null;
            }
            // Preselects the row for selectedId before the dialog opens.
            form.SelectRowById(selectedId, false);
            System.Windows.Forms.DialogResult result = form.ShowDialog();
            if ((result == System.Windows.Forms.DialogResult.OK)) {
                if ((form.Grid.GetCurrentRow() != null)) {
                    return ((TreeNode2)(form.Grid.GetCurrentRow().Tag));
                }
            }
            else if ((result == System.Windows.Forms.DialogResult.Ignore)) {
                return null;
            }
        }
        finally {
            form.Dispose();
        }
        found = false;
        return null;
    }
    
    /// <summary>
    /// Caches the factory on first use and lets CatalogPickerForm.PickRow create SelectionGridForm
    /// instances through CreateForm.
    /// </summary>
    public static ColumnSetBase Open(System.Nullable<int> selectedId, out bool found) {
        if ((SelectionGridForm.factory == null)) {
            SelectionGridForm.factory = new CatalogPickerForm.FormFactory(SelectionGridForm.CreateForm);
        }
        return CatalogPickerForm.PickRow(SelectionGridForm.factory, selectedId, out found);
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    protected override bool IsMdiChildAllowed() {
        return true;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    protected override bool IsTreeMode() {
        return true;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    protected override ActionKind GetExportFormat() {
        return ActionKind.FormEditSubAccount;
    }
    
    /// <summary>
    /// Disposes the designer components only on explicit disposal, then lets the base form release
    /// the rest.
    /// </summary>
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    /// <summary>
    /// Builds a single read-only name column, sized to its content plus 5 pixels. It also hooks
    /// FormClosed so that closing a TaskList window clears the shared instance and removes its
    /// audit handler, which lets Show create a new window next time. Picker-mode windows leave the
    /// shared instance untouched.
    /// </summary>
    private void InitializeComponent() {
        this.nameColumn = new NameColumn();
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).BeginInit();
        this.SuspendLayout();
        System.Windows.Forms.DataGridViewColumnCollection columns = this.Grid.Columns;
        System.Windows.Forms.DataGridViewColumn[] newColumns = new System.Windows.Forms.DataGridViewColumn[1];
        newColumns[0] = this.nameColumn;
        columns.AddRange(newColumns);
        this.Grid.SetShowLines(true);
        this.nameColumn.SetImage(null);
        this.nameColumn.HeaderText = UiText.GetNameHeader();
        this.nameColumn.Name = ResourceStore.ResolveString(-415539191);
        this.nameColumn.ReadOnly = true;
        this.nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
        this.nameColumn.Width = (this.nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5);
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(((object sender, System.Windows.Forms.FormClosedEventArgs args) => {
                    if ((this.GetMode() == CatalogPickerForm.FormMode.TaskList)) {
                        SelectionGridForm.instance = null;
                        AppContext.RemoveEntryHandler(new EntryAction(this.OnEntry));
                    }
                }));
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(500, 300);
        this.Name = ResourceStore.ResolveString(-415539184);
        this.Text = ResourceStore.ResolveString(-415539184);
        ((System.ComponentModel.ISupportInitialize)(this.Grid)).EndInit();
        this.ResumeLayout(false);
    }
    
    /// <summary>
    /// Makes the insert and open buttons visible when editing is allowed; it never hides them.
    /// </summary>
    private void UpdateButtons() {
        if (this.CanEdit()) {
            this.InsertButton.Visible = true;
            this.OpenButton.Visible = true;
        }
    }
    
    protected override bool AllowsClose() {
        return true;
    }
    
    /// <summary>
    /// Factory target used by Open; each call yields a new form in the requested mode.
    /// </summary>
    private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
        return new SelectionGridForm(mode);
    }
}

/// <summary>
/// Modal dialog that collects and confirms a password for importing under the given key name, then
/// hands back the password hash.
/// </summary>
public sealed class ContentEditDialog : System.Windows.Forms.Form {
    
    /// <summary>
    /// Name shown in the window title and in the confirmation question.
    /// </summary>
    private string keyName;
    
    /// <summary>
    /// Password hash, set only after validation and confirmation. Edit returns it when the dialog
    /// closes with OK.
    /// </summary>
    private byte[] result;
    
    private System.ComponentModel.IContainer components;
    
    private PasswordConfirmBox passwordBox;
    
    private System.Windows.Forms.Button cancelButton;
    
    private System.Windows.Forms.Button importButton;
    
    private ContentEditDialog(string keyName) {
        this.InitializeComponent();
        this.Text = string.Format(UiText.GetImportTitleFormat(), keyName);
        this.keyName = keyName;
    }
    
    /// <summary>
    /// A validation failure keeps the dialog open for correction. Declining the confirmation closes
    /// the dialog with Cancel, so Edit returns null. On acceptance the hash is stored before
    /// DialogResult is set to OK, and in WinForms setting that value closes the modal dialog.
    /// </summary>
    private void ImportButton_Click(object sender, System.EventArgs args) {
        if ((this.passwordBox.ValidatePasswords(true) == false)) {
            return;
        }
        if ((AppContext.AskYesNo(string.Format(UiText.GetImportConfirmFormat(), this.keyName)) != System.Windows.Forms.DialogResult.Yes)) {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
            return;
        }
        this.result = this.passwordBox.GetPasswordHash();
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
    }
    
    /// <summary>
    /// Shows the dialog modally and disposes it afterwards. It returns null for any result other
    /// than OK.
    /// </summary>
    public static byte[] Edit(string keyName) {
        ContentEditDialog dialog = new ContentEditDialog(keyName);
        try {
            if ((dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)) {
                return null;
            }
            return dialog.result;
        }
        finally {
            dialog.Dispose();
        }
    }
    
    protected override void Dispose(bool disposing) {
        if ((disposing && (this.components != null))) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }
    
    /// <summary>
    /// Lays out the password box and both buttons in a fixed-size window. Enter triggers import,
    /// and Escape or the cancel button closes the dialog with Cancel.
    /// </summary>
    private void InitializeComponent() {
        this.passwordBox = new PasswordConfirmBox();
        this.cancelButton = new System.Windows.Forms.Button();
        this.importButton = new System.Windows.Forms.Button();
        this.SuspendLayout();
        this.passwordBox.Location = new System.Drawing.Point(2, 2);
        this.passwordBox.Name = ResourceStore.ResolveString(-415533728);
        this.passwordBox.Size = new System.Drawing.Size(428, 95);
        this.passwordBox.TabIndex = 0;
        this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Image = ((System.Drawing.Image)(Images.GetCancelImage()));
        this.cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.cancelButton.Location = new System.Drawing.Point(345, 103);
        this.cancelButton.Name = ResourceStore.ResolveString(-415536299);
        this.cancelButton.Size = new System.Drawing.Size(87, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = UiText.GetCancelText();
        this.cancelButton.UseVisualStyleBackColor = true;
        this.cancelButton.Click += new System.EventHandler(((object sender, System.EventArgs args) => {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    this.Close();
                }));
        this.importButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.importButton.Image = ((System.Drawing.Image)(Images.GetImportImage()));
        this.importButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.importButton.Location = new System.Drawing.Point(209, 103);
        this.importButton.Name = ResourceStore.ResolveString(-415536728);
        this.importButton.Size = new System.Drawing.Size(130, 23);
        this.importButton.TabIndex = 1;
        this.importButton.Text = UiText.GetImportText();
        this.importButton.UseVisualStyleBackColor = true;
        this.importButton.Click += new System.EventHandler(this.ImportButton_Click);
        this.AcceptButton = this.importButton;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(444, 135);
        this.Controls.Add(this.importButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.passwordBox);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MaximumSize = new System.Drawing.Size(460, 177);
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(460, 177);
        this.Name = ResourceStore.ResolveString(-415531136);
        this.Text = ResourceStore.ResolveString(-415531136);
        this.ResumeLayout(false);
    }
}

/// <summary>
/// Result item holding a row and an optional text. Only the row's presence is stored, so reading
/// back yields a new default EmptyRow rather than the original object's state.
/// </summary>
internal sealed class ValueTextRecord : ItemBase {
    
    internal EmptyRow row;
    
    internal string text;
    
    public ValueTextRecord() {
    }
    
    public ValueTextRecord(
                ResultCode mode,
                string description,
                EmptyRow row) : 
            base(mode, description) {
        this.row = row;
    }
    
    public ValueTextRecord(
                ResultCode mode,
                string description,
                EmptyRow row,
                string text) : 
            base(mode, description) {
        this.row = row;
        this.text = text;
    }
    
    public string GetText() {
        return this.text;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content { get {
        return this.row;
    } }
    
    public EmptyRow GetValue() {
        return this.row;
    }
    
    /// <summary>
    /// Layout: a row presence byte, a text presence byte plus string, the mode as int32, then a
    /// description presence byte plus string. ReadFields reads the same order.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        if ((this.row == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
        }
        if ((this.text == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.text);
        }
        writer.Write(((int)(this.Mode2)));
        if ((this.Description == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
    }
    
    public static ValueTextRecord Deserialize(System.IO.BinaryReader reader) {
        ValueTextRecord record = new ValueTextRecord();
        record.ReadFields(reader);
        return record;
    }
    
    private void ReadFields(System.IO.BinaryReader reader) {
        if ((reader.ReadByte() == 0)) {
            this.row = null;
        }
        else {
            // A present row comes back as a new default instance, since no row data was written.
            this.row = new EmptyRow();
        }
        if ((reader.ReadByte() == 0)) {
            this.text = null;
        }
        else {
            this.text = reader.ReadString();
        }
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if ((reader.ReadByte() == 0)) {
            this.Description = null;
        }
        else {
            this.Description = reader.ReadString();
        }
    }
}

/// <summary>
/// Result item wrapping a message. Only the message's presence is stored, so reading back gives a
/// new default PlainMessage2.
/// </summary>
internal sealed class ObjectRecord : ItemBase {
    
    internal PlainMessage2 message;
    
    public ObjectRecord() {
    }
    
    public ObjectRecord(
                ResultCode mode,
                string description,
                PlainMessage2 message) : 
            base(mode, description) {
        this.message = message;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content { get {
        return this.message;
    } }
    
    public PlainMessage2 GetValue() {
        return this.message;
    }
    
    /// <summary>
    /// Layout: a message presence byte, the mode as int32, then a description presence byte plus
    /// string.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        if ((this.message == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
        }
        writer.Write(((int)(this.Mode2)));
        if ((this.Description == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
    }
    
    public static ObjectRecord Deserialize(System.IO.BinaryReader reader) {
        ObjectRecord record = new ObjectRecord();
        record.ReadFields(reader);
        return record;
    }
    
    private void ReadFields(System.IO.BinaryReader reader) {
        if ((reader.ReadByte() == 0)) {
            this.message = null;
        }
        else {
            this.message = new PlainMessage2();
        }
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if ((reader.ReadByte() == 0)) {
            this.Description = null;
        }
        else {
            this.Description = reader.ReadString();
        }
    }
}

/// <summary>
/// Record with an enabled flag and start and end indexes stored as given, tagged with a fixed
/// record kind.
/// </summary>
internal sealed class FlagTriple : FlagRecordBase {
    
    internal bool enabled;
    
    internal int startIndex;
    
    internal int endIndex;
    
    public FlagTriple() {
    }
    
    public FlagTriple(
                bool enabled,
                int startIndex,
                int endIndex) {
        this.enabled = enabled;
        this.startIndex = startIndex;
        this.endIndex = endIndex;
    }
    
    public bool IsEnabled() {
        return this.enabled;
    }
    
    public int GetStartIndex() {
        return this.startIndex;
    }
    
    public int GetEndIndex() {
        return this.endIndex;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override RecordKind GetRecordKind() {
        return RecordKind.HostMessageClientUpdateAdminFee;
    }
}

/// <summary>
/// Result item whose content is a RecordKey. Only the key's Key int32 is stored, and GetAmount
/// returns that key.
/// </summary>
internal sealed class AmountRecord2 : ItemBase {
    
    internal RecordKey key;
    
    public AmountRecord2() {
    }
    
    public AmountRecord2(
                ResultCode mode,
                string description,
                RecordKey key) : 
            base(mode, description) {
        this.key = key;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object Content { get {
        return this.key;
    } }
    
    public RecordKey GetAmount() {
        return this.key;
    }
    
    /// <summary>
    /// Layout: a presence byte plus the Key int32, the mode as int32, then a description presence
    /// byte plus string. ReadFields mirrors this order.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        if ((this.key == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.key.Key);
        }
        writer.Write(((int)(this.Mode2)));
        if ((this.Description == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.Description);
        }
    }
    
    public static AmountRecord2 Deserialize(System.IO.BinaryReader reader) {
        AmountRecord2 record = new AmountRecord2();
        record.ReadFields(reader);
        return record;
    }
    
    private void ReadFields(System.IO.BinaryReader reader) {
        if ((reader.ReadByte() == 0)) {
            this.key = null;
        }
        else {
            this.key = new RecordKey();
            this.key.Key = reader.ReadInt32();
        }
        this.Mode2 = ((ResultCode)(reader.ReadInt32()));
        if ((reader.ReadByte() == 0)) {
            this.Description = null;
        }
        else {
            this.Description = reader.ReadString();
        }
    }
}

/// <summary>
/// Record of text fields, an optional parent id, a code-page kind, layout integers and flags,
/// layered over the versioned payload of the base class.
/// </summary>
internal sealed class DetailedRecord3 : BinaryPayload2 {
    
    internal string title;
    
    internal System.Nullable<int> parentId;
    
    internal string code;
    
    internal int sequence;
    
    internal string caption;
    
    internal string summary;
    
    internal string remark;
    
    internal string owner;
    
    internal CodePage kind;
    
    internal int width;
    
    internal int height;
    
    internal int left;
    
    internal int top;
    
    internal int margin;
    
    internal int padding;
    
    internal int spacing;
    
    internal int rank;
    
    internal int weight;
    
    internal int level;
    
    internal int position;
    
    internal int priority;
    
    internal bool isActive;
    
    internal string comment;
    
    public DetailedRecord3() {
    }
    
    /// <summary>
    /// The parameter order differs from the wire order: comment comes before priority and isActive
    /// here, while Serialize writes priority and isActive before comment.
    /// </summary>
    public DetailedRecord3(
                int version,
                byte[] payload,
                string title,
                System.Nullable<int> parentId,
                string code,
                int sequence,
                string caption,
                string summary,
                string remark,
                string owner,
                CodePage kind,
                int width,
                int height,
                int left,
                int top,
                int margin,
                int padding,
                int spacing,
                int rank,
                int weight,
                int level,
                int position,
                string comment,
                int priority,
                bool isActive) : 
            base(version, payload) {
        this.title = title;
        this.parentId = parentId;
        this.code = code;
        this.sequence = sequence;
        this.caption = caption;
        this.summary = summary;
        this.remark = remark;
        this.owner = owner;
        this.kind = kind;
        this.width = width;
        this.height = height;
        this.left = left;
        this.top = top;
        this.margin = margin;
        this.padding = padding;
        this.spacing = spacing;
        this.rank = rank;
        this.weight = weight;
        this.level = level;
        this.position = position;
        this.comment = comment;
        this.priority = priority;
        this.isActive = isActive;
    }
    
    public int GetPriority() {
        return this.priority;
    }
    
    public bool IsActive() {
        return this.isActive;
    }
    
    public string GetTitle() {
        return this.title;
    }
    
    public System.Nullable<int> GetParentId() {
        return this.parentId;
    }
    
    public string GetCode() {
        return this.code;
    }
    
    public int GetSequence() {
        return this.sequence;
    }
    
    public string GetCaption() {
        return this.caption;
    }
    
    public string GetSummary() {
        return this.summary;
    }
    
    public string GetRemark() {
        return this.remark;
    }
    
    public string GetOwner() {
        return this.owner;
    }
    
    public CodePage GetKind() {
        return this.kind;
    }
    
    public int GetWidth() {
        return this.width;
    }
    
    public int GetHeight() {
        return this.height;
    }
    
    public int GetLeft() {
        return this.left;
    }
    
    public int GetTop() {
        return this.top;
    }
    
    public int GetMargin() {
        return this.margin;
    }
    
    public int GetPadding() {
        return this.padding;
    }
    
    public int GetSpacing() {
        return this.spacing;
    }
    
    public int GetRank() {
        return this.rank;
    }
    
    public int GetWeight() {
        return this.weight;
    }
    
    public int GetLevel() {
        return this.level;
    }
    
    public int GetPosition() {
        return this.position;
    }
    
    public string GetComment() {
        return this.comment;
    }
    
    /// <summary>
    /// Layout: presence byte plus string for title; presence byte plus int32 for parentId; code
    /// like title; sequence int32; caption, summary, remark and owner as optional strings; kind and
    /// twelve int32 fields from width to priority; isActive as one byte; optional comment; base
    /// revision; payload length, -1 for null, followed by its bytes.
    /// </summary>
    public void Serialize(System.IO.BinaryWriter writer) {
        if ((this.title == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.title);
        }
        if ((this.parentId == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.parentId.Value);
        }
        if ((this.code == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.code);
        }
        writer.Write(this.sequence);
        if ((this.caption == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.caption);
        }
        if ((this.summary == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.summary);
        }
        if ((this.remark == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.remark);
        }
        if ((this.owner == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.owner);
        }
        writer.Write(((int)(this.kind)));
        writer.Write(this.width);
        writer.Write(this.height);
        writer.Write(this.left);
        writer.Write(this.top);
        writer.Write(this.margin);
        writer.Write(this.padding);
        writer.Write(this.spacing);
        writer.Write(this.rank);
        writer.Write(this.weight);
        writer.Write(this.level);
        writer.Write(this.position);
        writer.Write(this.priority);
        writer.Write(this.isActive);
        if ((this.comment == null)) {
            writer.Write(((byte)(0)));
        }
        else {
            writer.Write(((byte)(1)));
            writer.Write(this.comment);
        }
        writer.Write(this.revision);
        if ((this.payload == null)) {
            writer.Write(-1);
        }
        else {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }
    
    public static DetailedRecord3 Deserialize(System.IO.BinaryReader reader) {
        DetailedRecord3 record = new DetailedRecord3();
        record.ReadFields(reader);
        return record;
    }
    
    /// <summary>
    /// Mirrors Serialize field by field. Adding or reordering a field needs the same change in both
    /// methods, or all later values shift.
    /// </summary>
    private void ReadFields(System.IO.BinaryReader reader) {
        if ((reader.ReadByte() == 0)) {
            this.title = null;
        }
        else {
            this.title = reader.ReadString();
        }
        if ((reader.ReadByte() == 0)) {
            // A 0 byte gives a null parent id, which is distinct from a parent id of 0.
            this.parentId = default(System.Nullable<int>);
        }
        else {
            this.parentId = new System.Nullable<int>(reader.ReadInt32());
        }
        if ((reader.ReadByte() == 0)) {
            this.code = null;
        }
        else {
            this.code = reader.ReadString();
        }
        this.sequence = reader.ReadInt32();
        if ((reader.ReadByte() == 0)) {
            this.caption = null;
        }
        else {
            this.caption = reader.ReadString();
        }
        if ((reader.ReadByte() == 0)) {
            this.summary = null;
        }
        else {
            this.summary = reader.ReadString();
        }
        if ((reader.ReadByte() == 0)) {
            this.remark = null;
        }
        else {
            this.remark = reader.ReadString();
        }
        if ((reader.ReadByte() == 0)) {
            this.owner = null;
        }
        else {
            this.owner = reader.ReadString();
        }
        this.kind = ((CodePage)(reader.ReadInt32()));
        this.width = reader.ReadInt32();
        this.height = reader.ReadInt32();
        this.left = reader.ReadInt32();
        this.top = reader.ReadInt32();
        this.margin = reader.ReadInt32();
        this.padding = reader.ReadInt32();
        this.spacing = reader.ReadInt32();
        this.rank = reader.ReadInt32();
        this.weight = reader.ReadInt32();
        this.level = reader.ReadInt32();
        this.position = reader.ReadInt32();
        this.priority = reader.ReadInt32();
        this.isActive = reader.ReadBoolean();
        if ((reader.ReadByte() == 0)) {
            this.comment = null;
        }
        else {
            this.comment = reader.ReadString();
        }
        this.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // A negative length restores a null payload, matching what Serialize writes for null.
        if ((length < 0)) {
            this.payload = null;
        }
        else {
            this.payload = new byte[length];
            this.payload = reader.ReadBytes(length);
        }
    }
}
