using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DeleteSuccess
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DeleteSuccess()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a DeleteSuccess written by WriteTo.
    /// </summary>
    public static DeleteSuccess ReadFrom(BinaryReader reader)
    {
        DeleteSuccess result = new DeleteSuccess();
        return result;
    }
}
