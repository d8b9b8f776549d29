/// <summary>
/// A node of the navigation tree.
/// </summary>
public sealed class NavigationNode : ColumnSetBase, IValidatable
{
    /// <summary>
    /// The parent node.
    /// </summary>
    internal NavigationNode Parent;

    /// <summary>
    /// The children.
    /// </summary>
    internal NavigationNode[] Children;

    /// <summary>
    /// The items.
    /// </summary>
    internal AccountChoice[] Items;

    /// <summary>
    /// The ID.
    /// </summary>
    internal int Id;

    /// <summary>
    /// The title.
    /// </summary>
    internal string Title;

    /// <summary>
    /// The parent ID.
    /// </summary>
    internal System.Nullable<int> ParentId;

    /// <summary>
    /// The label.
    /// </summary>
    internal string Label;

    /// <summary>
    /// The URL.
    /// </summary>
    internal string Url;

    /// <summary>
    /// The indicating whether the node is expanded.
    /// </summary>
    internal bool IsExpanded;

    /// <summary>
    /// Initializes a new instance of the <see cref="NavigationNode"/> class.
    /// </summary>
    public NavigationNode()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="NavigationNode"/> class.
    /// </summary>
    /// <param name="id">The ID.</param>
    /// <param name="title">The title.</param>
    /// <param name="parentId">The parent ID.</param>
    /// <param name="label">The label.</param>
    /// <param name="url">The URL.</param>
    /// <param name="isExpanded">The indicating whether the node is expanded.</param>
    public NavigationNode(int id, string title, System.Nullable<int> parentId, string label, string url, bool isExpanded)
    {
        this.Id = id;
        this.Title = title;
        this.ParentId = parentId;
        this.Label = label;
        // Parent and Children are assigned from their own getters before anything has set them, so
        // they remain null after construction; SetParent, SetChildren or the TreeItem setters must
        // be used to link the node into the tree.
        this.Parent = this.GetParent();
        this.Children = this.GetChildren8();
        this.Url = url;
        this.IsExpanded = isExpanded;
    }

    /// <summary>
    /// Returns the expanded flag.
    /// </summary>
    /// <returns>Returns true if the node is expanded otherwise false.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public bool GetIsHidden()
    {
        // This returns IsExpanded as it stands, despite the name of the method.
        return this.IsExpanded;
    }

    /// <summary>
    /// Returns the parent node.
    /// </summary>
    /// <returns>Returns the parent node.</returns>
    public NavigationNode GetParent()
    {
        return this.Parent;
    }

    /// <summary>
    /// Sets the parent node.
    /// </summary>
    /// <param name="parent">The parent node.</param>
    public void SetParent(NavigationNode parent)
    {
        this.Parent = parent;
    }

    /// <summary>
    /// Returns the children.
    /// </summary>
    /// <returns>Returns the children.</returns>
    public NavigationNode[] GetChildren8()
    {
        return this.Children;
    }

    /// <summary>
    /// Sets the children.
    /// </summary>
    /// <param name="children">The children.</param>
    public void SetChildren(NavigationNode[] children)
    {
        this.Children = children;
    }

    /// <summary>
    /// Returns the ID.
    /// </summary>
    /// <returns>Returns the ID.</returns>
    public int GetId()
    {
        return this.Id;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    /// <returns>Returns the title.</returns>
    public string GetTitle()
    {
        return this.Title;
    }

    /// <summary>
    /// Returns the parent ID.
    /// </summary>
    /// <returns>Returns the parent ID.</returns>
    public System.Nullable<int> GetPosition()
    {
        // This returns the parent ID, the same value as GetParentId.
        return this.ParentId;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    /// <returns>Returns the label.</returns>
    public string GetLabel()
    {
        return this.Label;
    }

    /// <summary>
    /// Returns the URL.
    /// </summary>
    /// <returns>Returns the URL.</returns>
    public string GetUrl()
    {
        return this.Url;
    }

    /// <summary>
    /// Sets the URL.
    /// </summary>
    /// <param name="url">The URL.</param>
    public void SetUrl(string url)
    {
        this.Url = url;
    }

    /// <summary>
    /// Returns the identifier.
    /// </summary>
    /// <returns>Returns the ID.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override int GetIdentifier()
    {
        return this.Id;
    }

    /// <summary>
    /// Returns the parent ID.
    /// </summary>
    /// <returns>Returns the parent ID.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override System.Nullable<int> GetParentId()
    {
        return this.ParentId;
    }

    /// <summary>
    /// Sets the parent ID.
    /// </summary>
    /// <param name="parentId">The parent ID.</param>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetParentId(System.Nullable<int> parentId)
    {
        this.ParentId = parentId;
    }

    /// <summary>
    /// Returns the parent node.
    /// </summary>
    /// <returns>Returns the parent node.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override TreeItem GetParentNode()
    {
        return this.Parent;
    }

    /// <summary>
    /// Sets the parent node.
    /// </summary>
    /// <param name="parent">The parent node.</param>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetParentNode(TreeItem parent)
    {
        // The cast throws InvalidCastException if the parent is not a NavigationNode; null passes
        // through.
        this.Parent = (NavigationNode)parent;
    }

    /// <summary>
    /// Returns the children.
    /// </summary>
    /// <returns>Returns the children.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override TreeItem[] GetChildren()
    {
        return this.Children;
    }

    /// <summary>
    /// Sets the children.
    /// </summary>
    /// <param name="children">The children.</param>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetChildren(TreeItem[] children)
    {
        // The array cast succeeds only if the runtime array really is a NavigationNode[]; a
        // TreeItem[] holding NavigationNode elements still throws.
        this.Children = (NavigationNode[])children;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    /// <returns>Returns the items.</returns>
    public AccountChoice[] GetItems()
    {
        return this.Items;
    }

    /// <summary>
    /// Sets the items.
    /// </summary>
    /// <param name="items">The items.</param>
    public void SetItems(AccountChoice[] items)
    {
        this.Items = items;
    }

    /// <summary>
    /// Returns the columns.
    /// </summary>
    /// <returns>Returns the items.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override StatefulRecordBase[] GetColumns()
    {
        // The items double as the node's columns, so SetItems and SetColumns change the same
        // field.
        return this.Items;
    }

    /// <summary>
    /// Sets the columns.
    /// </summary>
    /// <param name="columns">The items.</param>
    [System.Runtime.CompilerServices.SpecialName]
    public override void SetColumns(StatefulRecordBase[] columns)
    {
        // As with children, the runtime array has to be an AccountChoice[] or the cast throws.
        this.Items = (AccountChoice[])columns;
    }
}
