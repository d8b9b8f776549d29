/// <summary>
/// Category tree node with a parent link, child nodes and attribute entries. It implements the tree
/// and column contracts of its base by exposing the same fields.
/// </summary>
internal sealed class CategoryNode2 : ColumnSetBase, IValidatable
{
    internal CategoryNode2 Parent;

    internal CategoryNode2[] Children;

    internal LookupEntry[] Attributes;

    internal int Id;

    internal string Name;

    internal int? Order;

    internal string Description;

    internal bool IsEnabled;

    public CategoryNode2()
    {

    }

    /// <summary>
    /// Parent and Children are read back from the fields themselves, so they keep whatever the
    /// fields already hold. Link nodes afterwards through SetParent and SetChildren.
    /// </summary>
    public CategoryNode2(int id, string name, int? order, string description, bool isEnabled)
    {
        this.Id = id;
        this.Name = name;
        this.Order = order;
        this.Description = description;
        this.Parent = this.GetParent();
        this.Children = this.GetChildren9();
        this.IsEnabled = isEnabled;
    }

    public bool GetIsHidden()
    {
        return this.IsEnabled;
    }

    public CategoryNode2 GetParent()
    {
        return this.Parent;
    }

    public void SetParent(CategoryNode2 parent)
    {
        this.Parent = parent;
    }

    public CategoryNode2[] GetChildren9()
    {
        return this.Children;
    }

    public void SetChildren(CategoryNode2[] children)
    {
        this.Children = children;
    }

    public int GetId()
    {
        return this.Id;
    }

    public string GetName()
    {
        return this.Name;
    }

    public int? GetOrder()
    {
        return this.Order;
    }

    public string GetDescription()
    {
        return this.Description;
    }

    public override int GetIdentifier()
    {
        return this.Id;
    }

    /// <summary>
    /// The base parent-id contract is backed by Order, so setting one changes the other.
    /// </summary>
    public override int? GetParentId()
    {
        return this.Order;
    }

    public override void SetParentId(int? parentId)
    {
        this.Order = parentId;
    }

    public override TreeItem GetParentNode()
    {
        return this.Parent;
    }

    public override void SetParentNode(TreeItem parent)
    {
        // The cast throws InvalidCastException if a TreeItem of another type is passed. Only
        // CategoryNode2 instances may be linked.
        this.Parent = (CategoryNode2)parent;
    }

    public override TreeItem[] GetChildren()
    {
        return this.Children;
    }

    public override void SetChildren(TreeItem[] children)
    {
        // The array must really be a CategoryNode2[], because array covariance does not convert a
        // plain TreeItem[].
        this.Children = (CategoryNode2[])children;
    }

    public LookupEntry[] GetAttributes()
    {
        return this.Attributes;
    }

    public void SetAttributes(LookupEntry[] attributes)
    {
        this.Attributes = attributes;
    }

    public override StatefulRecordBase[] GetColumns()
    {
        return this.Attributes;
    }

    public override void SetColumns(StatefulRecordBase[] columns)
    {
        // The array must be a LookupEntry[], or the cast throws.
        this.Attributes = (LookupEntry[])columns;
    }
}
