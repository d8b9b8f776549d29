/// <summary>
/// A folder node in a tree that keeps its parent, its child folders and an array of ProfileEntry.
/// It exposes them both through its own typed accessors and through the ColumnSetBase overrides,
/// which return and store the same fields.
/// </summary>
public sealed class FolderNode : ColumnSetBase, IValidatable
{
    internal FolderNode parent;
    internal FolderNode[] children;
    internal ProfileEntry[] entries;
    internal int nodeId;
    internal string nodeName;
    internal int? sortOrder;
    internal string caption;
    internal bool shared;

    public FolderNode()
    {
    }

    public FolderNode(int nodeId, string nodeName, int? sortOrder, string caption, bool shared)
    {
        this.nodeId = nodeId;
        this.nodeName = nodeName;
        this.sortOrder = sortOrder;
        this.caption = caption;
        this.shared = shared;
    }

    /// <summary>
    /// Returns the shared field; nothing else feeds this result.
    /// </summary>
    public bool GetIsHidden()
    {
        return shared;
    }

    public FolderNode GetParent()
    {
        return parent;
    }

    public void SetParent(FolderNode value)
    {
        parent = value;
    }

    public FolderNode[] GetChildren12()
    {
        return children;
    }

    public void SetChildren(FolderNode[] value)
    {
        children = value;
    }

    public int GetNodeId()
    {
        return nodeId;
    }

    public string GetNodeName()
    {
        return nodeName;
    }

    public int? GetSortOrder()
    {
        return sortOrder;
    }

    public string GetCaption()
    {
        return caption;
    }

    public override int GetIdentifier()
    {
        return nodeId;
    }

    /// <summary>
    /// The parent id reported to the tree base is the sortOrder field, and SetParentId overwrites
    /// that same field.
    /// </summary>
    public override int? GetParentId()
    {
        return sortOrder;
    }

    public override void SetParentId(int? value)
    {
        sortOrder = value;
    }

    public override TreeItem GetParentNode()
    {
        return parent;
    }

    public override void SetParentNode(TreeItem value)
    {
        // The cast throws InvalidCastException when given a TreeItem that is not a FolderNode;
        // null is stored as null.
        parent = (FolderNode)value;
    }

    public override TreeItem[] GetChildren()
    {
        return children;
    }

    public override void SetChildren(TreeItem[] value)
    {
        // This is an array cast. It succeeds only when the runtime array is a FolderNode[] or
        // null, not when it is a TreeItem[] whose elements happen to be folders.
        children = (FolderNode[])value;
    }

    public ProfileEntry[] GetEntries()
    {
        return entries;
    }

    public void SetEntries(ProfileEntry[] value)
    {
        entries = value;
    }

    public override StatefulRecordBase[] GetColumns()
    {
        return entries;
    }

    /// <summary>
    /// Same rule as SetChildren: the value must be a ProfileEntry[] at run time.
    /// </summary>
    public override void SetColumns(StatefulRecordBase[] value)
    {
        entries = (ProfileEntry[])value;
    }
}
