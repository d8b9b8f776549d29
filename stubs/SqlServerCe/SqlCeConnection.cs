// Stand-in for SQL Server Compact's SqlCeConnection, which can't be had here: it opens the file named by
// "Data Source=" in the connection string with SQLite through Mono.Data.Sqlite.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Connection to one database file. As in SQL Server Compact, a missing file is not created but
    /// reported as native error 25046, and a file that is not a database fails at Open.
    /// </summary>
    public sealed class SqlCeConnection : DbConnection
    {
        private string connectionString;

        private SqliteConnection connection;

        public SqlCeConnection(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public override string Database
        {
            get { return string.Empty; }
        }

        public override string DataSource
        {
            get { return GetFileName(); }
        }

        public override string ServerVersion
        {
            get { return GetOpenConnection().ServerVersion; }
        }

        public override ConnectionState State
        {
            get { return connection == null ? ConnectionState.Closed : connection.State; }
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        public override void Open()
        {
            string fileName = GetFileName();
            if (!File.Exists(fileName))
            {
                throw new SqlCeException(SqlCeException.DatabaseFileNotFound,
                    "The database file cannot be found. [ Database name = " + fileName + " ]", new string[] { fileName }, null);
            }
            SqliteConnection opened = new SqliteConnection("Data Source=" + fileName);
            try
            {
                opened.Open();
                // SQLite reads the file header only on the first statement; read it now so that a file
                // which is no database fails here, as it does in SQL Server Compact.
                using (SqliteCommand probe = new SqliteCommand("PRAGMA schema_version", opened))
                {
                    probe.ExecuteScalar();
                }
            }
            catch (SqliteException ex)
            {
                opened.Dispose();
                throw SqlCeException.FromSqlite(ex);
            }
            connection = opened;
        }

        public override void Close()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            try
            {
                return new SqlCeTransaction(this, GetOpenConnection().BeginTransaction());
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.FromSqlite(ex);
            }
        }

        protected override DbCommand CreateDbCommand()
        {
            SqlCeCommand command = new SqlCeCommand();
            command.Connection = this;
            return command;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Close();
            }
            base.Dispose(disposing);
        }

        internal SqliteConnection GetOpenConnection()
        {
            if (connection == null)
            {
                throw new InvalidOperationException("The connection is not open.");
            }
            return connection;
        }

        private string GetFileName()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString ?? string.Empty;
            object fileName;
            return builder.TryGetValue("Data Source", out fileName) ? (string)fileName : string.Empty;
        }
    }
}
