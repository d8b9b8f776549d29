/// <summary>
/// 項目データ
/// </summary>
internal class EntryData2 : NodeBase
{
    /// <summary>
    /// 名称
    /// </summary>
    internal string name;

    /// <summary>
    /// 種類
    /// </summary>
    internal FieldKind kind;

    /// <summary>
    /// 有効フラグ
    /// </summary>
    internal bool enabled;

    /// <summary>
    /// 説明
    /// </summary>
    internal string description;

    /// <summary>
    /// 分類
    /// </summary>
    internal string category;

    /// <summary>
    /// 備考
    /// </summary>
    internal string remarks;

    /// <summary>
    /// Leaves all six fields at their defaults: null strings, false, and the zero value of
    /// FieldKind.
    /// </summary>
    public EntryData2()
    { }

    /// <summary>
    /// Copies each argument into its field as given; nothing is validated, so null or empty strings
    /// are stored unchanged.
    /// </summary>
    public EntryData2(
        string name,
        FieldKind kind,
        bool enabled,
        string description,
        string category,
        string remarks)
    {
        this.name = name;
        this.kind = kind;
        this.enabled = enabled;
        this.description = description;
        this.category = category;
        this.remarks = remarks;
    }

    public string GetName()
    {
        return name;
    }

    public FieldKind GetKind()
    {
        return kind;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public string GetDescription()
    {
        return description;
    }

    public string GetCategory()
    {
        return category;
    }

    public string GetRemarks()
    {
        return remarks;
    }

    /// <summary>
    /// Yields the name alone, so any list or control that shows this object as text shows only the
    /// name, and a null name gives null.
    /// </summary>
    public override string ToString()
    {
        return name;
    }
}
