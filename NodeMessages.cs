/// <summary>
/// Message types derived from NodeBase that each carry a few fields set by a constructor and read
/// back through getters; the parameterless constructors leave every field at its default.
/// </summary>
sealed class PlainMessage2 : NodeBase
{
    public PlainMessage2()
    {
    }
}

sealed class LimitMessage : NodeBase
{
    internal int limit;

    public LimitMessage()
    {
    }

    public LimitMessage(int limit)
    {
        this.limit = limit;
    }

    public int GetLimit()
    {
        return limit;
    }
}

/// <summary>
/// code stays 0 when the parameterless constructor is used.
/// </summary>
sealed class CodeMessage2 : NodeBase
{
    internal int code;

    public CodeMessage2()
    {
    }

    public CodeMessage2(int code)
    {
        this.code = code;
    }

    public int GetCode()
    {
        return code;
    }
}

/// <summary>
/// The limit here is optional, unlike in LimitMessage, where it is a plain int defaulting to 0.
/// </summary>
sealed class ConfigMessage : NodeBase
{
    internal bool enabled;
    internal string name;
    internal int level;
    internal string path;
    internal int? limit;
    internal string description;

    public ConfigMessage()
    {
    }

    public ConfigMessage(bool enabled, string name, int level, string path, int? limit, string description)
    {
        this.enabled = enabled;
        this.name = name;
        this.level = level;
        this.path = path;
        this.limit = limit;
        this.description = description;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    public string GetName()
    {
        return name;
    }

    public int GetLevel()
    {
        return level;
    }

    public string GetPath()
    {
        return path;
    }

    public int? GetLimit()
    {
        return limit;
    }

    public string GetDescription()
    {
        return description;
    }
}
