using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailedItemRecord
{
    internal bool value0;
    internal int value1;
    internal int id;
    internal string label;
    internal int? groupid;
    internal string descriptionValue;
    internal int width;
    internal int height;
    internal int depth;
    internal string groupname;
    internal string code;
    internal string name;
    internal string direction;
    internal string body;
    internal bool isActive;
    internal string name2;
    internal int id2;
    internal string code2;
    internal int? parentId;
    internal string type;
    internal int width2;
    internal int order;
    internal int level;
    internal string caption;
    internal string format;
    internal string prefix;
    internal string suffix;
    internal string expression;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailedItemRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailedItemRecord(bool value0, int value1, int id, string label, int? groupid, string descriptionValue, int width, int height, int depth, string groupname, string code, string name, string direction, string body)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.label = label;
        this.groupid = groupid;
        this.descriptionValue = descriptionValue;
        this.width = width;
        this.height = height;
        this.depth = depth;
        this.groupname = groupname;
        this.code = code;
        this.name = name;
        this.direction = direction;
        this.body = body;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }
}
