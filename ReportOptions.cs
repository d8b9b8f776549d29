/*
 * A plain data node holding report settings: enabled and hidden switches, a title, a level, a
 * description, an optional limit and a code. Values are set through the full constructor or
 * directly through the internal fields. Each getter returns its field unchanged, with no
 * validation.
 */
using System;

internal sealed class ReportOptions : NodeBase
{
    internal Boolean isEnabled;
    internal String title;
    internal Int32 level;
    internal String description;
    /// <summary>
    /// A null limit holds no value, so callers must check HasValue before reading Value.
    /// </summary>
    internal Nullable<Int32> limit;
    internal String code;
    internal Boolean isHidden;

    public ReportOptions()
    {
    }

    public ReportOptions(Boolean isEnabled, String title, Int32 level, String description, Nullable<Int32> limit, String code, Boolean isHidden)
    {
        this.isEnabled = isEnabled;
        this.title = title;
        this.level = level;
        this.description = description;
        this.limit = limit;
        this.code = code;
        this.isHidden = isHidden;
    }

    public Boolean GetIsEnabled()
    {
        return isEnabled;
    }
    public String GetTitle()
    {
        return title;
    }
    public Int32 GetLevel()
    {
        return level;
    }
    public String GetDescription()
    {
        return description;
    }
    public Nullable<Int32> GetLimit()
    {
        return limit;
    }
    public String GetCode()
    {
        return code;
    }
    public Boolean GetIsHidden()
    {
        return isHidden;
    }
}
