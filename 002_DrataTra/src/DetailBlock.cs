using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailBlock
{
    internal bool value0;
    internal string value1;
    internal int id;
    internal string name;
    internal int? parentid;
    internal string descriptionValue;
    internal bool Flag;
    internal string Name;
    internal int Number;
    internal string Caption;
    internal int OptionalId;
    internal string Remark;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailBlock()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailBlock(bool value0, string value1, int id, string name, int? parentid, string descriptionValue)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.id = id;
        this.name = name;
        this.parentid = parentid;
        this.descriptionValue = descriptionValue;
    }
}
