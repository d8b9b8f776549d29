using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class Holder
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public Holder()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a Holder written by WriteTo.
    /// </summary>
    public static Holder ReadFrom(BinaryReader reader)
    {
        Holder result = new Holder();
        return result;
    }
}
