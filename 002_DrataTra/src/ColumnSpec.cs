using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnSpec
{
    internal bool value0;
    internal int value1;
    internal int intid;
    internal string strname;
    internal int? intsortorder;
    internal string strdescription;
    internal bool Nullable;
    internal string Name;
    internal int Ordinal;
    internal string Type;
    internal int DefaultValue;
    internal string Description;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnSpec()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnSpec(bool value0, int value1, int intid, string strname, int? intsortorder, string strdescription)
    {
        this.value0 = value0;
        this.value1 = value1;
        this.intid = intid;
        this.strname = strname;
        this.intsortorder = intsortorder;
        this.strdescription = strdescription;
    }
}
