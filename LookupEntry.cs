/// <summary>
/// Carries an entry's id, name, optional limit, path, tag and flag, plus a CategoryNode2 owner. The
/// overridden base members map onto these fields. GetIdentifier returns Id, and GetMaxRows and
/// SetMaxRows read and write Limit. GetSource and SetSource share the same Node field as GetOwner
/// and SetOwner, so setting either pair changes both.
/// </summary>
internal sealed class LookupEntry : StatefulRecordBase, IValidatable
{
    internal CategoryNode2 Node;

    internal int Id;

    internal string Name;

    internal int? Limit;

    internal string Path;

    internal string Tag;

    internal bool Enabled;

    public LookupEntry()
    {
    }
    public LookupEntry(int id, string name, int? limit, string path, string tag, bool enabled)
    {
        Id = id;
        Name = name;
        Limit = limit;
        Path = path;
        Tag = tag;
        Enabled = enabled;
    }

    #region bab Interface
    public bool GetIsHidden()
    {
        return Enabled;
    }

    public int GetId()
    {
        return Id;
    }

    public string GetName()
    {
        return Name;
    }

    public int? GetLimit()
    {
        return Limit;
    }

    public string GetPath()
    {
        return Path;
    }

    public string GetTag()
    {
        return Tag;
    }

    public override int GetIdentifier()
    {
        return Id;
    }

    public override int? GetMaxRows()
    {
        return GetLimit();
    }

    public override void SetMaxRows(int? value)
    {
        Limit = value;
    }

    public CategoryNode2 GetOwner()
    {
        return Node;
    }

    public void SetOwner(CategoryNode2 value)
    {
        Node = value;
    }

    public override TreeItem GetSource()
    {
        return Node;
    }

    public override void SetSource(TreeItem value)
    {
        // A TreeItem that is not a CategoryNode2 makes this cast throw InvalidCastException, while
        // null is stored as null.
        Node = (CategoryNode2)value;
    }
    #endregion
}
