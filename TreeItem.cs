/*
 * Abstract tree node over KeyedItem whose subclasses supply parent id, parent node and child array
 * accessors as getter and setter pairs, so the tree can be walked both up and down.
 */
using System.Runtime.CompilerServices;

public abstract class TreeItem : KeyedItem {
    [SpecialName]
    public abstract int? GetParentId();
    [SpecialName]
    public abstract void SetParentId(int? value);
    [SpecialName]
    public abstract TreeItem GetParentNode();
    [SpecialName]
    public abstract void SetParentNode(TreeItem value);
    [SpecialName]
    public abstract TreeItem[] GetChildren();
    [SpecialName]
    public abstract void SetChildren(TreeItem[] value);
}
