// Stand-in for SQL Server Compact's SqlCeTransaction, which can't be had here: an SQLite transaction
// through Mono.Data.Sqlite.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Transaction begun by SqlCeConnection.BeginTransaction.
    /// </summary>
    public sealed class SqlCeTransaction : DbTransaction
    {
        private readonly SqlCeConnection connection;

        private readonly SqliteTransaction transaction;

        internal SqlCeTransaction(SqlCeConnection connection, SqliteTransaction transaction)
        {
            this.connection = connection;
            this.transaction = transaction;
        }

        public override IsolationLevel IsolationLevel
        {
            get { return transaction.IsolationLevel; }
        }

        protected override DbConnection DbConnection
        {
            get { return connection; }
        }

        public override void Commit()
        {
            try
            {
                transaction.Commit();
            }
            catch (SqliteException ex)
            {
                throw SqlCeException.FromSqlite(ex);
            }
        }

        public override void Rollback()
        {
            try
            {
                transaction.Rollback();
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
                transaction.Dispose();
            }
            base.Dispose(disposing);
        }

        internal SqliteTransaction GetSqliteTransaction()
        {
            return transaction;
        }
    }
}
