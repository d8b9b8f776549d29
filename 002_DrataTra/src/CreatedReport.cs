using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class CreatedReport
{
    internal int id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public CreatedReport()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public CreatedReport(int id)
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
