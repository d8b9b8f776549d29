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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.connectionString);
    }

    /// <summary>
    /// Reads a ConnectionCheckRequest written by WriteTo.
    /// </summary>
    public static ConnectionCheckRequest ReadFrom(BinaryReader reader)
    {
        ConnectionCheckRequest result = new ConnectionCheckRequest();
        result.connectionString = reader.ReadInt32();
        return result;
    }
}
