using System.Data.Common;

/// <summary>
/// Pairs a connection with its transaction so both can be passed as one value. This class neither
/// opens nor disposes them.
/// </summary>
internal sealed class ConnectionScope
{
    private DbConnection connection;

    private DbTransaction transaction;

    public ConnectionScope(DbConnection connection, DbTransaction transaction)
    {
        this.connection = connection;
        this.transaction = transaction;
    }

    public DbConnection GetConnection()
    {
        return this.connection;
    }

    public DbTransaction GetTransaction()
    {
        return this.transaction;
    }
}
