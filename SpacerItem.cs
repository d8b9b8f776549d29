using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class SpacerItem
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public SpacerItem()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a SpacerItem written by WriteTo.
    /// </summary>
    public static SpacerItem ReadFrom(BinaryReader reader)
    {
        SpacerItem result = new SpacerItem();
        return result;
    }
}
