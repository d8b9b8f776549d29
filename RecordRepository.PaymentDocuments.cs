/*
 * Data access for one kind of stored record and its rows: a header read, field and flag updates,
 * an insert that reads back the new id, a delete, and several list queries. Each method takes its
 * SQL text and parameter names from ResourceStore.ResolveString, creates a command through the
 * shared database helper on the caller's ConnectionScope, binds values, runs it and wraps the
 * outcome in a result object rather than returning raw data. Exceptions that
 * database.IsCriticalException flags leave the method, while other database failures become an
 * error code or a built message inside the result. Reader-based methods copy each row into a new
 * entry object through its constructor and close the reader in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
    #region GetHeader

    /// <summary>
    /// Reads a single header row keyed by the value from e.GetVersion(). A database failure comes
    /// back as an error code inside RecordResult3, unless IsCriticalException asks for it to be
    /// rethrown.
    /// </summary>
    public RecordResult3 ReadVersioned(VersionedMessage e, ConnectionScope scope)
    {
        // The command is created from the scope the caller passes in, and this method never opens
        // or closes a connection itself, so the scope decides which connection the query runs on.
        string strSql = ResourceStore.ResolveString(-415700675);

        // The using block disposes the command on every exit, including the early returns from the
        // catch block and the no-row return.
        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            // Only one parameter is bound: the version value from the message, which is the key
            // that selects the row.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), e.GetVersion());

            // The reader is declared outside the try so the finally can see it. It stays null when
            // ExecuteReader throws, which is why the finally checks it before calling Close.
            DbDataReader dr = null;
            try
            {
                // Only ExecuteReader sits inside this inner try. The reading and casting below is
                // outside it, so a failure there does not become an error result; it leaves the
                // method after the finally has closed the reader.
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    // When IsCriticalException returns true, a bare throw rethrows the exception
                    // with its original stack trace. Otherwise it is turned into a result object.
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    // A non-critical failure returns GetDataReaderError together with the
                    // exception, and the using block still disposes the command.
                    return new RecordResult3(DatabaseErrorCode.GetDataReaderError, exc);
                }

                // Only the first row is used, and any further rows the query returns are ignored.
                // An empty result is reported as NoDataLoadedError with no exception attached.
                if (!dr.Read())
                {
                    return new RecordResult3(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                }

                // Direct casts unbox the column values, so each of these columns must hold exactly
                // the cast type. A DBNull, or an integer column of another width, throws
                // InvalidCastException here.
                int intId = (int)dr[ResourceStore.ResolveString(-415699304)];
                string strTitle = (string)dr[ResourceStore.ResolveString(-415537289)];
                DateTime createdDate = (DateTime)dr[ResourceStore.ResolveString(-415537299)];
                bool isActive = (bool)dr[ResourceStore.ResolveString(-415699296)];
                int intVersion = (int)dr[ResourceStore.ResolveString(-415700661)];
                // Nullable columns are compared with DBNull.Value first, because casting DBNull to
                // string or int throws. A database NULL becomes a C# null here and in the two ids
                // below.
                string strNote = null;
                if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                {
                    strNote = null;
                }
                else
                {
                    strNote = (string)dr[ResourceStore.ResolveString(-415611360)];
                }
                // int? keeps a NULL parent id distinct from a real id of 0.
                int? parentId = null;
                if (dr[ResourceStore.ResolveString(-415747177)] == System.DBNull.Value)
                {
                    parentId = null;
                }
                else
                {
                    parentId = (int)dr[ResourceStore.ResolveString(-415747177)];
                }
                int? ownerId = null;
                if (dr[ResourceStore.ResolveString(-415700957)] == System.DBNull.Value)
                {
                    ownerId = null;
                }
                else
                {
                    ownerId = (int)dr[ResourceStore.ResolveString(-415700957)];
                }

                // The header is built only after every column has been read, so a row that fails
                // partway through produces no header. The first two constructor arguments are
                // fixed values here.
                DocumentHeader header = new DocumentHeader(true, (string)null, intId, strTitle, createdDate, isActive, intVersion, strNote, parentId, ownerId);
                // Returning from the try runs the finally first, which closes the reader after all
                // the values have been copied out of it.
                return new RecordResult3(header);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion

    #region UpdateRecord

    /// <summary>
    /// Writes the title, date and note of the record whose key comes from e.GetRevision3(). Success
    /// returns an ItemResult2 wrapping an EmptyRequest. A non-critical failure returns an
    /// ItemResult2 carrying either the text from BuildErrorText or UpdateError.
    /// </summary>
    public ItemResult2 UpdateRecord(DatedRecord e, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415700789);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            // This is the same resolved parameter name that the other key-based commands use; here
            // its value is e.GetRevision3().
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), e.GetRevision3());
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700129), e.GetTitle());
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700126), e.GetDate());
            // ADO.NET does not send a null parameter value as SQL NULL, so a null note is bound as
            // DBNull.Value to store a database NULL.
            if (e.GetNote() != null)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), e.GetNote());
            }
            else
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), System.DBNull.Value);
            }

            try
            {
                // The affected row count is discarded, so an update that matches no row still
                // returns success.
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if (database.IsCriticalException(exc))
                {
                    throw;
                }
                // One TextPair is built, with a title from ResourceStore and a description from
                // UiResources.GetFieldCaption, and it is passed with the exception to
                // BuildErrorText.
                List<TextPair> errorList = new List<TextPair>();
                TextPair err = new TextPair();
                err.SetTitle(ResourceStore.ResolveString(-415700219));
                err.SetDescription(UiResources.GetFieldCaption());
                errorList.Add(err);

                string strErMsg = BuildErrorText(exc, errorList);
                // A non-null text from BuildErrorText reaches the caller as the message. A null
                // means no text was produced, and the generic UpdateError code is returned with
                // the same exception instead.
                if (strErMsg != null)
                {
                    return new ItemResult2(strErMsg, exc);
                }
                else
                {
                    return new ItemResult2(DatabaseErrorCode.UpdateError, exc);
                }
            }

            // The success result carries no data, only the EmptyRequest marker.
            return new ItemResult2(new EmptyRequest());
        }
    }

    #endregion

    #region SetActiveFlag

    /// <summary>
    /// Sets the active flag of the record keyed by e.GetPriority(). Failures are not passed through
    /// BuildErrorText; any non-critical exception becomes UpdateError.
    /// </summary>
    public ItemResult2 SetActiveFlag(TableSnapshotRecord e, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415700208);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), e.GetPriority());
            // The bool is bound as the integer 1 or 0 rather than as a bool value, so true is
            // stored as 1 and false as 0.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700069), e.GetIsActive() ? 1 : 0);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if (database.IsCriticalException(exc))
                {
                    throw;
                }
                return new ItemResult2(DatabaseErrorCode.UpdateError, exc);
            }

            // As in UpdateRecord, the row count is not checked, so a key that matches nothing
            // still reports success.
            return new ItemResult2(new EmptyRequest());
        }
    }

    #endregion

    #region UpdateNote

    /// <summary>
    /// Binds e.GetStart() as the key parameter and e.GetEnd() as a second value, then runs a
    /// non-query. As in SetActiveFlag, a non-critical failure maps straight to UpdateError, and a
    /// missing row is not detected.
    /// </summary>
    public ItemResult2 UpdateNote(RangeRecord2 e, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415700033);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), e.GetStart());
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700444), e.GetEnd());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if (database.IsCriticalException(exc))
                {
                    throw;
                }
                return new ItemResult2(DatabaseErrorCode.UpdateError, exc);
            }

            return new ItemResult2(new EmptyRequest());
        }
    }

    #endregion

    #region InsertRecord

    /// <summary>
    /// Inserts a row built from e and then reads the generated id back with a second command. The
    /// DuplicateKeyFault result holds one of four outcomes: a SequenceNumber with the new id, a
    /// message from BuildErrorText, InsertError, or GetIdentityError.
    /// </summary>
    public DuplicateKeyFault InsertRecord(DocumentRecord e, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415700275);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            // No key parameter is bound, because the row's id is produced by the database and read
            // back below.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700129), e.GetLabel());
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700126), e.GetCreatedDate());
            database.AddParameter(cmd, ResourceStore.ResolveString(-415697558), e.GetVersion());
            // The source text and the parent id are optional. Each is bound as DBNull.Value when
            // absent, so its column receives NULL.
            if (e.GetSource() != null)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), e.GetSource());
            }
            else
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), System.DBNull.Value);
            }
            // The local copy is used only for the HasValue test. The bound value comes from
            // calling e.GetParentId() again, and boxing a filled int? yields a plain boxed int.
            int? parentId = e.GetParentId();
            if (parentId.HasValue)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415732162), e.GetParentId());
            }
            else
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415732162), System.DBNull.Value);
            }

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if (database.IsCriticalException(exc))
                {
                    throw;
                }
                // This is the same single-entry error list as in UpdateRecord, so the insert and
                // the update describe a failure the same way.
                List<TextPair> errorList = new List<TextPair>();
                TextPair err = new TextPair();
                err.SetTitle(ResourceStore.ResolveString(-415700219));
                err.SetDescription(UiResources.GetFieldCaption());
                errorList.Add(err);

                string strErMsg = BuildErrorText(exc, errorList);
                if (strErMsg != null)
                {
                    return new DuplicateKeyFault(strErMsg, exc);
                }
                else
                {
                    return new DuplicateKeyFault(DatabaseErrorCode.InsertError, exc);
                }
            }

            // The id stays 0 only if ExecuteScalar returns null, because Convert.ToInt32(null)
            // yields 0. A DBNull result makes Convert throw instead, which ends in
            // GetIdentityError.
            int lintInsertedID = 0;
            string strSqlGetIdentity = ResourceStore.ResolveString(-415516168);
            // The identity query is a separate command created from the same scope as the insert,
            // and it runs only after ExecuteNonQuery has succeeded. Convert.ToInt32 accepts
            // whatever numeric type the query returns; for example, a decimal 57 becomes 57.
            using (DbCommand cmdId = database.CreateCommand(scope, strSqlGetIdentity))
            {
                try
                {
                    lintInsertedID = Convert.ToInt32(cmdId.ExecuteScalar());
                }
                catch (Exception exc)
                {
                    // If this read fails, the insert above has already run. This method does not
                    // undo it, and the caller receives GetIdentityError without the new id.
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new DuplicateKeyFault(DatabaseErrorCode.GetIdentityError, exc);
                }
            }

            // On success the new id is wrapped in a SequenceNumber; for example, an identity value
            // of 57 returns a SequenceNumber built from 57.
            return new DuplicateKeyFault(new SequenceNumber(lintInsertedID));
        }
    }

    #endregion

    #region DeleteRecord

    /// <summary>
    /// Deletes the row identified by e.GetRecordId(). A failure is described through two TextPair entries
    /// and BuildDetailedErrorText, and falls back to DeleteError.
    /// </summary>
    public DeletedRecordException2 DeleteRecord(DeleteRequest e, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415697655);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            // The delete is a single command keyed by one value, and as with the updates, the
            // affected row count is not checked.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), e.GetRecordId());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                if (database.IsCriticalException(exc))
                {
                    throw;
                }
                // The two entries are built from ResourceStore titles and descriptions and go to
                // BuildDetailedErrorText, not to the BuildErrorText that the update and the insert
                // use.
                List<TextPair> errors = new List<TextPair>();
                TextPair err = new TextPair();
                err.SetTitle(ResourceStore.ResolveString(-415697432));
                err.SetDescription(ResourceStore.ResolveString(-415756133));
                errors.Add(err);

                // err is pointed at a new TextPair rather than edited, because the first object is
                // already in the list and changing it would alter that entry as well.
                err = new TextPair();
                err.SetTitle(ResourceStore.ResolveString(-415697523));
                err.SetDescription(ResourceStore.ResolveString(-415502484));
                errors.Add(err);

                string strErMsg = BuildDetailedErrorText(exc, errors);
                if (strErMsg != null)
                {
                    return new DeletedRecordException2(strErMsg, exc);
                }
                else
                {
                    return new DeletedRecordException2(DatabaseErrorCode.DeleteError, exc);
                }
            }

            return new DeletedRecordException2(new DeleteSuccessResult());
        }
    }

    #endregion

    #region ListRecords

    /// <summary>
    /// Returns every row the query yields for ownerKey as ExtendedRecord2 entries. It reads fewer
    /// columns than the search methods (no owner id, lock, approval or modified date) and uses the
    /// shorter ExtendedRecord2 constructor.
    /// </summary>
    public ListResult3 ListEntries(int ownerKey, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415697853);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415697093), ownerKey);

            // The reader handling matches ReadVersioned: only an ExecuteReader failure becomes
            // GetDataReaderError, and the finally closes the reader on every path, including
            // exceptions thrown while rows are being mapped.
            DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new ListResult3(DatabaseErrorCode.GetDataReaderError, exc);
                }

                // Rows are collected in a List because their number is unknown until the reader
                // ends. An empty result yields a zero-length array, never null.
                List<ExtendedRecord2> lst = new List<ExtendedRecord2>();
                while (dr.Read())
                {
                    // Ids read with a direct cast must be Int32 in the result set. The optional
                    // group id uses Convert.ToInt32 instead, so it also accepts other numeric
                    // column types; for example, a short 3 becomes 3.
                    int intRecordId = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int intTypeId = (int)dr[ResourceStore.ResolveString(-415525259)];
                    int? groupId = null;
                    if (dr[ResourceStore.ResolveString(-415531220)] != System.DBNull.Value)
                    {
                        groupId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);
                    }
                    // This is the same DBNull test as the if blocks, written as a conditional
                    // expression: DBNull becomes null, and anything else is cast to string.
                    string strCode = dr[ResourceStore.ResolveString(-415611920)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];
                    // amount and total arrive as byte arrays and are turned into decimals by
                    // DecodeDecimal. Neither is checked for DBNull, so a NULL in either column
                    // fails the byte[] cast.
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal total = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    string strName = (string)dr[ResourceStore.ResolveString(-415591805)];
                    string strNote = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                    {
                        strNote = null;
                    }
                    else
                    {
                        // The note uses ToString rather than a string cast, so a non-string column
                        // value is accepted and converted to its text form.
                        strNote = dr[ResourceStore.ResolveString(-415611360)].ToString();
                    }
                    string strComment = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == System.DBNull.Value)
                    {
                        strComment = null;
                    }
                    else
                    {
                        strComment = (string)dr[ResourceStore.ResolveString(-415602742)];
                    }
                    string strReference = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == System.DBNull.Value)
                    {
                        strReference = null;
                    }
                    else
                    {
                        strReference = (string)dr[ResourceStore.ResolveString(-415612793)];
                    }
                    int? methodId = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != System.DBNull.Value)
                    {
                        methodId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);
                    }
                    string strMethodName = dr[ResourceStore.ResolveString(-415539141)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];
                    // The source id has no DBNull test, and Convert.ToInt32 throws
                    // InvalidCastException on DBNull, so the query must always supply a value
                    // here.
                    int intSourceId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);
                    string strSourceName = dr[ResourceStore.ResolveString(-415602088)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];

                    lst.Add(new ExtendedRecord2(intRecordId, intTypeId, groupId, strCode, amount, total, strNote, strComment, strReference,
                        strName, methodId, strMethodName, intSourceId, strSourceName));
                }

                // Copying into an array sized to lst.Count gives the result a fixed-size array
                // holding exactly the rows read.
                ExtendedRecord2[] arRecords = new ExtendedRecord2[lst.Count];
                lst.CopyTo(arRecords);
                return new ListResult3(arRecords);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion

    #region SearchRecords

    /// <summary>
    /// Builds the query text at run time from three resolved pieces. When showAll is false, an
    /// extra condition fragment goes into the filter and a user parameter is bound. When showAll is
    /// true, the placeholder is filled with an empty string and no user parameter exists.
    /// </summary>
    public ListResult3 SearchRecords(int ownerKey, int userKey, int recordKey, bool showAll, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415696955);
        string strFilter = string.Empty;
        strFilter = ResourceStore.ResolveString(-415698676);
        string strCondition = string.Empty;
        if (!showAll)
        {
            strCondition = ResourceStore.ResolveString(-415698873);
        }
        // The condition fills placeholder {0} of the filter. With showAll true it is an empty
        // string, so the filter keeps only its fixed part.
        strFilter = string.Format(strFilter, strCondition);
        // The base SQL is formatted with one resolved piece, and then the filter is appended to
        // its end, so the filter text directly follows whatever the base query ends with.
        strSql = string.Format(strSql, ResourceStore.ResolveString(-415756133));
        strSql += strFilter;

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756701), ownerKey);
            // The user parameter is bound only when the condition was inserted above. The two
            // showAll tests must stay matched; otherwise the command carries a parameter its text
            // does not use, or lacks one that it does.
            if (!showAll)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415756686), userKey);
            }
            // recordKey is bound under the same key parameter name that the single-record commands
            // use.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), recordKey);

            DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new ListResult3(DatabaseErrorCode.GetDataReaderError, exc);
                }

                List<ExtendedRecord2> lst = new List<ExtendedRecord2>();
                while (dr.Read())
                {
                    // Beyond the columns ListEntries reads, this method also reads the owner id,
                    // the lock and approval flags and the modified date, and passes them to the
                    // longer ExtendedRecord2 constructor.
                    int intRecordId = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int intOwnerId = (int)dr[ResourceStore.ResolveString(-415756133)];
                    int intTypeId = (int)dr[ResourceStore.ResolveString(-415525259)];
                    int? groupId = null;
                    if (dr[ResourceStore.ResolveString(-415531220)] != System.DBNull.Value)
                    {
                        groupId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);
                    }
                    string strCode = dr[ResourceStore.ResolveString(-415611920)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal total = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    string strName = (string)dr[ResourceStore.ResolveString(-415591805)];
                    string strNote = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                    {
                        strNote = null;
                    }
                    else
                    {
                        strNote = dr[ResourceStore.ResolveString(-415611360)].ToString();
                    }
                    string strComment = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == System.DBNull.Value)
                    {
                        strComment = null;
                    }
                    else
                    {
                        strComment = (string)dr[ResourceStore.ResolveString(-415602742)];
                    }
                    string strReference = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == System.DBNull.Value)
                    {
                        strReference = null;
                    }
                    else
                    {
                        strReference = (string)dr[ResourceStore.ResolveString(-415612793)];
                    }
                    // The bool and DateTime values are cast directly, so these columns must be
                    // non-NULL and of exactly those types.
                    bool isLocked = (bool)dr[ResourceStore.ResolveString(-415698923)];
                    bool isApproved = (bool)dr[ResourceStore.ResolveString(-415698903)];
                    DateTime modifiedDate = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int? methodId = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != System.DBNull.Value)
                    {
                        methodId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);
                    }
                    string strMethodName = dr[ResourceStore.ResolveString(-415539141)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];
                    int intSourceId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);
                    string strSourceName = dr[ResourceStore.ResolveString(-415602088)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];

                    lst.Add(new ExtendedRecord2(intRecordId, intTypeId, modifiedDate, groupId, strCode, amount, total, strNote, strComment, strReference,
                        intOwnerId, isLocked, strName, methodId, strMethodName, isApproved, intSourceId, strSourceName));
                }

                ExtendedRecord2[] arRecords = new ExtendedRecord2[lst.Count];
                lst.CopyTo(arRecords);
                return new ListResult3(arRecords);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion

    #region ListDetails

    /// <summary>
    /// Returns BatchEntry items for recordKey. Each item has the same columns as SearchRecords,
    /// plus five optional attribute texts and a remark, and the same GetDataReaderError and
    /// reader-closing handling applies.
    /// </summary>
    public ItemsResult5 ListDetails(int recordKey, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415698892);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), recordKey);

            DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new ItemsResult5(DatabaseErrorCode.GetDataReaderError, exc);
                }

                List<BatchEntry> lst = new List<BatchEntry>();
                while (dr.Read())
                {
                    int intRecordId = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int intOwnerId = (int)dr[ResourceStore.ResolveString(-415756133)];
                    int intTypeId = (int)dr[ResourceStore.ResolveString(-415525259)];
                    int? groupId = null;
                    if (dr[ResourceStore.ResolveString(-415531220)] != System.DBNull.Value)
                    {
                        groupId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);
                    }
                    string strCode = dr[ResourceStore.ResolveString(-415611920)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal total = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    string strName = (string)dr[ResourceStore.ResolveString(-415591805)];
                    string strNote = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                    {
                        strNote = null;
                    }
                    else
                    {
                        strNote = dr[ResourceStore.ResolveString(-415611360)].ToString();
                    }
                    string strComment = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == System.DBNull.Value)
                    {
                        strComment = null;
                    }
                    else
                    {
                        strComment = (string)dr[ResourceStore.ResolveString(-415602742)];
                    }
                    string strReference = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == System.DBNull.Value)
                    {
                        strReference = null;
                    }
                    else
                    {
                        strReference = (string)dr[ResourceStore.ResolveString(-415612793)];
                    }
                    bool isLocked = (bool)dr[ResourceStore.ResolveString(-415698923)];
                    bool isApproved = (bool)dr[ResourceStore.ResolveString(-415698903)];
                    DateTime modifiedDate = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int? methodId = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != System.DBNull.Value)
                    {
                        methodId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);
                    }
                    string strMethodName = dr[ResourceStore.ResolveString(-415539141)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];
                    // Each attribute is converted with ToString when present, so a column of any
                    // type becomes text; a DBNull leaves that attribute null.
                    string strAttribute1 = null;
                    if (dr[ResourceStore.ResolveString(-415698301)] != System.DBNull.Value)
                    {
                        strAttribute1 = dr[ResourceStore.ResolveString(-415698301)].ToString();
                    }
                    string strAttribute2 = null;
                    if (dr[ResourceStore.ResolveString(-415698260)] != System.DBNull.Value)
                    {
                        strAttribute2 = dr[ResourceStore.ResolveString(-415698260)].ToString();
                    }
                    string strAttribute3 = null;
                    if (dr[ResourceStore.ResolveString(-415698243)] != System.DBNull.Value)
                    {
                        strAttribute3 = dr[ResourceStore.ResolveString(-415698243)].ToString();
                    }
                    string strAttribute4 = null;
                    if (dr[ResourceStore.ResolveString(-415695543)] != System.DBNull.Value)
                    {
                        strAttribute4 = dr[ResourceStore.ResolveString(-415695543)].ToString();
                    }
                    string strAttribute5 = null;
                    if (dr[ResourceStore.ResolveString(-415695530)] != System.DBNull.Value)
                    {
                        strAttribute5 = dr[ResourceStore.ResolveString(-415695530)].ToString();
                    }
                    int intSourceId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);
                    string strSourceName = dr[ResourceStore.ResolveString(-415602088)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];
                    // The remark uses a string cast after its DBNull test, so unlike the
                    // attributes it must be a string column when it is not NULL.
                    string strRemark = dr[ResourceStore.ResolveString(-415695490)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415695490)];

                    lst.Add(new BatchEntry(intRecordId, intTypeId, modifiedDate, groupId, strCode, amount, total, strNote, strComment, strReference,
                        intOwnerId, isLocked, strName, methodId, strMethodName, isApproved, modifiedDate,
                        strAttribute1, strAttribute3, strAttribute2, strAttribute5, strAttribute4, intSourceId, strSourceName, strRemark));
                }

                BatchEntry[] arEntries = new BatchEntry[lst.Count];
                lst.CopyTo(arEntries);
                return new ItemsResult5(arEntries);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion

    #region ListSummaries

    /// <summary>
    /// Maps the same columns, in the same way, as SearchRecords. The query is fixed text with
    /// recordKey as its only parameter, and this method adds no owner, user or showAll filtering.
    /// </summary>
    public ListResult3 ListSummaries(int recordKey, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415695605);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415700966), recordKey);

            DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new ListResult3(DatabaseErrorCode.GetDataReaderError, exc);
                }

                List<ExtendedRecord2> lst = new List<ExtendedRecord2>();
                while (dr.Read())
                {
                    int intRecordId = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int intOwnerId = (int)dr[ResourceStore.ResolveString(-415756133)];
                    int intTypeId = (int)dr[ResourceStore.ResolveString(-415525259)];
                    int? groupId = null;
                    if (dr[ResourceStore.ResolveString(-415531220)] != System.DBNull.Value)
                    {
                        groupId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);
                    }
                    string strCode = dr[ResourceStore.ResolveString(-415611920)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal total = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    string strName = (string)dr[ResourceStore.ResolveString(-415591805)];
                    string strNote = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                    {
                        strNote = null;
                    }
                    else
                    {
                        strNote = dr[ResourceStore.ResolveString(-415611360)].ToString();
                    }
                    string strComment = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == System.DBNull.Value)
                    {
                        strComment = null;
                    }
                    else
                    {
                        strComment = (string)dr[ResourceStore.ResolveString(-415602742)];
                    }
                    string strReference = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == System.DBNull.Value)
                    {
                        strReference = null;
                    }
                    else
                    {
                        strReference = (string)dr[ResourceStore.ResolveString(-415612793)];
                    }
                    bool isLocked = (bool)dr[ResourceStore.ResolveString(-415698923)];
                    bool isApproved = (bool)dr[ResourceStore.ResolveString(-415698903)];
                    DateTime modifiedDate = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int? methodId = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != System.DBNull.Value)
                    {
                        methodId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);
                    }
                    string strMethodName = dr[ResourceStore.ResolveString(-415539141)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];
                    int intSourceId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);
                    string strSourceName = dr[ResourceStore.ResolveString(-415602088)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];

                    lst.Add(new ExtendedRecord2(intRecordId, intTypeId, modifiedDate, groupId, strCode, amount, total, strNote, strComment, strReference,
                        intOwnerId, isLocked, strName, methodId, strMethodName, isApproved, intSourceId, strSourceName));
                }

                ExtendedRecord2[] arRecords = new ExtendedRecord2[lst.Count];
                lst.CopyTo(arRecords);
                return new ListResult3(arRecords);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion

    #region SearchByDateRange

    /// <summary>
    /// Fills two placeholders in the base SQL: {0} with the user condition when showAll is false,
    /// and {1} with one of three range fragments chosen by which of fromKey and toKey have values.
    /// Parameters are then bound to match exactly the fragments that were inserted.
    /// </summary>
    public ListResult3 SearchByDateRange(int ownerKey, int userKey, bool showAll, int? fromKey, int? toKey, ConnectionScope scope)
    {
        string strSql = ResourceStore.ResolveString(-415694997);
        string strCondition = string.Empty;
        if (!showAll)
        {
            strCondition = ResourceStore.ResolveString(-415698873);
        }
        string strRange = string.Empty;
        // There are four cases: neither key set gives no range text; only toKey picks one
        // fragment; only fromKey picks another; both pick a third. For example, fromKey 10 with a
        // null toKey picks the fromKey-only fragment and binds just 10.
        if (!fromKey.HasValue && !toKey.HasValue)
        {
            strRange = string.Empty;
        }
        else if (!fromKey.HasValue && toKey.HasValue)
        {
            strRange = ResourceStore.ResolveString(-415696623);
        }
        else if (fromKey.HasValue && !toKey.HasValue)
        {
            strRange = ResourceStore.ResolveString(-415696437);
        }
        else if (fromKey.HasValue && toKey.HasValue)
        {
            strRange = ResourceStore.ResolveString(-415696409);
        }
        // Both placeholders are filled in one Format call, and an empty string leaves that part
        // out of the query.
        strSql = string.Format(strSql, strCondition, strRange);

        using (DbCommand cmd = database.CreateCommand(scope, strSql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756701), ownerKey);
            if (!showAll)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415756686), userKey);
            }
            // This mirrors the range choice above, with each branch binding only the values its
            // fragment uses. When both are set, toKey is bound before fromKey; when neither is
            // set, nothing is bound here.
            if (!fromKey.HasValue && toKey.HasValue)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415527848), toKey.Value);
            }
            else if (fromKey.HasValue && !toKey.HasValue)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415732162), fromKey.Value);
            }
            else if (fromKey.HasValue && toKey.HasValue)
            {
                database.AddParameter(cmd, ResourceStore.ResolveString(-415527848), toKey.Value);
                database.AddParameter(cmd, ResourceStore.ResolveString(-415732162), fromKey.Value);
            }

            DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception exc)
                {
                    if (database.IsCriticalException(exc))
                    {
                        throw;
                    }
                    return new ListResult3(DatabaseErrorCode.GetDataReaderError, exc);
                }

                // This row mapping is repeated separately in SearchRecords and ListSummaries
                // rather than shared, so a column change made in one of them is not picked up by
                // the others.
                List<ExtendedRecord2> lst = new List<ExtendedRecord2>();
                while (dr.Read())
                {
                    int intRecordId = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int intOwnerId = (int)dr[ResourceStore.ResolveString(-415756133)];
                    int intTypeId = (int)dr[ResourceStore.ResolveString(-415525259)];
                    int? groupId = null;
                    if (dr[ResourceStore.ResolveString(-415531220)] != System.DBNull.Value)
                    {
                        groupId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);
                    }
                    string strCode = dr[ResourceStore.ResolveString(-415611920)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal total = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    string strName = (string)dr[ResourceStore.ResolveString(-415591805)];
                    string strNote = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value)
                    {
                        strNote = null;
                    }
                    else
                    {
                        strNote = dr[ResourceStore.ResolveString(-415611360)].ToString();
                    }
                    string strComment = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == System.DBNull.Value)
                    {
                        strComment = null;
                    }
                    else
                    {
                        strComment = (string)dr[ResourceStore.ResolveString(-415602742)];
                    }
                    string strReference = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == System.DBNull.Value)
                    {
                        strReference = null;
                    }
                    else
                    {
                        strReference = (string)dr[ResourceStore.ResolveString(-415612793)];
                    }
                    bool isLocked = (bool)dr[ResourceStore.ResolveString(-415698923)];
                    bool isApproved = (bool)dr[ResourceStore.ResolveString(-415698903)];
                    DateTime modifiedDate = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int? methodId = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != System.DBNull.Value)
                    {
                        methodId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);
                    }
                    string strMethodName = dr[ResourceStore.ResolveString(-415539141)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];
                    int intSourceId = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);
                    string strSourceName = dr[ResourceStore.ResolveString(-415602088)] == System.DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];

                    lst.Add(new ExtendedRecord2(intRecordId, intTypeId, modifiedDate, groupId, strCode, amount, total, strNote, strComment, strReference,
                        intOwnerId, isLocked, strName, methodId, strMethodName, isApproved, intSourceId, strSourceName));
                }

                ExtendedRecord2[] arRecords = new ExtendedRecord2[lst.Count];
                lst.CopyTo(arRecords);
                return new ListResult3(arRecords);
            }
            finally
            {
                if (dr != null)
                {
                    dr.Close();
                }
            }
        }
    }

    #endregion
}
