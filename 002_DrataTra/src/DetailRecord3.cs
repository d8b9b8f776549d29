using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailRecord3
{
    internal bool value0;
    internal int value1;
    internal int id;
    internal string name;
    internal int? parentid;
    internal string descriptionValue;
    internal bool Enabled;
    internal string Caption;
    internal int Rank;
    internal string Note;
    internal int? Limit;
    internal string Tag;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailRecord3()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailRecord3(bool value0, int value1, int id, string name, int? parentid, string descriptionValue)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
    }
}
