using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class AltItemData
{
    internal bool value0;
    internal int value1;
    internal int id;
    internal string name;
    internal int? number;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AltItemData()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AltItemData(bool value0, int value1, int id, string name, int? number, string descriptionValue)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
        this.number = number;
        this.descriptionValue = descriptionValue;
    }
}
