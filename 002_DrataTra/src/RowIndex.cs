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
}
