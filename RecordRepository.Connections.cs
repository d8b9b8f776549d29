/*
 * Runs the repository's database work through a ConnectionScope. OpenConnection creates and opens
 * a connection, optionally with a transaction, and returns a scope that the query methods,
 * CommitTransaction, RollbackTransaction and CloseConnection all take. Query methods fetch SQL
 * text from ResourceStore keys, fill a format placeholder or append fragments, and add parameters
 * according to flags on the request. They then read each row into small key or record types.
 * Failures at open, commit, rollback, close or ExecuteReader go to database.IsCriticalException:
 * non-critical ones come back as result objects carrying a DatabaseErrorCode, and critical ones
 * are rethrown. No query method closes the scope, so the caller ends it with CommitTransaction or
 * RollbackTransaction and then CloseConnection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.IO;

internal sealed partial class RecordRepository : IReportingService
{
    // opens connection; begins a transaction when requested
    public PayloadFault OpenConnection(bool beginTransaction)
    {
        // On failure, IsCriticalException decides the outcome. If it returns false, the error becomes
        // a result object. If it returns true, the original exception is rethrown with its stack
        // trace intact.
        DbConnection connection = null;
        // The connection variable is declared outside the try so the catch can dispose a
        // connection that was created but then failed to open or to begin a transaction.
        try
        {
            connection = database.CreateConnection();
            database.OpenConnection(connection);
            DbTransaction transaction = null;
            // When beginTransaction is false, the scope holds a null transaction, and
            // CommitTransaction and RollbackTransaction later pass that null on to the database
            // helpers.
            if (beginTransaction)
            {
                transaction = connection.BeginTransaction();
            }

            ConnectionScope scope = new ConnectionScope(connection, transaction);
            return new PayloadFault(scope);
        }
        catch (Exception ex)
        {
            if (connection != null)
            {
                // Say CreateConnection and OpenConnection succeed but BeginTransaction throws. The
                // opened connection is disposed here before the error is classified, so the caller
                // never receives a half-built connection.
                connection.Dispose();
            }
            if (!database.IsCriticalException(ex))
            {
                return new PayloadFault(DatabaseErrorCode.OpenConnectionError, ex);
            }
            throw;
        }
    }

    // commits transaction
    public TableException CommitTransaction(ConnectionScope data)
    {
        try
        {
            // The transaction is whatever the scope holds, which is null when OpenConnection was
            // called with beginTransaction false.
            database.CommitTransactionHandleNull(data.GetTransaction());
            return new TableException();
        }
        catch (Exception ex)
        {
            if (!database.IsCriticalException(ex))
            {
                return new TableException(DatabaseErrorCode.CommitTransactionError, ex);
            }
            throw;
        }
    }

    // rolls back transaction
    public FailureResult RollbackTransaction(ConnectionScope data)
    {
        try
        {
            database.RollbackTransactionHandleNull(data.GetTransaction());
            return new FailureResult();
        }
        catch (Exception ex)
        {
            if (!database.IsCriticalException(ex))
            {
                return new FailureResult(DatabaseErrorCode.RollbackTransactionError, ex);
            }
            throw;
        }
    }

    // closes connection
    public CloseResult CloseConnection(ConnectionScope data)
    {
        try
        {
            // Only the connection is closed here, and it is not disposed. The transaction is not
            // committed or rolled back by this method, so CommitTransaction or RollbackTransaction
            // belongs before it when a transaction was begun.
            data.GetConnection().Close();
            return new CloseResult();
        }
        catch (Exception ex)
        {
            if (!database.IsCriticalException(ex))
            {
                return new CloseResult(DatabaseErrorCode.CloseConnectionError, ex);
            }
            throw;
        }
    }

    /// <summary>
    /// Delegates to the database helper, which turns the exception and the parameter name/value
    /// pairs into error text.
    /// </summary>
    private string BuildErrorText(Exception ex, List<TextPair> parameters)
    {
        return database.HandleErrorNumbers(ex, parameters);
    }

    /// <summary>
    /// Like BuildErrorText, but delegates to a different database helper.
    /// </summary>
    private string BuildDetailedErrorText(Exception ex, List<TextPair> parameters)
    {
        return database.ErrorMessageGenerator(ex, parameters);
    }

    private object ToDbValue(string value)
    {
        // ADO.NET treats a parameter whose Value is null as not supplied, so a null string is sent
        // as DBNull.Value to bind SQL NULL.
        if (value == null)
        {
            return DBNull.Value;
        }
        return value;
    }

    public ErrorResultWithErrors ReadIdPairs(PayloadRecord5 request, ConnectionScope scope)
    {
        // This query takes no parameters. Each row supplies two integer columns that become an
        // IndexRange.
        string sql = ResourceStore.ResolveString(-415747131);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            DbDataReader reader = null;
            try
            {
                try
                {
                    // Only ExecuteReader failures become GetDataReaderError results. An exception
                    // thrown while reading rows leaves the method as an exception.
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new ErrorResultWithErrors(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }

                List<IndexRange> list = new List<IndexRange>();
                while (reader.Read())
                {
                    // Direct (int) unboxing needs the column to hold a boxed Int32. A DBNull or
                    // another numeric type throws InvalidCastException.
                    int first = (int)reader[ResourceStore.ResolveString(-415747177)];
                    int second = (int)reader[ResourceStore.ResolveString(-415747157)];
                    list.Add(new IndexRange(first, second));
                }
                return new ErrorResultWithErrors(list.ToArray());
            }
            finally
            {
                if (reader != null)
                {
                    // The finally runs on every path: after the early return from the catch, where
                    // reader is still null, after a failure during Read, and after success. The
                    // using block then disposes the command.
                    reader.Close();
                }
            }
        }
    }

    /// <summary>
    /// BinaryWriter.Write(decimal) writes the decimal's four 32-bit parts, 16 bytes in all. That
    /// matches the stream's capacity, so ToArray returns exactly those bytes, and DecodeDecimal
    /// reverses the encoding.
    /// </summary>
    private static byte[] EncodeDecimal(decimal value)
    {
        using (MemoryStream stream = new MemoryStream(16))
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(value);
                return stream.ToArray();
            }
        }
    }

    private decimal DecodeDecimal(byte[] data)
    {
        using (MemoryStream stream = new MemoryStream(data))
        {
            using (BinaryReader reader = new BinaryReader(stream))
            {
                // Reads 16 bytes. An array shorter than that throws EndOfStreamException, and any
                // extra bytes are ignored.
                return reader.ReadDecimal();
            }
        }
    }

    public CreateResult3 FindIdPairs(ConfigRequest4 request, ConnectionScope scope)
    {
        // The resolved SQL is a composite format string. Its placeholder gets one of two
        // fragments, chosen by GetIsWholeYear.
        string sql = ResourceStore.ResolveString(-415747142);
        if (request.GetIsWholeYear())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747370));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747334));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            if (!request.GetIsWholeYear())
            {
                // The month parameter is bound only for the fragment that is not whole-year, while
                // the year is always bound. For example, IsWholeYear false binds month and year,
                // and true binds year alone. This must stay in step with the fragment choice
                // above.
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), request.GetMonth());
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), request.GetYear());

            DbDataReader reader = null;
            try
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new CreateResult3(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }

                List<RangeKey> list = new List<RangeKey>();
                while (reader.Read())
                {
                    // Uses the same column keys as FindRecords and the two ReadIdColumn callers.
                    int id = (int)reader[ResourceStore.ResolveString(-415527568)];
                    int relatedId = (int)reader[ResourceStore.ResolveString(-415747177)];
                    list.Add(new RangeKey(id, relatedId));
                }
                return new CreateResult3(list.ToArray());
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }

    public FilterResult FindRecords(ConfigRequest4 request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415747396);
        if (request.GetIsWholeYear())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747370));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747334));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            if (!request.GetIsWholeYear())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), request.GetMonth());
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), request.GetYear());

            DbDataReader reader = null;
            try
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new FilterResult(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }

                List<ItemKey> list = new List<ItemKey>();
                while (reader.Read())
                {
                    int id = (int)reader[ResourceStore.ResolveString(-415527568)];
                    int relatedId = (int)reader[ResourceStore.ResolveString(-415747177)];
                    // Cast directly to string, so a DBNull in any of these three columns throws
                    // InvalidCastException.
                    string first = (string)reader[ResourceStore.ResolveString(-415606668)];
                    string second = (string)reader[ResourceStore.ResolveString(-415593758)];
                    string third = (string)reader[ResourceStore.ResolveString(-415512919)];
                    list.Add(new ItemKey(id, relatedId, first, second, third));
                }
                // hasRecords is true when at least one row was read. An empty result gives false
                // together with an empty array.
                bool hasRecords = list.Count > 0;
                return new FilterResult(hasRecords, list.ToArray());
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }

    public ErrorWithCodesException FindIds(ConfigRequest4 request, ConnectionScope scope)
    {
        // Supplies only the SQL key and the column to read. The month/year handling lives in
        // ReadIdColumn.
        return ReadIdColumn(request, scope, ResourceStore.ResolveString(-415744815), ResourceStore.ResolveString(-415527568));
    }

    public ErrorWithCodesException FindCodes(ConfigRequest4 request, ConnectionScope scope)
    {
        return ReadIdColumn(request, scope, ResourceStore.ResolveString(-415744007), ResourceStore.ResolveString(-415747177));
    }

    /// <summary>
    /// Applies the same whole-year/month logic as FindIdPairs to the SQL it is given, and reads
    /// only the named integer column from each row.
    /// </summary>
    private ErrorWithCodesException ReadIdColumn(ConfigRequest4 request, ConnectionScope scope, string sql, string column)
    {
        if (request.GetIsWholeYear())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747370));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415747334));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            if (!request.GetIsWholeYear())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), request.GetMonth());
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), request.GetYear());

            DbDataReader reader = null;
            try
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new ErrorWithCodesException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }

                List<int> list = new List<int>();
                while (reader.Read())
                {
                    list.Add((int)reader[column]);
                }
                return new ErrorWithCodesException(list.ToArray());
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }

    public FmaViewFault LoadEntriesInRange(IndexedRecord4 record, ConnectionScope scope)
    {
        // The SQL is built by concatenation: the base text, then a fragment chosen by whether a
        // parent id is present, then a fragment chosen by GetIsLocked. The same locked fragment is
        // appended in both branches.
        string sql = ResourceStore.ResolveString(-415744380);
        int? parentId = record.GetParentId();
        if (parentId.HasValue)
        {
            sql += ResourceStore.ResolveString(-415746036);
            if (record.GetIsLocked())
            {
                sql += ResourceStore.ResolveString(-415745844);
            }
            else
            {
                sql += ResourceStore.ResolveString(-415745822);
            }
        }
        else
        {
            sql += ResourceStore.ResolveString(-415745208);
            if (record.GetIsLocked())
            {
                sql += ResourceStore.ResolveString(-415745844);
            }
            else
            {
                sql += ResourceStore.ResolveString(-415745217);
            }
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Index and count are always bound. A parent id adds parentId. Without one, level is
            // bound, and kind is added only when not locked. For example, a null parent id with
            // locked true binds index, count and level.
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), record.GetIndex());
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), record.GetCount());
            if (parentId.HasValue)
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415730560), parentId.Value);
            }
            else
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747416), record.GetLevel());
                if (!record.GetIsLocked())
                {
                    database.AddParameter(command, ResourceStore.ResolveString(-415747429), record.GetKind());
                }
            }
            // ReadItemRecords closes the reader in its own finally before this using block
            // disposes the command.
            return ReadItemRecords(command);
        }
    }

    public FmaViewFault LoadEntries(PrioritizedRecord record, ConnectionScope scope)
    {
        // string.Format runs after the append, so the placeholder it fills may lie in either the
        // base text or the appended fragment. Both choices follow GetIsLocked.
        string sql = ResourceStore.ResolveString(-415745416);
        if (record.GetIsLocked())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415759331);
        }
        if (record.GetIsLocked())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Locked binds only the priority value, and unlocked also binds the level value under
            // the second parameter key.
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), record.GetPriority());
            if (!record.GetIsLocked())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), record.GetLevel());
            }
            return ReadItemRecords(command);
        }
    }

    public FmaViewFault LoadEntriesByDirectory(ScheduleRecord record, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415758493);
        // Follows the LoadEntries pattern keyed on GetEnabled. The enabled branch uses the same
        // fragments as the locked branch there, but the disabled branch appends a different
        // fragment.
        if (record.GetEnabled())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415760008);
        }
        if (record.GetEnabled())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Code and count are always bound, and flags are added only when the record is not
            // enabled.
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), record.GetCode());
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), record.GetCount());
            if (!record.GetEnabled())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), record.GetFlags());
            }
            return ReadItemRecords(command);
        }
    }

    public FmaViewFault LoadEntriesByLink(IndexedRecord record, ConnectionScope scope)
    {
        // Same pattern keyed on GetFlag, using the same fragments as LoadEntriesByDirectory.
        string sql = ResourceStore.ResolveString(-415759876);
        if (record.GetFlag())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415760008);
        }
        if (record.GetFlag())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Code and offset are always bound, and kind only when GetFlag is false.
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), record.GetCode());
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), record.GetOffset());
            if (!record.GetFlag())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), record.GetKind());
            }
            return ReadItemRecords(command);
        }
    }

    public FmaViewFault LoadYearlyEntries(DateRecord record, ConnectionScope scope)
    {
        // Same fragment pattern keyed on GetIsClosed, using the same fragments as LoadEntries.
        string sql = ResourceStore.ResolveString(-415759365);
        if (record.GetIsClosed())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415759331);
        }
        if (record.GetIsClosed())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // All three values come from one timestamp. A timestamp in month 7 binds its year, 7
            // when not closed, and the full DateTime under a third key.
            database.AddParameter(command, ResourceStore.ResolveString(-415747416), record.GetTimestamp().Year);
            if (!record.GetIsClosed())
            {
                database.AddParameter(command, ResourceStore.ResolveString(-415747429), record.GetTimestamp().Month);
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415756914), record.GetTimestamp());
            return ReadItemRecords(command);
        }
    }

    /// <summary>
    /// Shared by the five Load methods. It executes the prepared command and maps every row to an
    /// ItemRecord2, converting only ExecuteReader failures into a GetDataReaderError result.
    /// </summary>
    private FmaViewFault ReadItemRecords(DbCommand command)
    {
        DbDataReader reader = null;
        try
        {
            try
            {
                reader = command.ExecuteReader();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new FmaViewFault(DatabaseErrorCode.GetDataReaderError, ex);
                }
                throw;
            }

            List<ItemRecord2> list = new List<ItemRecord2>();
            while (reader.Read())
            {
                // If ReadItemRecord throws, the finally still closes the reader, and the exception
                // reaches the caller.
                list.Add(ReadItemRecord(reader));
            }
            return new FmaViewFault(list.ToArray());
        }
        finally
        {
            if (reader != null)
            {
                reader.Close();
            }
        }
    }

    /// <summary>
    /// The id, owner, entry date and title columns are read with direct casts and throw on DBNull.
    /// Columns read through the nullable helpers map DBNull to null. The two amount columns hold
    /// the 16-byte encoding that DecodeDecimal reverses.
    /// </summary>
    private ItemRecord2 ReadItemRecord(DbDataReader reader)
    {
        int id = (int)reader[ResourceStore.ResolveString(-415745468)];
        int ownerId = (int)reader[ResourceStore.ResolveString(-415525259)];
        DateTime entryDate = (DateTime)reader[ResourceStore.ResolveString(-415745455)];
        int? categoryId = ReadNullableInt(reader, ResourceStore.ResolveString(-415531220));
        string note = ReadNullableString(reader, ResourceStore.ResolveString(-415611920));
        // A DBNull here fails the byte[] cast with InvalidCastException.
        decimal amount = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415609518)]);
        decimal budgetAmount = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415628831)]);
        string title = (string)reader[ResourceStore.ResolveString(-415611360)];
        string description = ReadNullableString(reader, ResourceStore.ResolveString(-415602742));
        string reference = ReadNullableString(reader, ResourceStore.ResolveString(-415612793));
        int? linkId = ReadNullableInt(reader, ResourceStore.ResolveString(-415531057));
        string code = ReadNullableString(reader, ResourceStore.ResolveString(-415539141));
        // Unlike the direct casts, Convert.ToInt32 accepts any convertible numeric type, so a
        // stored long 5 becomes 5. A DBNull throws InvalidCastException, and a value outside the
        // Int32 range throws OverflowException.
        int sortOrder = Convert.ToInt32(reader[ResourceStore.ResolveString(-415531201)]);
        string comment = ReadNullableString(reader, ResourceStore.ResolveString(-415602088));
        return new ItemRecord2(id, ownerId, entryDate, categoryId, note, amount, budgetAmount, title, description, reference, linkId, code, sortOrder, comment);
    }

    private static int? ReadNullableInt(DbDataReader reader, string column)
    {
        // Convert.ToInt32 is used so that a column of another integer width is also accepted. The
        // indexer is read twice, once to test for DBNull and once to convert.
        if (reader[column] != DBNull.Value)
        {
            return Convert.ToInt32(reader[column]);
        }
        return null;
    }

    private static string ReadNullableString(DbDataReader reader, string column)
    {
        // DBNull becomes null. Any other value must be a string, or the cast throws
        // InvalidCastException.
        return reader[column] == DBNull.Value ? null : (string)reader[column];
    }
}
