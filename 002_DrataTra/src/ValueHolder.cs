using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ValueHolder
{
    internal int count;
    internal int valueValue;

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
        return this.valueValue;
    }
}
