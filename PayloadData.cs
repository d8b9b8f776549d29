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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a PayloadData written by WriteTo.
    /// </summary>
    public static PayloadData ReadFrom(BinaryReader reader)
    {
        PayloadData result = new PayloadData();
        return result;
    }
}
