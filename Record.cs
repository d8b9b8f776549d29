using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class Record
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public Record()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a Record written by WriteTo.
    /// </summary>
    public static Record ReadFrom(BinaryReader reader)
    {
        Record result = new Record();
        return result;
    }
}
