using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ItemTarget
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ItemTarget()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ItemTarget written by WriteTo.
    /// </summary>
    public static ItemTarget ReadFrom(BinaryReader reader)
    {
        ItemTarget result = new ItemTarget();
        return result;
    }
}
