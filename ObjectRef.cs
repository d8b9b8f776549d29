using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ObjectRef
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ObjectRef()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ObjectRef written by WriteTo.
    /// </summary>
    public static ObjectRef ReadFrom(BinaryReader reader)
    {
        ObjectRef result = new ObjectRef();
        return result;
    }
}
