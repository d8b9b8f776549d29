/*
 * Stores one hierarchical record as plain fields and maps the StatefulRecordBase overrides onto
 * them. GetIdentifier returns Id, GetMaxRows and SetMaxRows read and write ParentId, and GetSource
 * and SetSource share the Owner field with GetOwner and SetOwner.
 */
using System.Windows.Forms;

public sealed class ReportRow : StatefulRecordBase, IValidatable
{
    internal TreeNode2 Owner;
    internal int Id;
    internal string Title;
    internal int? ParentId;
    internal string Summary;
    internal int? Sequence;
    internal string Caption;
    internal string Path;
    internal string Notes;
    internal bool IsHidden;

    public ReportRow()
    {
    }

    /// <summary>
    /// Parameters map by position: fl_id to Id, fl_code to Title, parent_fl_id to ParentId,
    /// parent_fl_code to Summary, the secondary parent id and code to Sequence and Caption, fl_name
    /// to Path, fl_name2 to Notes and locked to IsHidden.
    /// </summary>
    public ReportRow(int fl_id, string fl_code, int? parent_fl_id, string parent_fl_code, int? secondary_parent_fl_id, string secondary_parent_fl_code, string fl_name, string fl_name2, bool locked)
    {
        this.Id = fl_id;
        this.Title = fl_code;
        this.ParentId = parent_fl_id;
        this.Summary = parent_fl_code;
        this.Sequence = secondary_parent_fl_id;
        this.Caption = secondary_parent_fl_code;
        this.Path = fl_name;
        this.Notes = fl_name2;
        this.IsHidden = locked;
    }

    public bool GetIsHidden()
    {
        return this.IsHidden;
    }

    public int GetId()
    {
        return this.Id;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public int? GetParentId()
    {
        return ParentId;
    }

    public string GetSummary()
    {
        return this.Summary;
    }

    public int? GetSequence()
    {
        return this.Sequence;
    }

    public string GetCaption()
    {
        return this.Caption;
    }

    public string GetPath()
    {
        return this.Path;
    }

    public string GetNotes()
    {
        return this.Notes;
    }

    public void SetNotes(string value)
    {
        this.Notes = value;
    }

    public override int GetIdentifier()
    {
        return Id;
    }

    public override int? GetMaxRows()
    {
        return GetParentId();
    }

    /// <summary>
    /// Writing through this override changes ParentId, so GetParentId sees the new value.
    /// </summary>
    public override void SetMaxRows(int? value)
    {
        this.ParentId = value;
    }

    public TreeNode2 GetOwner()
    {
        return this.Owner;
    }

    public void SetOwner(TreeNode2 treeNode)
    {
        Owner = treeNode;
    }

    public override TreeItem GetSource()
    {
        return Owner;
    }

    public override void SetSource(TreeItem treeNode)
    {
        // The cast throws InvalidCastException for a TreeItem that is not a TreeNode2; null is
        // stored as is.
        this.Owner = (TreeNode2) treeNode;
    }
}
