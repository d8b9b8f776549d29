using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class RefTarget
{
    internal int id;
    internal int coo;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public RefTarget()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public RefTarget(int id)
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
}
