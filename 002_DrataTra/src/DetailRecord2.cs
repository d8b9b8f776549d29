using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailRecord2
{
    internal int id;
    internal int ownerId;
    internal int clp;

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
    /// Returns the owner id.
    /// </summary>
    public int GetOwnerId()
    {
        return this.ownerId;
    }
}
