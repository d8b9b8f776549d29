using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class MarkerItem
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public MarkerItem()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a MarkerItem written by WriteTo.
    /// </summary>
    public static MarkerItem ReadFrom(BinaryReader reader)
    {
        MarkerItem result = new MarkerItem();
        return result;
    }
}
