/*
 * Represents one node of a category tree that also carries a set of page records as its columns.
 * Each node keeps a parent reference, a child array and a nullable parent id. These are exposed
 * through typed accessors and through the TreeItem and StatefulRecordBase overrides of its base,
 * which read and write the same fields. The overrides cast on write, so passing other node or
 * record types throws InvalidCastException.
 */
using System;

public sealed class CategoryNode : ColumnSetBase, IValidatable
{
    
    internal CategoryNode parent;
    
    internal CategoryNode[] children;
    
    internal PageRecord[] details;
    
    internal int orderIndex;
    
    internal string label;
    
    internal System.Nullable<int> parentId;
    
    internal string code;
    
    internal bool isHidden;

    internal string note;    

    public CategoryNode()
    {
    }
    
    /// <summary>
    /// Parent and children are read from fields that are still unset at this point. Both stay null
    /// until SetParent, SetChildren or the TreeItem setters are called.
    /// </summary>
    public CategoryNode(int orderIndex, string label, System.Nullable<int> parentId, string code, string note, bool isHidden)
    {
        this.orderIndex = orderIndex;
        this.label = label;
        this.parentId = parentId;
        this.code = code;
        this.parent = GetParent();
        this.children = GetChildren2();
        this.note = note;
        this.isHidden = isHidden;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public bool GetIsHidden()
    {
        return this.isHidden;
    }
    
    public CategoryNode GetParent()
    {
        return this.parent;
    }
    
    public void SetParent(CategoryNode parent)
    {
        this.parent = parent;
    }

    public CategoryNode[] GetChildren2()
    {
        return this.children;
    }
    
    public void SetChildren(CategoryNode[] children)
    {
        this.children = children;
    }

    public int GetOrderIndex()
    {
        return this.orderIndex;
    }
    
    public string GetLabel()
    {
        return this.label;
    }
    
    public System.Nullable<int> GetParentId2()
    {
        return this.parentId;
    }
    
    public string GetCode()
    {
        return this.code;
    }
    
    public string GetNote()
    {
        return this.note;
    }
    
    public void SetNote(string note)
    {
        this.note = note;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override int GetIdentifier()
    {
        // The order index doubles as the node's identifier, so two nodes with the same order index
        // report the same id.
        return this.orderIndex;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override System.Nullable<int> GetParentId()
    {
        return this.parentId;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override void SetParentId(System.Nullable<int> parentId)
    {
        this.parentId = parentId;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override TreeItem GetParentNode()
    {
        return this.parent;
    }

    [System.Runtime.CompilerServices.SpecialName()]
    public override void SetParentNode(TreeItem node)
    {
        // The cast throws InvalidCastException for any TreeItem that is not a CategoryNode; null
        // passes through and clears the parent.
        this.parent = ((CategoryNode)(node));
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override TreeItem[] GetChildren()
    {
        return this.children;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override void SetChildren(TreeItem[] nodes)
    {
        // Array casts check the array's runtime type, so an array created as TreeItem[] throws
        // even if every element is a CategoryNode; null clears the children.
        this.children = ((CategoryNode[])(nodes));
    }
    
    public PageRecord[] GetDetails()
    {
        return this.details;
    }
    
    public void SetDetails(PageRecord[] details)
    {
        this.details = details;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override StatefulRecordBase[] GetColumns()
    {
        return this.details;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override void SetColumns(StatefulRecordBase[] records)
    {
        // Same rule as SetChildren: the array itself must be a PageRecord[] at runtime, and
        // GetColumns then returns that same array.
        this.details = ((PageRecord[])(records));
    }
}
