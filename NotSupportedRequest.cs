using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class NotSupportedRequest
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public NotSupportedRequest()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a NotSupportedRequest written by WriteTo.
    /// </summary>
    public static NotSupportedRequest ReadFrom(BinaryReader reader)
    {
        NotSupportedRequest result = new NotSupportedRequest();
        return result;
    }
}
