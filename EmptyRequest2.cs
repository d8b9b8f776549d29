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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a EmptyRequest2 written by WriteTo.
    /// </summary>
    public static EmptyRequest2 ReadFrom(BinaryReader reader)
    {
        EmptyRequest2 result = new EmptyRequest2();
        return result;
    }
}
