using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ApplyPayload
{
    internal int position;
    internal int tbfValue;
    internal int Value;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ApplyPayload()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ApplyPayload(int position)
    {
        this.position = position;
    }

    /// <summary>
    /// Returns the position.
    /// </summary>
    public int GetPosition()
    {
        return this.position;
    }

    /// <summary>
    /// Returns the tbf value.
    /// </summary>
    public int tbf()
    {
        return this.tbfValue;
    }
}
