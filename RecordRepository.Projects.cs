using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Runs a parameterless query and turns each returned row into a TreeNode2, handing back all
    /// rows as one array wrapped in GroupListException. Non-critical failures come back as an error
    /// result, not an exception. An empty result set yields a zero-length array, not an error.
    /// </summary>
    public GroupListException SelectEntryList(BinaryBlob2 request, ConnectionScope scope)
    {
        // SQL text and column names are looked up through ResourceStore by numeric key. The same
        // key must be used wherever the same column is read, so the two null-checking reads on
        // each nullable line stay in step.
        string sql = ResourceStore.ResolveString(-415733937);
        // The command is disposed by the using block even when an early return or rethrow leaves
        // the method.
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Declared outside the try so the finally block can close it; it stays null if
            // ExecuteReader throws.
            DbDataReader reader = null;
            try
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    // Only exceptions that IsCriticalException rejects become a GetDataReaderError
                    // result. The finally block still runs on this return and skips Close because
                    // reader is still null.
                    if (!database.IsCriticalException(ex))
                    {
                        return new GroupListException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    // The bare throw rethrows the caught exception with its original stack trace.
                    throw;
                }
                // Rows are gathered in a list because the row count is not known until the reader
                // is exhausted.
                List<TreeNode2> items = new List<TreeNode2>();
                int id;
                string name;
                int? number;
                string description;
                string path;
                bool isActive;
                while (reader.Read())
                {
                    // Non-nullable columns are cast directly, so a database NULL or a different
                    // column type here throws InvalidCastException while the row loop is running.
                    id = (int)reader[ResourceStore.ResolveString(-415733848)];
                    name = (string)reader[ResourceStore.ResolveString(-415539191)];
                    // Nullable columns are compared with DBNull.Value first; that is a reference
                    // check against the single DBNull instance. The column is then read a second
                    // time for the cast. For example, a NULL cell gives number = null and a stored
                    // 7 gives number = 7.
                    number = reader[ResourceStore.ResolveString(-415733835)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415733835)];
                    description = reader[ResourceStore.ResolveString(-415734178)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415734178)];
                    path = reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415514675)];
                    isActive = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    items.Add(new TreeNode2(id, name, number, description, path, isActive));
                }
                // The array is sized exactly to the list count. For example, three rows give a
                // three-element array and no rows give an empty one.
                TreeNode2[] result = new TreeNode2[items.Count];
                items.CopyTo(result);
                return new GroupListException(result);
            }
            finally
            {
                // Closing here covers the normal return, the NoData-style returns and any cast
                // exception thrown while reading rows.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }
    }

    /// <summary>
    /// Loads a single row selected by the request's id and maps it to an AltItemData. Missing rows
    /// produce NoDataLoadedError rather than an exception.
    /// </summary>
    public RequestFault SelectEntry(ControlRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415734175);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // The id is passed as a command parameter, not formatted into the SQL text.
            database.AddParameter(command, ResourceStore.ResolveString(-415734106), request.GetId());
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
                        return new RequestFault(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                // Only the first row is consumed; any further rows the query returns are ignored.
                // No row at all yields NoDataLoadedError with a null exception.
                if (!reader.Read())
                {
                    return new RequestFault(DatabaseErrorCode.NoDataLoadedError, null);
                }
                // These column keys are the same ones SelectEntryList reads for id, name, number
                // and description, so the two mappings share their column layout.
                int id = (int)reader[ResourceStore.ResolveString(-415733848)];
                string name = (string)reader[ResourceStore.ResolveString(-415539191)];
                int? number = reader[ResourceStore.ResolveString(-415733835)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415733835)];
                string description = reader[ResourceStore.ResolveString(-415734178)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415734178)];
                // The leading true and null are passed unchanged for every item this method loads.
                AltItemData item = new AltItemData(true, null, id, name, number, description);
                return new RequestFault(item);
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

    /// <summary>
    /// Updates one row identified by the record's id, with name, an optional version and, only for
    /// active records, a description. It returns an EmptyValue payload on success.
    /// </summary>
    public ProjectGroupError UpdateProjectGroup(TimedRecord record, ConnectionScope scope)
    {
        // The resolved SQL is a composite format string. Its placeholder is filled below either
        // with an extra resolved fragment or with nothing, so the statement shape depends on
        // GetIsActive.
        string sql = ResourceStore.ResolveString(-415735476);
        // The same flag later decides whether the description parameter is added. The SQL fragment
        // and the parameter must stay tied to one condition, or the statement would reference a
        // missing parameter or carry an unused one.
        if (record.GetIsActive())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415514976));
        }
        else
        {
            sql = string.Format(sql, string.Empty);
        }
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415734106), record.GetId());
            database.AddParameter(command, ResourceStore.ResolveString(-415735340), record.GetName());
            // A null version is sent as DBNull.Value so the provider writes SQL NULL. Casting the
            // nullable to object boxes the underlying int when it has a value.
            database.AddParameter(command, ResourceStore.ResolveString(-415735300), record.GetVersion().HasValue ? (object)record.GetVersion() : DBNull.Value);
            // This key and fragment are shared with ModifyRecord, which gates its description
            // parameter on GetIsActive in the same way.
            if (record.GetIsActive())
            {
                string descriptionKey = ResourceStore.ResolveString(-415516291);
                object description = record.GetDescription();
                // A null description becomes DBNull.Value; a non-null value is passed through as
                // it is.
                if (description == null)
                {
                    description = DBNull.Value;
                }
                database.AddParameter(command, descriptionKey, description);
            }
            try
            {
                // The affected row count is not checked, so an id that matches no row still
                // reports success.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new ProjectGroupError(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            // Success is signalled by wrapping a fresh EmptyValue; errors use the (error code,
            // exception) constructor instead.
            return new ProjectGroupError(new EmptyValue());
        }
    }

    /// <summary>
    /// Inserts a row from name, optional version and description, then runs a second query to read
    /// back the new id. That id is returned wrapped in an IndexHolder.
    /// </summary>
    public GroupErrorResult InsertRecord(InsertRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415735418);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415735340), request.GetName());
            // Uses the same parameter key as the version in UpdateProjectGroup, with the same
            // null-to-DBNull mapping.
            string versionKey = ResourceStore.ResolveString(-415735300);
            int? version = request.GetVersion();
            database.AddParameter(command, versionKey, version.HasValue ? (object)request.GetVersion() : DBNull.Value);
            string descriptionKey = ResourceStore.ResolveString(-415516291);
            object description = request.GetDescription();
            if (description == null)
            {
                description = DBNull.Value;
            }
            database.AddParameter(command, descriptionKey, description);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new GroupErrorResult(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            // Stays 0 unless the identity query succeeds; it is only used after that query ran
            // without error.
            int newId = 0;
            // The identity command is built from the same scope as the insert and runs only after
            // the insert succeeded. If the insert fails, the method returns before this point.
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    // ExecuteScalar returns the first column of the first row. Convert.ToInt32
                    // accepts any convertible numeric type and turns a null result into 0.
                    newId = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        // A failure here is reported as GetIdentityError even though the insert
                        // itself has already executed.
                        return new GroupErrorResult(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            return new GroupErrorResult(new IndexHolder(newId));
        }
    }

    /// <summary>
    /// Deletes by the value from GetRevision4. Non-critical failures are first offered to
    /// BuildDetailedErrorText, so a descriptive message can be returned instead of the generic
    /// DeleteError.
    /// </summary>
    public ProjectGroupException DeleteRecord(SavedRecord record, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415735778);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // The delete parameter reuses the key that SelectEntry and UpdateProjectGroup use for
            // their id.
            database.AddParameter(command, ResourceStore.ResolveString(-415734106), record.GetRevision4());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown at once, before any message building.
                if (database.IsCriticalException(ex))
                {
                    throw;
                }
                // Two title/description pairs of resolved strings are passed to
                // BuildDetailedErrorText along with the exception. Their order is kept by the
                // list.
                List<TextPair> references = new List<TextPair>();
                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415735575));
                first.SetDescription(ResourceStore.ResolveString(-415735641));
                references.Add(first);
                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415735630));
                second.SetDescription(ResourceStore.ResolveString(-415628450));
                references.Add(second);
                // A non-null return means a detailed message was produced for this exception; null
                // means the generic error code is used instead.
                string errorText = BuildDetailedErrorText(ex, references);
                if (errorText != null)
                {
                    return new ProjectGroupException(errorText, ex);
                }
                // Critical exceptions were already rethrown above, so on this path the check
                // passes and DeleteError is returned.
                if (!database.IsCriticalException(ex))
                {
                    return new ProjectGroupException(DatabaseErrorCode.DeleteError, ex);
                }
                throw;
            }
            return new ProjectGroupException(new ResponseEnvelope());
        }
    }

    /// <summary>
    /// Reads all rows of a joined listing into ReportRow objects. The group id and group name use
    /// the same column keys as SelectEntryList's id and name, but both are treated as nullable
    /// here.
    /// </summary>
    public RecordListResult SelectRecordList(RecordListRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415734921);
        using (DbCommand command = database.CreateCommand(scope, sql))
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
                        return new RecordListResult(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<ReportRow> rows = new List<ReportRow>();
                int id;
                string name;
                int? groupId;
                string groupName;
                int? priority;
                string description;
                string filePath;
                string helpPath;
                bool isActive;
                // Each iteration builds one ReportRow. A NULL in a directly cast column such as
                // id, name or the active flag throws and ends the read, with the reader still
                // closed by the finally block.
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415531057)];
                    name = (string)reader[ResourceStore.ResolveString(-415539141)];
                    // A NULL here leaves groupId null; for example, a row with no group value
                    // gives groupId = null and, if its name column is also NULL, groupName = null.
                    groupId = reader[ResourceStore.ResolveString(-415733848)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415733848)];
                    groupName = reader[ResourceStore.ResolveString(-415539191)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415539191)];
                    priority = reader[ResourceStore.ResolveString(-415531220)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415531220)];
                    description = reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611920)];
                    filePath = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
                    helpPath = reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415514675)];
                    // The active flag is cast straight to bool, so the column must be non-null and
                    // of a type the provider reports as bool.
                    isActive = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    rows.Add(new ReportRow(id, name, groupId, groupName, priority, description, filePath, helpPath, isActive));
                }
                // Copying into an exact-size array means the result holds exactly as many rows as
                // were read; zero rows give an empty array.
                ReportRow[] result = new ReportRow[rows.Count];
                rows.CopyTo(result);
                return new RecordListResult(result);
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

    /// <summary>
    /// Loads one row by id using the same column mapping as SelectRecordList, except for the last
    /// path and the active flag. It returns NoDataLoadedError when no row matches.
    /// </summary>
    public ProjectRequestException SelectRecord(RecordIdRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415735265);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // This id parameter key differs from the one SelectEntry uses; ModifyRecord and
            // RemoveRecord use the same key as this method.
            database.AddParameter(command, ResourceStore.ResolveString(-415732474), request.GetId());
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
                        return new ProjectRequestException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                // Only the first matching row is read; more rows are ignored.
                if (!reader.Read())
                {
                    return new ProjectRequestException(DatabaseErrorCode.NoDataLoadedError, null);
                }
                // A NULL id or name throws InvalidCastException here instead of producing an error
                // result.
                int id = (int)reader[ResourceStore.ResolveString(-415531057)];
                string name = (string)reader[ResourceStore.ResolveString(-415539141)];
                int? groupId = reader[ResourceStore.ResolveString(-415733848)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415733848)];
                string groupName = reader[ResourceStore.ResolveString(-415539191)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415539191)];
                int? priority = reader[ResourceStore.ResolveString(-415531220)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415531220)];
                string description = reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611920)];
                string filePath = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
                // The leading true and null are constant for every loaded record, as in
                // SelectEntry.
                ConfigRecord record = new ConfigRecord(true, null, id, name, groupId, groupName, priority, description, filePath);
                return new ProjectRequestException(record);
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

    /// <summary>
    /// Updates a record by id with name, optional group id, optional priority and a nullable note.
    /// For active requests it also formats an extra SQL fragment into the statement and sends a
    /// description.
    /// </summary>
    public ProjectSaveError ModifyRecord(ModifyRequest request, ConnectionScope scope)
    {
        // Same composite-format pattern as UpdateProjectGroup, using the same fragment key; the
        // placeholder is filled with nothing for inactive requests.
        string sql = ResourceStore.ResolveString(-415732457);
        if (request.GetIsActive())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415514976));
        }
        else
        {
            sql = string.Format(sql, string.Empty);
        }
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415732474), request.GetId());
            database.AddParameter(command, ResourceStore.ResolveString(-415732664), request.GetName());
            // A missing group id or priority is sent as DBNull.Value; present values are boxed as
            // int.
            database.AddParameter(command, ResourceStore.ResolveString(-415734106), request.GetGroupId().HasValue ? (object)request.GetGroupId() : DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415523858), request.GetPriority().HasValue ? (object)request.GetPriority() : DBNull.Value);
            // GetNote is called once for the null test and again for the value, so both calls are
            // expected to return the same note.
            string noteKey = ResourceStore.ResolveString(-415529530);
            object note;
            if (request.GetNote() == null)
            {
                note = DBNull.Value;
            }
            else
            {
                note = request.GetNote();
            }
            database.AddParameter(command, noteKey, note);
            // The description parameter is added only under the same condition that selected the
            // SQL fragment above.
            if (request.GetIsActive())
            {
                string descriptionKey = ResourceStore.ResolveString(-415516291);
                object description = request.GetDescription();
                if (description == null)
                {
                    description = DBNull.Value;
                }
                database.AddParameter(command, descriptionKey, description);
            }
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new ProjectSaveError(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            return new ProjectSaveError(new EmptyBody());
        }
    }

    /// <summary>
    /// Inserts a record with name, optional group id, optional priority, note and description, then
    /// reads the new id back with the shared identity query. The id is returned in a CountRequest.
    /// </summary>
    public ProjectInsertException AddRecord(AddRequest2 request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415732645);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415732664), request.GetName());
            string groupIdKey = ResourceStore.ResolveString(-415734106);
            int? groupId = request.GetGroupId();
            // The nullable is checked through a local copy, but the value passed is fetched again
            // from the request.
            database.AddParameter(command, groupIdKey, groupId.HasValue ? (object)request.GetGroupId() : DBNull.Value);
            string priorityKey = ResourceStore.ResolveString(-415523858);
            int? priority = request.GetPriority();
            database.AddParameter(command, priorityKey, priority.HasValue ? (object)request.GetPriority() : DBNull.Value);
            string noteKey = ResourceStore.ResolveString(-415529530);
            object note;
            if (request.GetNote() == null)
            {
                note = DBNull.Value;
            }
            else
            {
                note = request.GetNote();
            }
            database.AddParameter(command, noteKey, note);
            string descriptionKey = ResourceStore.ResolveString(-415516291);
            object description = request.GetDescription();
            if (description == null)
            {
                description = DBNull.Value;
            }
            database.AddParameter(command, descriptionKey, description);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new ProjectInsertException(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            // Stays 0 unless the identity query below succeeds.
            int newId = 0;
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    newId = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new ProjectInsertException(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            // The returned id comes only from the identity query; the insert's affected row count
            // is not used.
            return new ProjectInsertException(new CountRequest(newId));
        }
    }

    /// <summary>
    /// Deletes by the request's target id. Non-critical failures follow the same detailed-message
    /// path as DeleteRecord, with a different pair of resolved strings.
    /// </summary>
    public DeleteRecordResult RemoveRecord(RemoveRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415732492);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Uses the same id key as SelectRecord and ModifyRecord.
            database.AddParameter(command, ResourceStore.ResolveString(-415732474), request.GetTargetId());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical exceptions leave at once; the rest go through message building.
                if (database.IsCriticalException(ex))
                {
                    throw;
                }
                List<TextPair> references = new List<TextPair>();
                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415732549));
                first.SetDescription(ResourceStore.ResolveString(-415526334));
                references.Add(first);
                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415731866));
                second.SetDescription(ResourceStore.ResolveString(-415526274));
                references.Add(second);
                // A non-null result is returned with the exception; otherwise the generic
                // DeleteError result follows.
                string errorText = BuildDetailedErrorText(ex, references);
                if (errorText != null)
                {
                    return new DeleteRecordResult(errorText, ex);
                }
                if (!database.IsCriticalException(ex))
                {
                    return new DeleteRecordResult(DatabaseErrorCode.DeleteError, ex);
                }
                throw;
            }
            return new DeleteRecordResult(new QueryRequest());
        }
    }

    /// <summary>
    /// Runs a query bounded by start and length values plus a completion flag, and maps each row to
    /// a CategoryNode2. All rows are returned as one array.
    /// </summary>
    public TemplateGroupException SearchRecords(RangeMessage request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415731944);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // ListRecords sends its low/high pair under these same two keys and its flag under the
            // same third key.
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetStart());
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), request.GetLength());
            // The boolean is sent as an integer: 1 for true and 0 for false.
            database.AddParameter(command, ResourceStore.ResolveString(-415732173), request.GetIsComplete() ? 1 : 0);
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
                        return new TemplateGroupException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<CategoryNode2> nodes = new List<CategoryNode2>();
                int id;
                string name;
                int? number;
                string description;
                bool isActive;
                // Rows without a non-null id, name or active flag throw on their direct casts;
                // number and description may be NULL.
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415732031)];
                    name = (string)reader[ResourceStore.ResolveString(-415593545)];
                    number = reader[ResourceStore.ResolveString(-415731995)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415731995)];
                    description = reader[ResourceStore.ResolveString(-415732091)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415732091)];
                    isActive = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    nodes.Add(new CategoryNode2(id, name, number, description, isActive));
                }
                // Empty results produce a zero-length array inside the result, not an error.
                CategoryNode2[] result = new CategoryNode2[nodes.Count];
                nodes.CopyTo(result);
                return new TemplateGroupException(result);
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

    /// <summary>
    /// Despite the method name, this reads a single row selected by the record's version value and
    /// returns it as a LookupItem. No data is changed.
    /// </summary>
    public BudgetTemplateGroupEditException EditBudgetTemplateGroup(VersionedBlobRecord record, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415732057);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // This parameter key is shared with ChangeRecord and DestroyRecord.
            database.AddParameter(command, ResourceStore.ResolveString(-415733251), record.GetVersion());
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
                        return new BudgetTemplateGroupEditException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                // No matching row yields NoDataLoadedError with a null exception; extra rows are
                // ignored.
                if (!reader.Read())
                {
                    return new BudgetTemplateGroupEditException(DatabaseErrorCode.NoDataLoadedError, null);
                }
                int id = (int)reader[ResourceStore.ResolveString(-415732031)];
                string name = (string)reader[ResourceStore.ResolveString(-415593545)];
                int? number = reader[ResourceStore.ResolveString(-415731995)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415731995)];
                string description = reader[ResourceStore.ResolveString(-415732091)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415732091)];
                // The column keys match those of SearchRecords, so both methods map the same
                // column set, minus the active flag here.
                LookupItem item = new LookupItem(true, null, id, name, number, description);
                return new BudgetTemplateGroupEditException(item);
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

    /// <summary>
    /// Updates a row keyed by the record's index, setting label and an optional count. The affected
    /// row count is not checked.
    /// </summary>
    public BudgetTemplateGroupResponse ChangeRecord(NullableLabelRecord record, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415733374);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415733251), record.GetIndex());
            database.AddParameter(command, ResourceStore.ResolveString(-415733737), record.GetLabel());
            // A missing optional count is written as DBNull.Value.
            database.AddParameter(command, ResourceStore.ResolveString(-415733706), record.GetOptionalCount().HasValue ? (object)record.GetOptionalCount() : DBNull.Value);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new BudgetTemplateGroupResponse(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            return new BudgetTemplateGroupResponse(new EmptyColumnBase());
        }
    }

    /// <summary>
    /// Inserts label, optional count, amount, reference and a completion flag, then reads the new
    /// id back through the shared identity query and returns it in an IndexedValue.
    /// </summary>
    public CreateResult2 CreateRecord(CreateRequest2 request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415733545);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415733737), request.GetLabel());
            string countKey = ResourceStore.ResolveString(-415733706);
            int? count = request.GetOptionalCount();
            database.AddParameter(command, countKey, count.HasValue ? (object)request.GetOptionalCount() : DBNull.Value);
            // Amount and reference are passed as returned, without a null-to-DBNull mapping,
            // unlike the nullable count above.
            database.AddParameter(command, ResourceStore.ResolveString(-415732962), request.GetAmount());
            database.AddParameter(command, ResourceStore.ResolveString(-415732930), request.GetReference());
            // The flag is stored as 1 or 0 under the same key SearchRecords uses.
            database.AddParameter(command, ResourceStore.ResolveString(-415732173), request.GetIsComplete() ? 1 : 0);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new CreateResult2(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            // Stays 0 unless the identity query below succeeds.
            int newId = 0;
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    newId = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new CreateResult2(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            return new CreateResult2(new IndexedValue(newId));
        }
    }

    /// <summary>
    /// Deletes by the request's threshold id. Non-critical failures go through
    /// BuildDetailedErrorText with a third pair of resolved strings before falling back to
    /// DeleteError.
    /// </summary>
    public DestroyResult DestroyRecord(DestroyRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415732775);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Uses the same key as EditBudgetTemplateGroup and ChangeRecord.
            database.AddParameter(command, ResourceStore.ResolveString(-415733251), request.GetThresholdId());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex))
                {
                    throw;
                }
                // The two pairs are passed in this order; each pair's title and description come
                // from their own resource keys.
                List<TextPair> references = new List<TextPair>();
                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415733176));
                first.SetDescription(ResourceStore.ResolveString(-415529799));
                references.Add(first);
                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415733206));
                second.SetDescription(ResourceStore.ResolveString(-415529206));
                references.Add(second);
                string errorText = BuildDetailedErrorText(ex, references);
                if (errorText != null)
                {
                    return new DestroyResult(errorText, ex);
                }
                if (!database.IsCriticalException(ex))
                {
                    return new DestroyResult(DatabaseErrorCode.DeleteError, ex);
                }
                throw;
            }
            return new DestroyResult(new RecordBase());
        }
    }

    /// <summary>
    /// Runs a query bounded by low and high values plus an enabled flag, and maps each row to a
    /// LookupEntry. The group id and group name reuse the id and name column keys of SearchRecords,
    /// read as nullable.
    /// </summary>
    public TableViewResult ListRecords(FlaggedAmountRecord request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415733005);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // Low and high go under the same keys SearchRecords uses for start and length.
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetLow());
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), request.GetHigh());
            database.AddParameter(command, ResourceStore.ResolveString(-415732173), request.IsEnabled() ? 1 : 0);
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
                        return new TableViewResult(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<LookupEntry> entries = new List<LookupEntry>();
                int id;
                string name;
                int? groupId;
                string groupName;
                string filePath;
                bool isActive;
                // For example, a row with a NULL group column gives groupId = null while id, name
                // and the active flag must still be non-null.
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415730274)];
                    name = (string)reader[ResourceStore.ResolveString(-415593958)];
                    groupId = reader[ResourceStore.ResolveString(-415732031)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415732031)];
                    groupName = reader[ResourceStore.ResolveString(-415593545)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415593545)];
                    filePath = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
                    isActive = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    entries.Add(new LookupEntry(id, name, groupId, groupName, filePath, isActive));
                }
                LookupEntry[] result = new LookupEntry[entries.Count];
                entries.CopyTo(result);
                return new TableViewResult(result);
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

    /// <summary>
    /// Loads one row by format id and returns it as a ConfigurationRecord, using the same column
    /// mapping as ListRecords without the active flag.
    /// </summary>
    public GetResult GetRecord(ChannelRequest request, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415730267);
        using (DbCommand command = database.CreateCommand(scope, sql))
        {
            // The parameter key is used only here in this class.
            database.AddParameter(command, ResourceStore.ResolveString(-415730560), request.GetFormatId());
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
                        return new GetResult(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                // No row yields NoDataLoadedError with a null exception; only the first row is
                // read.
                if (!reader.Read())
                {
                    return new GetResult(DatabaseErrorCode.NoDataLoadedError, null);
                }
                int id = (int)reader[ResourceStore.ResolveString(-415730274)];
                string name = (string)reader[ResourceStore.ResolveString(-415593958)];
                int? groupId = reader[ResourceStore.ResolveString(-415732031)] == DBNull.Value ? (int?)null : (int?)reader[ResourceStore.ResolveString(-415732031)];
                string groupName = reader[ResourceStore.ResolveString(-415593545)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415593545)];
                string filePath = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
                // The leading true and null are constant for each record this method returns.
                ConfigurationRecord record = new ConfigurationRecord(true, null, id, name, groupId, groupName, filePath);
                return new GetResult(record);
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
}
