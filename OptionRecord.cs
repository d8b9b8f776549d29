/// <summary>
/// Catalog item shown under a group node (Owner): id, title, optional threshold, label and
/// description. The schema readers fill the fields in this order; the subclasses add their own.
/// </summary>
internal class OptionRecord : StatefulRecordBase
{
    internal TreeNode4 Owner;
    internal int Id;
    internal string Title;
    internal int? Threshold;
    internal string Label;
    internal string Description;

    /// <summary>
    /// Creates an empty item; the readers fill it.
    /// </summary>
    public OptionRecord()
    {
    }

    /// <summary>
    /// Creates the item.
    /// </summary>
    public OptionRecord(int id, string title, int? threshold, string label, string description)
    {
        this.Id = id;
        this.Title = title;
        this.Threshold = threshold;
        this.Label = label;
        this.Description = description;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.Title;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.Label;
    }

    /// <summary>
    /// Sets the label.
    /// </summary>
    public void SetLabel(string value)
    {
        this.Label = value;
    }

    /// <summary>
    /// Returns the group node that holds the item.
    /// </summary>
    public TreeNode4 GetOwner()
    {
        return this.Owner;
    }

    public override int GetIdentifier()
    {
        return this.Id;
    }

    public override int? GetMaxRows()
    {
        return this.Threshold;
    }

    public override void SetMaxRows(int? value)
    {
        this.Threshold = value;
    }

    public override TreeItem GetSource()
    {
        return this.Owner;
    }

    public override void SetSource(TreeItem source)
    {
        this.Owner = (TreeNode4)source;
    }
}
