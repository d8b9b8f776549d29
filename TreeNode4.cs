/// <summary>
/// Represents one node of a tree with a parent link, child nodes, a list of OptionRecord items, and
/// its own id, sort order, title, description and path. The typed accessors and the ColumnSetBase
/// overrides work on the same fields, so the base class sees the parent, children and child items
/// as TreeItem and StatefulRecordBase values.
/// </summary>
internal sealed class TreeNode4 : ColumnSetBase {
    internal TreeNode4 parent;
    internal TreeNode4[] children;
    internal OptionRecord[] childItems;
    internal int id;
    internal int? sortOrder;
    internal string title;
    internal string description;
    internal string path;

    public TreeNode4() {
    }

    public TreeNode4(int id, int? sortOrder, string title, string description, string path) {
        this.id = id;
        this.sortOrder = sortOrder;
        this.title = title;
        this.description = description;
        this.path = path;
    }

    public TreeNode4 GetParent() {
        return parent;
    }

    public void SetParent(TreeNode4 value) {
        parent = value;
    }

    public TreeNode4[] GetChildren6() {
        return children;
    }

    public void SetChildren(TreeNode4[] value) {
        children = value;
    }

    public int GetId() {
        return id;
    }

    public string GetTitle() {
        return title;
    }

    public int? GetSortOrder() {
        return sortOrder;
    }

    public void SetSortOrder(int? value) {
        sortOrder = value;
    }

    public string GetPath() {
        return path;
    }

    public override int GetIdentifier() {
        return id;
    }

    /// <summary>
    /// The base's parent id is kept in sortOrder, so SetParentId and SetSortOrder change the same
    /// value.
    /// </summary>
    public override int? GetParentId() {
        return sortOrder;
    }

    public override void SetParentId(int? value) {
        sortOrder = value;
    }

    public string GetDescription() {
        return description;
    }

    public void SetDescription(string value) {
        description = value;
    }

    public override TreeItem GetParentNode() {
        return parent;
    }

    public override void SetParentNode(TreeItem value) {
        // The cast throws InvalidCastException for any TreeItem that is not a TreeNode4; null is
        // accepted.
        parent = (TreeNode4)value;
    }

    public override TreeItem[] GetChildren() {
        return children;
    }

    /// <summary>
    /// An array cast checks the runtime array type. An array created as TreeNode4[] passes, but one
    /// created as TreeItem[] throws InvalidCastException even when every element is a TreeNode4;
    /// null passes.
    /// </summary>
    public override void SetChildren(TreeItem[] value) {
        children = (TreeNode4[])value;
    }

    public OptionRecord[] GetChildItems() {
        return childItems;
    }

    public void SetChildItems(OptionRecord[] value) {
        childItems = value;
    }

    public override StatefulRecordBase[] GetColumns() {
        return childItems;
    }

    /// <summary>
    /// The same array rule applies here: the array must have been created as OptionRecord[], or as
    /// an array of a type derived from it.
    /// </summary>
    public override void SetColumns(StatefulRecordBase[] value) {
        childItems = (OptionRecord[])value;
    }
}
