using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class PayloadData
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public PayloadData()
    {
    }
}
