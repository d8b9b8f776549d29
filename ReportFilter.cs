/// <summary>
/// Node that holds a report filter's nine settings in internal fields. They are filled all at once
/// by the full constructor or left at their defaults by the empty one. The getters return the
/// fields unchanged, and since the fields are internal they can still change after construction.
/// </summary>
internal sealed class ReportFilter : NodeBase
{
    internal bool IsEnabled;
    internal string Name;
    internal int Priority;
    internal string Description;
    /// <summary>
    /// Nullable, and GetLimit passes null through as is.
    /// </summary>
    internal int? Limit;
    internal string Prefix;
    internal string Suffix;
    internal string Title;
    internal string Notes;

    /// <summary>
    /// Leaves IsEnabled false, Priority 0, and every string and Limit null.
    /// </summary>
    public ReportFilter()
    {
    }

    public ReportFilter(bool isEnabled, string name, int priority, string description, int? limit, string prefix, string suffix, string title, string notes)
    {
        IsEnabled = isEnabled;
        Name = name;
        Priority = priority;
        Description = description;
        Limit = limit;
        Prefix = prefix;
        Suffix = suffix;
        Title = title;
        Notes = notes;
    }

    public bool GetIsEnabled() { return IsEnabled; }
    public string GetName() { return Name; }
    public int GetPriority() { return Priority; }
    public string GetDescription() { return Description; }
    public int? GetLimit() { return Limit; }
    public string GetPrefix() { return Prefix; }
    public string GetSuffix() { return Suffix; }
    public string GetTitle() { return Title; }
    public string GetNotes() { return Notes; }
}
