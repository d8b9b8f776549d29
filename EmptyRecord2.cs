using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class EmptyRecord2
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public EmptyRecord2()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a EmptyRecord2 written by WriteTo.
    /// </summary>
    public static EmptyRecord2 ReadFrom(BinaryReader reader)
    {
        EmptyRecord2 result = new EmptyRecord2();
        return result;
    }
}
