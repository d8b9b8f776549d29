/// <summary>
/// Holds one item's active flag, code, level, label, nullable parent id and note. The full
/// constructor sets all six at once, and the empty constructor leaves the defaults: false, null, 0,
/// null, null, null. Each getter returns its field exactly as stored.
/// </summary>
internal sealed class ItemDescriptor : NodeBase
{
    internal bool IsActive;
    internal string Code;
    internal int Level;
    internal string Label;
    internal int? ParentId;
    internal string Note;

    public ItemDescriptor()
    {
    }

    public ItemDescriptor(bool isActive, string code, int level, string label, int? parentId, string note)
    {
        this.IsActive = isActive;
        this.Code = code;
        this.Level = level;
        this.Label = label;
        this.ParentId = parentId;
        this.Note = note;
    }

    public bool GetActive()
    {
        return this.IsActive;
    }

    public string GetCode()
    {
        return this.Code;
    }

    public int GetLevel()
    {
        return this.Level;
    }

    public string GetLabel()
    {
        return this.Label;
    }

    public int? GetParentId()
    {
        return this.ParentId;
    }

    public string GetNote()
    {
        return this.Note;
    }
}
