/// <summary>
/// Holds one tree node: an id, name, title, active flag, optional Order, parent link, child array
/// and ErrorDetail array. Through the ColumnSetBase overrides, Order acts as the parent id and
/// Items acts as the columns. The base setters cast their arguments, so SetParentNode needs a
/// TreeNode3, and the arrays passed to SetChildren or SetColumns must really be TreeNode3[] or
/// ErrorDetail[]; otherwise an InvalidCastException is thrown. The constructor fills Parent and
/// Children from their own getters, so both stay null. GetIsHidden returns IsActive.
/// </summary>
public sealed class TreeNode3 : ColumnSetBase, IValidatable {
    internal TreeNode3 Parent;
    internal TreeNode3[] Children;
    internal ErrorDetail[] Items;
    internal int Id;
    internal string Name;
    internal int? Order;
    internal string Title;
    internal bool IsActive;

    public TreeNode3() {
    }

    public TreeNode3(int id, string name, int? order, string title, bool isActive) {
        Id = id;
        Name = name;
        Order = order;
        Title = title;
        Parent = GetParent();
        Children = GetChildren4();
        IsActive = isActive;
    }

    public bool GetIsHidden() {
        return IsActive;
    }

    public TreeNode3 GetParent() {
        return Parent;
    }

    public void SetParent(TreeNode3 parent) {
        Parent = parent;
    }

    public TreeNode3[] GetChildren4() {
        return Children;
    }

    public void SetChildren(TreeNode3[] children) {
        Children = children;
    }

    public int GetId() {
        return Id;
    }

    public string GetName() {
        return Name;
    }

    public int? GetOrder() {
        return Order;
    }

    public string GetTitle() {
        return Title;
    }

    public override int GetIdentifier() {
        return Id;
    }

    public override int? GetParentId() {
        return Order;
    }

    public override void SetParentId(int? parentId) {
        Order = parentId;
    }

    public override TreeItem GetParentNode() {
        return Parent;
    }

    public override void SetParentNode(TreeItem node) {
        Parent = (TreeNode3)node;
    }

    public override TreeItem[] GetChildren() {
        return Children;
    }

    public override void SetChildren(TreeItem[] children) {
        Children = (TreeNode3[])children;
    }

    public ErrorDetail[] GetItems() {
        return Items;
    }

    public void SetItems(ErrorDetail[] items) {
        Items = items;
    }

    public override StatefulRecordBase[] GetColumns() {
        return Items;
    }

    public override void SetColumns(StatefulRecordBase[] columns) {
        Items = (ErrorDetail[])columns;
    }
}
