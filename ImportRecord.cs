using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ImportRecord
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ImportRecord()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ImportRecord written by WriteTo.
    /// </summary>
    public static ImportRecord ReadFrom(BinaryReader reader)
    {
        ImportRecord result = new ImportRecord();
        return result;
    }
}
