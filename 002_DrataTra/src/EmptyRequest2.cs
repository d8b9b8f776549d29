using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class EmptyRequest2
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public EmptyRequest2()
    {
    }
}
