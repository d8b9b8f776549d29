using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class RowIndex
{
    internal int rowIndex;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public RowIndex()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public RowIndex(int rowIndex)
    {
        this.rowIndex = rowIndex;
    }

    /// <summary>
    /// Returns the row index.
    /// </summary>
    public int GetRowIndex()
    {
        return this.rowIndex;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.rowIndex);
    }

    /// <summary>
    /// Reads a RowIndex written by WriteTo.
    /// </summary>
    public static RowIndex ReadFrom(BinaryReader reader)
    {
        RowIndex result = new RowIndex();
        result.rowIndex = reader.ReadInt32();
        return result;
    }
}
