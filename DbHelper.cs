using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Text;
using System.Threading;

/// <summary>
/// Database access of RecordRepository: holds the connection string of the SQL Server Compact file and
/// hands out its connections, commands and parameters; decides which failures are critical and turns
/// the engine's errors into messages.
/// </summary>
internal sealed class DbHelper
{
    /// <summary>Native error: the database file cannot be found.</summary>
    private const int DatabaseFileNotFoundError = 25046;

    /// <summary>Native error: a duplicate value cannot be inserted into a unique index.</summary>
    private const int UniqueIndexError = 25016;

    /// <summary>Native error: a primary key value cannot be deleted while references to it exist.</summary>
    private const int ForeignKeyReferenceError = 25025;

    private string connectionString;

    /// <summary>
    /// Sets the connection string of the next connections; null clears it.
    /// </summary>
    public void SetConnectionString(string connectionString)
    {
        this.connectionString = connectionString;
    }

    /// <summary>
    /// Returns the current connection string.
    /// </summary>
    public string GetConnectionString()
    {
        return connectionString;
    }

    /// <summary>
    /// Creates a closed connection on the current connection string.
    /// </summary>
    public DbConnection CreateConnection()
    {
        return new SqlCeConnection(connectionString);
    }

    /// <summary>
    /// Opens a connection made by CreateConnection.
    /// </summary>
    public void OpenConnection(DbConnection connection)
    {
        connection.Open();
    }

    /// <summary>
    /// Creates a command with the given text on the scope's connection, in the scope's transaction
    /// (none when that is null).
    /// </summary>
    public DbCommand CreateCommand(ConnectionScope scope, string commandText)
    {
        DbCommand command = scope.GetConnection().CreateCommand();
        command.Transaction = scope.GetTransaction();
        command.CommandText = commandText;
        return command;
    }

    /// <summary>
    /// Adds a named parameter to the command; a null value is sent as DBNull.
    /// </summary>
    public void AddParameter(DbCommand command, string name, object value)
    {
        DbParameter parameter = command.CreateParameter();
        parameter.ParameterName = name;
        parameter.Value = value ?? DBNull.Value;
        command.Parameters.Add(parameter);
    }

    /// <summary>
    /// Commits the transaction; does nothing when there is none.
    /// </summary>
    public void CommitTransactionHandleNull(DbTransaction transaction)
    {
        if (transaction != null)
        {
            transaction.Commit();
        }
    }

    /// <summary>
    /// Rolls the transaction back; does nothing when there is none.
    /// </summary>
    public void RollbackTransactionHandleNull(DbTransaction transaction)
    {
        if (transaction != null)
        {
            transaction.Rollback();
        }
    }

    /// <summary>
    /// True for failures that must be rethrown (thread abort, out of memory); false for database and
    /// other errors, which the callers turn into an error result.
    /// </summary>
    public bool IsCriticalException(Exception ex)
    {
        return ex is ThreadAbortException || ex is OutOfMemoryException;
    }

    /// <summary>
    /// True when the database file named by the connection string does not exist.
    /// </summary>
    public bool IsDatabaseNotFound(Exception ex)
    {
        SqlCeException sqlCeException = ex as SqlCeException;
        return sqlCeException != null && sqlCeException.NativeError == DatabaseFileNotFoundError;
    }

    /// <summary>
    /// True when the file is in an older format that UpgradeEngine has to convert first.
    /// </summary>
    public bool IsEngineUpgradeRequired(Exception ex)
    {
        return ex is SqlCeInvalidDatabaseFormatException;
    }

    /// <summary>
    /// Converts the database file to the format of the current engine.
    /// </summary>
    public void UpgradeEngine(string connectionString)
    {
        using (SqlCeEngine engine = new SqlCeEngine(connectionString))
        {
            engine.Upgrade();
        }
    }

    /// <summary>
    /// Called once the database has been checked and upgraded. Nothing further is kept or prepared
    /// for later connections, which are made on demand from the connection string.
    /// </summary>
    public void FinishInitialization()
    {
    }

    /// <summary>
    /// Returns the engine's error collection (native error, message, parameters) for the log, or null
    /// when the exception does not come from the engine.
    /// </summary>
    public string GetErrorReason(Exception ex)
    {
        SqlCeException sqlCeException = ex as SqlCeException;
        if (sqlCeException == null)
        {
            return null;
        }
        StringBuilder reason = new StringBuilder();
        foreach (SqlCeError error in sqlCeException.Errors)
        {
            reason.AppendLine(error.NativeError + ": " + error.Message + " [" + string.Join(", ", error.ErrorParameters) + "]");
        }
        return reason.ToString();
    }

    /// <summary>
    /// For a unique index violation on one of the indexes named by the pairs' titles, returns that
    /// pair's description; otherwise null.
    /// </summary>
    public string HandleErrorNumbers(Exception ex, List<TextPair> pairs)
    {
        return FindErrorText(ex, UniqueIndexError, pairs);
    }

    /// <summary>
    /// For a delete refused by one of the foreign keys named by the pairs' titles, returns that pair's
    /// description; otherwise null.
    /// </summary>
    public string ErrorMessageGenerator(Exception ex, List<TextPair> pairs)
    {
        return FindErrorText(ex, ForeignKeyReferenceError, pairs);
    }

    private string FindErrorText(Exception ex, int nativeError, List<TextPair> pairs)
    {
        SqlCeException sqlCeException = ex as SqlCeException;
        if (sqlCeException == null)
        {
            return null;
        }
        foreach (SqlCeError error in sqlCeException.Errors)
        {
            if (error.NativeError != nativeError)
            {
                continue;
            }
            foreach (TextPair pair in pairs)
            {
                foreach (string parameter in error.ErrorParameters)
                {
                    if (string.Equals(parameter, pair.GetTitle(), StringComparison.OrdinalIgnoreCase))
                    {
                        return pair.GetDescription();
                    }
                }
            }
        }
        return null;
    }
}
