using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class RowIndex
{
    internal int intresult;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public RowIndex()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public RowIndex(int intresult)
    {
        this.intresult = intresult;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.intresult);
    }

    /// <summary>
    /// Reads a RowIndex written by WriteTo.
    /// </summary>
    public static RowIndex ReadFrom(BinaryReader reader)
    {
        RowIndex result = new RowIndex();
        result.intresult = reader.ReadInt32();
        return result;
    }
}
