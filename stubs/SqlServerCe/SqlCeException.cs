// Stand-in for SQL Server Compact's SqlCeException, SqlCeError, SqlCeErrorCollection and
// SqlCeInvalidDatabaseFormatException, which can't be had here. Errors of the SQLite engine behind the
// stand-in carry SQLite's result code as their native error.
using System.Collections;
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Error reported by the database engine, with its native error number and error collection.
    /// </summary>
    public class SqlCeException : DbException
    {
        /// <summary>Native error of SQL Server Compact for a database file that cannot be found.</summary>
        internal const int DatabaseFileNotFound = 25046;

        private readonly SqlCeErrorCollection errors;

        internal SqlCeException(int nativeError, string message, string[] errorParameters, Exception innerException)
            : base(message, innerException)
        {
            errors = new SqlCeErrorCollection(new SqlCeError(nativeError, message, errorParameters));
        }

        /// <summary>Native error number of the first error.</summary>
        public int NativeError
        {
            get { return errors[0].NativeError; }
        }

        public SqlCeErrorCollection Errors
        {
            get { return errors; }
        }

        internal static SqlCeException FromSqlite(SqliteException ex)
        {
            if (ex.ErrorCode == SQLiteErrorCode.NotADatabase)
            {
                return new SqlCeInvalidDatabaseFormatException((int)ex.ErrorCode, ex.Message, ex);
            }
            return new SqlCeException((int)ex.ErrorCode, ex.Message, new string[0], ex);
        }
    }

    /// <summary>
    /// The file is not in the format of this engine.
    /// </summary>
    public class SqlCeInvalidDatabaseFormatException : SqlCeException
    {
        internal SqlCeInvalidDatabaseFormatException(int nativeError, string message, Exception innerException)
            : base(nativeError, message, new string[0], innerException)
        {
        }
    }

    /// <summary>
    /// One error of a SqlCeException.
    /// </summary>
    public sealed class SqlCeError
    {
        private readonly int nativeError;

        private readonly string message;

        private readonly string[] errorParameters;

        internal SqlCeError(int nativeError, string message, string[] errorParameters)
        {
            this.nativeError = nativeError;
            this.message = message;
            this.errorParameters = errorParameters;
        }

        public int NativeError
        {
            get { return nativeError; }
        }

        public string Message
        {
            get { return message; }
        }

        /// <summary>Names the error is about (file, table, constraint).</summary>
        public string[] ErrorParameters
        {
            get { return errorParameters; }
        }
    }

    /// <summary>
    /// The errors of a SqlCeException.
    /// </summary>
    public sealed class SqlCeErrorCollection : IEnumerable
    {
        private readonly SqlCeError[] errors;

        internal SqlCeErrorCollection(params SqlCeError[] errors)
        {
            this.errors = errors;
        }

        public int Count
        {
            get { return errors.Length; }
        }

        public SqlCeError this[int index]
        {
            get { return errors[index]; }
        }

        public IEnumerator GetEnumerator()
        {
            return errors.GetEnumerator();
        }
    }
}
