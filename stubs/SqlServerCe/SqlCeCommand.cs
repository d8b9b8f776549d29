// Stand-in for SQL Server Compact's SqlCeCommand, which can't be had here: the statement and its
// parameters (named @p) run in SQLite through Mono.Data.Sqlite; SQLite errors come back as SqlCeException.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Command on a SqlCeConnection, in its transaction when one is set.
    /// </summary>
    public sealed class SqlCeCommand : DbCommand
    {
        private readonly SqliteCommand command = new SqliteCommand();

        private SqlCeConnection connection;

        private SqlCeTransaction transaction;

        public override string CommandText
        {
            get { return command.CommandText; }
            set { command.CommandText = value; }
        }

        public override int CommandTimeout
        {
            get { return command.CommandTimeout; }
            set { command.CommandTimeout = value; }
        }

        public override CommandType CommandType
        {
            get { return command.CommandType; }
            set { command.CommandType = value; }
        }

        public override bool DesignTimeVisible { get; set; }

        public override UpdateRowSource UpdatedRowSource { get; set; }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set { connection = (SqlCeConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return command.Parameters; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set { transaction = (SqlCeTransaction)value; }
        }

        public override void Cancel()
        {
            command.Cancel();
        }

        public override void Prepare()
        {
        }

        protected override DbParameter CreateDbParameter()
        {
            return command.CreateParameter();
        }

        public override int ExecuteNonQuery()
        {
            try
            {
                Bind();
                return command.ExecuteNonQuery();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.FromSqlite(ex);
            }
        }

        public override object ExecuteScalar()
        {
            try
            {
                Bind();
                return command.ExecuteScalar();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.FromSqlite(ex);
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                Bind();
                return command.ExecuteReader(behavior);
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.FromSqlite(ex);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                command.Dispose();
            }
            base.Dispose(disposing);
        }

        private void Bind()
        {
            if (connection == null)
            {
                throw new InvalidOperationException("The command has no connection.");
            }
            command.Connection = connection.GetOpenConnection();
            command.Transaction = transaction == null ? null : transaction.GetSqliteTransaction();
        }
    }
}
