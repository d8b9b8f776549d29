using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConnectionCheckRequest
{
    internal int connectionString;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ConnectionCheckRequest()
    {
    }

    /// <summary>
    /// Returns the connection string.
    /// </summary>
    public int GetConnectionString()
    {
        return this.connectionString;
    }
}
