using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailRecord2
{
    internal int id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailRecord2()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailRecord2(int id)
    {
        this.id = id;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
    }

    /// <summary>
    /// Reads a DetailRecord2 written by WriteTo.
    /// </summary>
    public static DetailRecord2 ReadFrom(BinaryReader reader)
    {
        DetailRecord2 result = new DetailRecord2();
        result.id = reader.ReadInt32();
        return result;
    }
}
