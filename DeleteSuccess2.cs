using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DeleteSuccess2
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DeleteSuccess2()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a DeleteSuccess2 written by WriteTo.
    /// </summary>
    public static DeleteSuccess2 ReadFrom(BinaryReader reader)
    {
        DeleteSuccess2 result = new DeleteSuccess2();
        return result;
    }
}
