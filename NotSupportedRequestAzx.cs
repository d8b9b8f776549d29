using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class NotSupportedRequestAzx
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public NotSupportedRequestAzx()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a NotSupportedRequestAzx written by WriteTo.
    /// </summary>
    public static NotSupportedRequestAzx ReadFrom(BinaryReader reader)
    {
        NotSupportedRequestAzx result = new NotSupportedRequestAzx();
        return result;
    }
}
