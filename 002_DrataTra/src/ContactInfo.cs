using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ContactInfo
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ContactInfo()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ContactInfo written by WriteTo.
    /// </summary>
    public static ContactInfo ReadFrom(BinaryReader reader)
    {
        ContactInfo result = new ContactInfo();
        return result;
    }
}
