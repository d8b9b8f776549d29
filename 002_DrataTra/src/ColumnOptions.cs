using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class ColumnOptions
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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.flag);
        writer.Write(this.valueValue);
        writer.Write(this.option);
        writer.Write(this.id);
        writer.Write(this.isAllSelected);
        writer.Write(this.rootId);
        writer.Write(this.firstValue);
        writer.Write(this.secondValue);
        writer.Write(this.thirdValue);
        writer.Write(this.zrcValue);
        writer.Write(this.zrdValue);
        writer.Write(this.zrbValue);
        writer.Write(this.BoolComputed);
        writer.Write(this.NameYear);
        writer.Write(this.NameComputed);
        writer.Write(this.IsVisible);
        writer.Write(this.Width);
        writer.Write(this.IsBold);
        writer.Write(this.IsEnabled);
        writer.Write(this.Value);
        writer.Write(this.IsLocked);
    }

    /// <summary>
    /// Reads a ColumnOptions written by WriteTo.
    /// </summary>
    public static ColumnOptions ReadFrom(BinaryReader reader)
    {
        ColumnOptions result = new ColumnOptions();
        result.flag = reader.ReadBoolean();
        result.valueValue = reader.ReadInt32();
        result.option = reader.ReadBoolean();
        result.id = reader.ReadInt32();
        result.isAllSelected = reader.ReadBoolean();
        result.rootId = reader.ReadInt32();
        result.firstValue = reader.ReadInt32();
        result.secondValue = reader.ReadInt32();
        result.thirdValue = reader.ReadInt32();
        result.zrcValue = reader.ReadInt32();
        result.zrdValue = reader.ReadBoolean();
        result.zrbValue = reader.ReadBoolean();
        result.BoolComputed = reader.ReadBoolean();
        result.NameYear = reader.ReadInt32();
        result.NameComputed = reader.ReadBoolean();
        result.IsVisible = reader.ReadBoolean();
        result.Width = reader.ReadInt32();
        result.IsBold = reader.ReadBoolean();
        result.IsEnabled = reader.ReadBoolean();
        result.Value = reader.ReadInt32();
        result.IsLocked = reader.ReadBoolean();
        return result;
    }
}
