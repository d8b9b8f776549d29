using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnOptions
{
    internal bool flag;
    internal int valueValue;
    internal bool option;
    internal int id;
    internal bool isAllSelected;
    internal int rootId;
    internal int firstValue;
    internal int secondValue;
    internal int thirdValue;
    internal int zrcValue;
    internal bool zrdValue;
    internal bool zrbValue;
    internal bool BoolComputed;
    internal int NameYear;
    internal bool NameComputed;
    internal bool IsVisible;
    internal int Width;
    internal bool IsBold;
    internal bool IsEnabled;
    internal int Value;
    internal bool IsLocked;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnOptions()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnOptions(bool flag, int valueValue, bool option)
    {
        this.flag = flag;
        this.valueValue = valueValue;
        this.option = option;
    }

    /// <summary>
    /// Returns the flag.
    /// </summary>
    public bool GetFlag()
    {
        return this.flag;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public int GetValue()
    {
        return this.valueValue;
    }

    /// <summary>
    /// Returns the option.
    /// </summary>
    public bool GetOption()
    {
        return this.option;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the is all selected.
    /// </summary>
    public bool IsAllSelected()
    {
        return this.isAllSelected;
    }

    /// <summary>
    /// Returns the root id.
    /// </summary>
    public int GetRootId()
    {
        return this.rootId;
    }

    /// <summary>
    /// Returns the first value.
    /// </summary>
    public int GetFirstValue()
    {
        return this.firstValue;
    }

    /// <summary>
    /// Returns the second value.
    /// </summary>
    public int GetSecondValue()
    {
        return this.secondValue;
    }

    /// <summary>
    /// Returns the third value.
    /// </summary>
    public int GetThirdValue()
    {
        return this.thirdValue;
    }

    /// <summary>
    /// Returns the zrc value.
    /// </summary>
    public int zrc()
    {
        return this.zrcValue;
    }

    /// <summary>
    /// Returns the zrd value.
    /// </summary>
    public bool zrd()
    {
        return this.zrdValue;
    }

    /// <summary>
    /// Returns the zrb value.
    /// </summary>
    public bool zrb()
    {
        return this.zrbValue;
    }
}
