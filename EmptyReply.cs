using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class EmptyReply
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public EmptyReply()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a EmptyReply written by WriteTo.
    /// </summary>
    public static EmptyReply ReadFrom(BinaryReader reader)
    {
        EmptyReply result = new EmptyReply();
        return result;
    }
}
