using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ItemSummary
{
    internal bool value0;
    internal int value1;
    internal int id;
    internal string name;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ItemSummary()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ItemSummary(bool value0, int value1, int id, string name)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
    }
}
