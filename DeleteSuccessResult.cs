using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DeleteSuccessResult
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DeleteSuccessResult()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a DeleteSuccessResult written by WriteTo.
    /// </summary>
    public static DeleteSuccessResult ReadFrom(BinaryReader reader)
    {
        DeleteSuccessResult result = new DeleteSuccessResult();
        return result;
    }
}
