/// <summary>
/// Holds small types used around a tree grid and stored records. The main one keeps a tree-grid
/// row's children: each add, insert, remove or clear changes its own Rows list and the owner row's
/// children together, so positions in both match. Adding the first child to an expanded owner also
/// redraws the owner. A payload type writes its fields to a BinaryWriter and reads them back in the
/// same order, using -1 as the length of a missing byte array. The remaining types are result, pair
/// and subclass types that hold the values they are given.
/// </summary>
internal sealed class LongCommandTimeout : SaltedKey {
    public LongCommandTimeout(int value) : base(value) {
    }
    public override int KeyOffset() {
        return 120000000;
    }
}
internal sealed class PlaceholderComponent : MessageResources2 {
    public PlaceholderComponent() {
    }
}
/// <summary>
/// Child rows of the Owner row. Rows is the collection's own ordered list, and Owner learns of each
/// change through AppendChild, InsertChild, RemoveChild and ClearChildren. Code that edits Rows
/// directly lets the two drift apart.
/// </summary>
internal sealed class DataRowCollection : System.Collections.Generic.IEnumerable<TreeGridRow>, System.Collections.Generic.IList<TreeGridRow>, System.Collections.Generic.ICollection<TreeGridRow>, System.Collections.ICollection, System.Collections.IEnumerable, System.Collections.IList {
    internal System.Collections.Generic.List<TreeGridRow> Rows;
    internal TreeGridRow Owner;
    internal DataRowCollection(TreeGridRow owner) {
        Owner = owner;
        Rows = new System.Collections.Generic.List<TreeGridRow>();
    }
    /// <summary>
    /// hadChildren is read before the row is appended. The owner's row is therefore invalidated
    /// only when it gets its first child while expanded: an expanded owner with 0 children is
    /// redrawn on the first Add but not on the second. The new row takes the owner's Table and
    /// points back to this collection.
    /// </summary>
    public void Add(TreeGridRow row) {
        row.Table = Owner.Table;
        bool hadChildren = Owner.HasChildRows();
        row.Rows = this;
        Rows.Add(row);
        Owner.AppendChild(row);
        if (!hadChildren && Owner.IsExpanded()) {
            Owner.Table.InvalidateRow(Owner.GetRowIndex());
        }
    }
    /// <summary>
    /// The row is added before the text is set, so cell 0 must exist once Add has run. The text
    /// goes only to the first cell.
    /// </summary>
    public TreeGridRow AddTextRow(string text) {
        TreeGridRow row = new TreeGridRow();
        Add(row);
        row.GetCells()[0].Value = text;
        return row;
    }
    /// <summary>
    /// Values fill cells by position starting at 0: 3 values on a row with 5 cells set cells 0 to 2
    /// and leave cells 3 and 4 as they are. More values than cells throws
    /// ArgumentOutOfRangeException, and by that point Add has already attached the row.
    /// </summary>
    public TreeGridRow AddValuesRow(object[] values) {
        TreeGridRow row = new TreeGridRow();
        Add(row);
        int index = 0;
        if (values.Length > row.GetCells().Count) {
            throw new System.ArgumentOutOfRangeException(ResourceStore.ResolveString(-415603355));
        }
        foreach (object value in values) {
            row.GetCells()[index].Value = value;
            index++;
        }
        return row;
    }
    /// <summary>
    /// Unlike Add, this does not check for a first child or redraw the owner row. index refers to
    /// Rows and is passed unchanged to InsertChild.
    /// </summary>
    public void Insert(int index, TreeGridRow row) {
        row.Table = Owner.Table;
        row.Rows = this;
        Rows.Insert(index, row);
        Owner.InsertChild(index, row);
    }
    /// <summary>
    /// The owner drops the row first and its Table is cleared. The return value only tells whether
    /// Rows held the row.
    /// </summary>
    public bool Remove(TreeGridRow row) {
        Owner.RemoveChild(row);
        row.Table = null;
        return Rows.Remove(row);
    }
    public void RemoveAt(int index) {
        TreeGridRow row = Rows[index];
        Owner.RemoveChild(row);
        row.Table = null;
        Rows.RemoveAt(index);
    }
    /// <summary>
    /// Rows removed here keep their Table, unlike Remove and RemoveAt, which set it to null.
    /// </summary>
    public void Clear() {
        Owner.ClearChildren();
        Rows.Clear();
    }
    public int IndexOf(TreeGridRow row) {
        return Rows.IndexOf(row);
    }
    public TreeGridRow this[int index] {
        get {
            return Rows[index];
        }
        // Rows can't be replaced by index; use RemoveAt and Insert, which keep the owner in step.
        set {
            throw new System.Exception(ResourceStore.ResolveString(-415603334));
        }
    }
    public bool Contains(TreeGridRow row) {
        return Rows.Contains(row);
    }
    public void CopyTo(TreeGridRow[] array, int arrayIndex) {
        Rows.CopyTo(array, arrayIndex);
    }
    public int Count {
        get {
            return Rows.Count;
        }
    }
    public bool IsReadOnly {
        get {
            return false;
        }
    }
    void System.Collections.IList.Remove(object value) {
        Remove(value as TreeGridRow);
    }
    /// <summary>
    /// The returned position comes from the row's FindIndex, not from Rows.
    /// </summary>
    int System.Collections.IList.Add(object value) {
        TreeGridRow row = value as TreeGridRow;
        Add(row);
        return row.FindIndex();
    }
    void System.Collections.IList.RemoveAt(int index) {
        RemoveAt(index);
    }
    void System.Collections.IList.Clear() {
        Clear();
    }
    bool System.Collections.IList.IsReadOnly {
        get {
            return IsReadOnly;
        }
    }
    bool System.Collections.IList.IsFixedSize {
        get {
            return false;
        }
    }
    int System.Collections.IList.IndexOf(object value) {
        return IndexOf(value as TreeGridRow);
    }
    void System.Collections.IList.Insert(int index, object value) {
        Insert(index, value as TreeGridRow);
    }
    int System.Collections.ICollection.Count {
        get {
            return Count;
        }
    }
    bool System.Collections.IList.Contains(object value) {
        return Contains(value as TreeGridRow);
    }
    /// <summary>
    /// The non-generic CopyTo, IsSynchronized and SyncRoot all throw; the generic CopyTo copies
    /// from Rows.
    /// </summary>
    void System.Collections.ICollection.CopyTo(System.Array array, int index) {
        throw new System.Exception(ResourceStore.ResolveString(-415603334));
    }
    object System.Collections.IList.this[int index] {
        get {
            return this[index];
        }
        set {
            throw new System.Exception(ResourceStore.ResolveString(-415603334));
        }
    }
    public System.Collections.Generic.IEnumerator<TreeGridRow> GetEnumerator() {
        return Rows.GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
        return GetEnumerator();
    }
    bool System.Collections.ICollection.IsSynchronized {
        get {
            throw new System.Exception(ResourceStore.ResolveString(-415603334));
        }
    }
    object System.Collections.ICollection.SyncRoot {
        get {
            throw new System.Exception(ResourceStore.ResolveString(-415603334));
        }
    }
}
/// <summary>
/// Pairs a record with a name; the parameterless constructor leaves both null.
/// </summary>
public sealed class ResolvedTarget {
    internal AppointmentRecord Target;
    internal string Name;
    public ResolvedTarget() {
    }
    public ResolvedTarget(AppointmentRecord target, string name) {
        Target = target;
        Name = name;
    }
    public AppointmentRecord GetTarget() {
        return Target;
    }
    public string GetName() {
        return Name;
    }
}
/// <summary>
/// The error constructor stores no items, and the entries-only constructor reports NoError. GetData
/// returns the same array as GetItems.
/// </summary>
internal sealed class ItemsResult5 : ResultBase {
    private BatchEntry[] items;
    public ItemsResult5(DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
        items = null;
    }
    public ItemsResult5(BatchEntry[] entries) : base(DatabaseErrorCode.NoError, null) {
        items = entries;
    }
    public ItemsResult5(BatchEntry[] entries, DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
        items = entries;
    }
    public BatchEntry[] GetItems() {
        return items;
    }
    public override AccessPermission GetOperation() {
        return AccessPermission.Iternal;
    }
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Table;
    }
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.Internal;
    }
    public override object GetData() {
        return items;
    }
}
internal sealed class SegmentedPayload : BinaryPayload2 {
    internal int Number;
    internal ActionKind Kind;
    internal bool EnabledFlag;
    internal bool ActiveFlag;
    public SegmentedPayload() {
    }
    public SegmentedPayload(int id, byte[] data, int number, ActionKind kind, bool enabled, bool active) : base(id, data) {
        Number = number;
        Kind = kind;
        EnabledFlag = enabled;
        ActiveFlag = active;
    }
    /// <summary>
    /// Valid kinds are the values 0 through 11 inclusive: 11 passes, while 12 and -1 fail.
    /// </summary>
    public static bool IsValidKind(ActionKind kind) {
        int value = (int)kind;
        if (value < 0 || value > 11) {
            return false;
        }
        return true;
    }
    public int GetNumber() {
        return Number;
    }
    public ActionKind GetKind() {
        return Kind;
    }
    public bool IsEnabled() {
        return EnabledFlag;
    }
    public bool IsActive() {
        return ActiveFlag;
    }
    /// <summary>
    /// Layout: Number and Kind as Int32, the two flags as booleans, revision as Int32, then a
    /// length and the bytes. A null payload is written as length -1 with no bytes, and an empty one
    /// as length 0. Load reads the fields in exactly this order, so the two methods must change
    /// together.
    /// </summary>
    public void WriteTo(System.IO.BinaryWriter writer) {
        writer.Write(Number);
        writer.Write((int)Kind);
        writer.Write(EnabledFlag);
        writer.Write(ActiveFlag);
        writer.Write(revision);
        if (payload == null) {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }
    /// <summary>
    /// Creates an empty instance and fills it from the stream. Kind is cast without IsValidKind, so
    /// out-of-range values are kept as read.
    /// </summary>
    public static SegmentedPayload ReadFrom(System.IO.BinaryReader reader) {
        SegmentedPayload result = new SegmentedPayload();
        result.Load(reader);
        return result;
    }
    private void Load(System.IO.BinaryReader reader) {
        Number = reader.ReadInt32();
        Kind = (ActionKind)reader.ReadInt32();
        EnabledFlag = reader.ReadBoolean();
        ActiveFlag = reader.ReadBoolean();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // The -1 written for a null payload is read back as null, keeping null and empty arrays
        // apart.
        if (length < 0) {
            payload = null;
            return;
        }
        payload = new byte[length];
        // BinaryReader.ReadBytes returns a new array, which is shorter than length if the stream
        // ends first.
        payload = reader.ReadBytes(length);
    }
}
