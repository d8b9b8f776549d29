// Stand-in for SQL Server Compact's SqlCeEngine, which can't be had here. SQLite has no older file
// format to convert, so Upgrade only opens the file: one that SQLite can't read fails as before.
namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Maintenance of the database file named by the connection string.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        private readonly string connectionString;

        public SqlCeEngine(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public void Upgrade()
        {
            using (SqlCeConnection connection = new SqlCeConnection(connectionString))
            {
                connection.Open();
            }
        }

        public void Dispose()
        {
        }
    }
}
