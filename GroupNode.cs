/*
 * Tree node linking to a parent and child GroupNodes and exposing its Listing tags as columns. The
 * base class's untyped TreeItem and column accessors cast to and from these typed fields.
 */
using System;

public sealed class GroupNode : ColumnSetBase, IValidatable
{
    internal GroupNode parent;
    internal GroupNode[] children;
    internal Listing[] tags;
    internal int level;
    internal string name;
    internal int? position;
    internal string code;
    internal string label;
    internal bool isHidden;

    public GroupNode() { }
    /// <summary>
    /// GetParent and GetChildren7 read fields that are still null in a new object, so the node
    /// starts unlinked; use SetParent and SetChildren afterwards.
    /// </summary>
    public GroupNode(int level, string name, int? position, string code, string label, bool isHidden)
    {
        this.level = level;
        this.name = name;
        this.position = position;
        this.code = code;
        this.parent = GetParent();
        this.children = GetChildren7();
        this.label = label;
        this.isHidden = isHidden;
    }
    public bool GetIsHidden() { return isHidden; }
    public GroupNode GetParent()
    {
        return parent;
    }
    public void SetParent(GroupNode Item)
    {
        parent = Item;
    }
    public GroupNode[] GetChildren7()
    {
        return children;
    }
    public void SetChildren(GroupNode[] Item)
    {
        children = Item;
    }
    public int GetLevel() { return level; }
    public string GetName() { return name; }
    public int? GetPosition() { return position; }
    public string GetCode() { return code; }
    /// <summary>
    /// The base identifier is level and the base parent id is position, so SetParentId changes
    /// position.
    /// </summary>
    public override int GetIdentifier() { return level; }
    public override System.Nullable<int> GetParentId() { return position; }
    public override void SetParentId(System.Nullable<int> Value) { position = Value; }
    public string GetLabel() { return label; }
    public void SetLabel(string Item) { this.label = Item; }

    public override TreeItem GetParentNode() { return parent; }
    public override void SetParentNode(TreeItem Value) { parent = (GroupNode)Value; }
    public override TreeItem[] GetChildren() { return children; }
    /// <summary>
    /// The cast needs an actual GroupNode[] instance: an array created as TreeItem[] throws
    /// InvalidCastException even if every element is a GroupNode. SetColumns has the same rule for
    /// Listing[].
    /// </summary>
    public override void SetChildren(TreeItem[] Value) { children = (GroupNode[])Value; }
    public Listing[] GetTags() { return tags; }
    public void SetTags(Listing[] Item) { this.tags = Item; }
    public override StatefulRecordBase[] GetColumns() { return tags; }
    public override void SetColumns(StatefulRecordBase[] Value) { this.tags = (Listing[])Value; }
}
