using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DimensionGroup
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DimensionGroup()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a DimensionGroup written by WriteTo.
    /// </summary>
    public static DimensionGroup ReadFrom(BinaryReader reader)
    {
        DimensionGroup result = new DimensionGroup();
        return result;
    }
}
