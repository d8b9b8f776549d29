using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class PaysCsvImportData
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public PaysCsvImportData()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a PaysCsvImportData written by WriteTo.
    /// </summary>
    public static PaysCsvImportData ReadFrom(BinaryReader reader)
    {
        PaysCsvImportData result = new PaysCsvImportData();
        return result;
    }
}
