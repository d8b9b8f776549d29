/// <summary>
/// Plain data node with 27 fields and a matching getter for each. It only holds values and applies
/// no checks or derived logic. Other assemblies can reach the internal fields only through these
/// getters. Code in the same assembly can also assign the fields directly.
/// </summary>
public sealed class DetailRecord : NodeBase
{
    internal bool IsEnabled;
    internal string Title;
    internal int Level;
    internal string Summary;
    /// <summary>
    /// Priority is nullable, so a record can carry no priority at all, unlike the int fields, which
    /// default to 0.
    /// </summary>
    internal System.Nullable<int> Priority;
    internal string Remark;
    internal string Reason;
    internal int Weight;
    internal string Owner;
    internal string Group;
    internal string Tag;
    internal string Label;
    internal CodePage Options;
    internal int Width;
    internal int Height;
    internal int Depth;
    internal int Offset;
    internal int Limit;
    internal int Minimum;
    internal int Maximum;
    internal int Step;
    internal int Mode;
    internal int Start;
    internal int End;
    internal int Count;
    internal bool IsLocked;
    internal string Token;
    /// <summary>
    /// Leaves defaults in place: false for the flags, null for the strings and Priority, the
    /// CodePage default for Options, and 0 for every int.
    /// </summary>
    public DetailRecord()
    {
    }

    /// <summary>
    /// Parameters follow field order except at the end, where token comes before count and
    /// isLocked. Positional callers must pass ..., end, token, count, isLocked. Values are stored
    /// as given: for example, minimum 10 with maximum 5 is kept unchanged.
    /// </summary>
    public DetailRecord(bool isEnabled, string title, int level, string summary, System.Nullable<int> priority, string remark, string reason, int weight, string owner, string group, string tag, string label, CodePage options, int width, int height, int depth, int offset, int limit, int minimum, int maximum, int step, int mode, int start, int end, string token, int count, bool isLocked)
    {
        this.IsEnabled = isEnabled;
        this.Title = title;
        this.Level = level;
        this.Summary = summary;
        this.Priority = priority;
        this.Remark = remark;
        this.Reason = reason;
        this.Weight = weight;
        this.Owner = owner;
        this.Group = group;
        this.Tag = tag;
        this.Label = label;
        this.Options = options;
        this.Width = width;
        this.Height = height;
        this.Depth = depth;
        this.Offset = offset;
        this.Limit = limit;
        this.Minimum = minimum;
        this.Maximum = maximum;
        this.Step = step;
        this.Mode = mode;
        this.Start = start;
        this.End = end;
        this.Token = token;
        this.Count = count;
        this.IsLocked = isLocked;
    }

    public int GetCount()
    {
        return this.Count;
    }

    public bool GetIsLocked()
    {
        return this.IsLocked;
    }

    public bool GetIsEnabled()
    {
        return this.IsEnabled;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public int GetLevel()
    {
        return this.Level;
    }

    public string GetSummary()
    {
        return this.Summary;
    }

    /// <summary>
    /// Returns the Nullable&lt;int&gt; itself, so callers must test HasValue before reading Value,
    /// which throws InvalidOperationException when there is no value.
    /// </summary>
    public System.Nullable<int> GetPriority()
    {
        return this.Priority;
    }

    public string GetRemark()
    {
        return this.Remark;
    }

    public string GetReason()
    {
        return this.Reason;
    }

    public int GetWeight()
    {
        return this.Weight;
    }

    public string GetOwner()
    {
        return this.Owner;
    }

    public string GetGroup()
    {
        return this.Group;
    }

    public string GetTag()
    {
        return this.Tag;
    }

    public string GetLabel()
    {
        return this.Label;
    }

    /// <summary>
    /// Returns Options as stored. Whether the caller gets a shared instance or a copy depends on
    /// whether CodePage is a class or a struct.
    /// </summary>
    public CodePage GetOptions()
    {
        return this.Options;
    }

    public int GetWidth()
    {
        return this.Width;
    }

    public int GetHeight()
    {
        return this.Height;
    }

    public int GetDepth()
    {
        return this.Depth;
    }

    public int GetOffset()
    {
        return this.Offset;
    }

    public int GetLimit()
    {
        return this.Limit;
    }

    public int GetMinimum()
    {
        return this.Minimum;
    }

    public int GetMaximum()
    {
        return this.Maximum;
    }

    public int GetStep()
    {
        return this.Step;
    }

    public int GetMode()
    {
        return this.Mode;
    }

    public int GetStart()
    {
        return this.Start;
    }

    public int GetEnd()
    {
        return this.End;
    }

    public string GetToken()
    {
        return this.Token;
    }
}
