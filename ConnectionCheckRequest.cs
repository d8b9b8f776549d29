using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ConnectionCheckRequest
{
    internal string connectionString;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ConnectionCheckRequest()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ConnectionCheckRequest(string connectionString)
    {
        this.connectionString = connectionString;
    }

    /// <summary>
    /// Returns the connection string.
    /// </summary>
    public string GetConnectionString()
    {
        return this.connectionString;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.connectionString);
    }

    /// <summary>
    /// Reads a ConnectionCheckRequest written by WriteTo.
    /// </summary>
    public static ConnectionCheckRequest ReadFrom(BinaryReader reader)
    {
        ConnectionCheckRequest result = new ConnectionCheckRequest();
        result.connectionString = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
