using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class Contact
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public Contact()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a Contact written by WriteTo.
    /// </summary>
    public static Contact ReadFrom(BinaryReader reader)
    {
        Contact result = new Contact();
        return result;
    }
}
