using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class FaultDetail
{
    internal int intresult;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public FaultDetail()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public FaultDetail(int intresult)
    {
        this.intresult = intresult;
    }
}
