using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ValueHolder
{
    internal int count;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ValueHolder()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ValueHolder(int count)
    {
        this.count = count;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public int GetValue()
    {
        return this.count;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.count);
    }

    /// <summary>
    /// Reads a ValueHolder written by WriteTo.
    /// </summary>
    public static ValueHolder ReadFrom(BinaryReader reader)
    {
        ValueHolder result = new ValueHolder();
        result.count = reader.ReadInt32();
        return result;
    }
}
