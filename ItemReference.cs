using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ItemReference
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ItemReference()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ItemReference written by WriteTo.
    /// </summary>
    public static ItemReference ReadFrom(BinaryReader reader)
    {
        ItemReference result = new ItemReference();
        return result;
    }
}
