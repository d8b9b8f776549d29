using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class ColumnOptions
{
    internal bool isAllSelected;
    internal int rootId;
    internal bool option;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnOptions()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnOptions(bool isAllSelected, int rootId, bool option)
    {
        this.isAllSelected = isAllSelected;
        this.rootId = rootId;
        this.option = option;
    }

    /// <summary>
    /// Returns the option.
    /// </summary>
    public bool GetOption()
    {
        return this.option;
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
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.isAllSelected);
        writer.Write(this.rootId);
        writer.Write(this.option);
    }

    /// <summary>
    /// Reads a ColumnOptions written by WriteTo.
    /// </summary>
    public static ColumnOptions ReadFrom(BinaryReader reader)
    {
        ColumnOptions result = new ColumnOptions();
        result.isAllSelected = reader.ReadBoolean();
        result.rootId = reader.ReadInt32();
        result.option = reader.ReadBoolean();
        return result;
    }
}
