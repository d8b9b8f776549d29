/*
 * Maps database rows to and from the request and result objects of one reporting service, one SQL
 * text per operation, with SQL text, parameter names and column names all resolved from
 * ResourceStore keys at call time. Each public method builds a DbCommand on the caller's
 * ConnectionScope through the shared database helper, binds parameters, runs the command, and
 * wraps the outcome in a result object. A failure while executing becomes a result carrying a
 * DatabaseErrorCode unless IsCriticalException flags it, in which case it is rethrown. List
 * readers copy every row into an array, while single-row readers take the first row or report
 * NoDataLoadedError. Insert operations run a second query on the same scope to fetch the new id.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

internal sealed partial class RecordRepository : IReportingService
{
    #region ReadRecordList
    /// <summary>
    /// Returns every row of the command as HierarchyNode values; no parameters are bound, so the
    /// SQL text alone decides which rows come back.
    /// </summary>
    public NodeListResult ReadRecordList(ValueBlob request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415737905);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // Starts as null so the finally block can tell whether ExecuteReader ever produced a
            // reader; when it throws, the catch returns or rethrows and finally still runs with
            // null.
            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    // Non-critical failures become a result carrying GetDataReaderError plus the
                    // exception; critical ones are rethrown with throw; so the original stack
                    // trace survives.
                    if (!this.database.IsCriticalException(ex))
                        return new NodeListResult(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                // Column names are resolved once before the loop instead of once per row; the same
                // keys recur in the other readers, so a changed key affects all of them.
                string idColumn = ResourceStore.ResolveString(-415738332);
                string nameColumn = ResourceStore.ResolveString(-415537638);
                string parentColumn = ResourceStore.ResolveString(-415738165);
                string descriptionColumn = ResourceStore.ResolveString(-415738138);
                string activeColumn = ResourceStore.ResolveString(-415514685);

                // Rows are gathered in a List because the row count is not known until the reader
                // is exhausted.
                List<HierarchyNode> list = new List<HierarchyNode>();

                while (dbReader.Read())
                {
                    // These are unboxing casts, so the column must come back as exactly Int32,
                    // String or Boolean; any other type, or DBNull in a non-nullable column,
                    // throws InvalidCastException outside the inner try, which propagates to the
                    // caller after finally closes the reader.
                    int id = (int)dbReader[idColumn];
                    string name = (string)dbReader[nameColumn];
                    // Nullable columns are compared with DBNull.Value first: a NULL parent yields
                    // a null int?, and a value such as 12 is unboxed to 12.
                    int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                    string description = dbReader[descriptionColumn] == DBNull.Value ? null : (string)dbReader[descriptionColumn];
                    bool active = (bool)dbReader[activeColumn];

                    list.Add(new HierarchyNode(id, name, parentId, description, active));
                }

                // With zero rows the result holds an empty array, not null.
                HierarchyNode[] nodeArray = new HierarchyNode[list.Count];
                list.CopyTo(nodeArray);

                return new NodeListResult(nodeArray);
            }
            finally
            {
                // Closing here also covers the early returns and any cast exception thrown during
                // the loop.
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region ReadRecord
    /// <summary>
    /// Loads one row selected by the request index and returns it as a DetailBlock.
    /// </summary>
    public PayGroupResponse ReadRecord(IndexedBlob request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415738237);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // The parameter name key used here is shared with ImportGroup, DeleteEntry and, as the
            // parent id, with UpdateDetailedEntry and InsertDetailedEntry.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739419), request.GetIndex());

            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new PayGroupResponse(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                // Only the first row is read; any further rows are ignored. No row yields
                // NoDataLoadedError with a null exception, and finally still closes the reader.
                if (!dbReader.Read())
                    return new PayGroupResponse(DatabaseErrorCode.NoDataLoadedError, (Exception)null);

                string parentColumn = ResourceStore.ResolveString(-415738165);
                string descriptionColumn = ResourceStore.ResolveString(-415738138);

                // The id and name column keys match ReadRecordList, so both readers expect the
                // same column layout for these fields.
                int id = (int)dbReader[ResourceStore.ResolveString(-415738332)];
                string name = (string)dbReader[ResourceStore.ResolveString(-415537638)];
                int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                string description = dbReader[descriptionColumn] == DBNull.Value ? null : (string)dbReader[descriptionColumn];

                // The leading true and null arguments match those the other single-row readers
                // pass to their result constructors.
                DetailBlock block = new DetailBlock(true, (string)null, id, name, parentId, description);
                return new PayGroupResponse(block);
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region UpdateRecord
    /// <summary>
    /// Runs an update-style command binding count, name and an optional limit, and reports success
    /// or UpdateError.
    /// </summary>
    public ImportGroupException ImportGroup(CountedNamedMessage request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415739515);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // The count goes to the same parameter name key that ReadRecord uses for its index.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739419), request.GetCount());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739887), request.GetName());
            // A limit without a value is sent as DBNull.Value, while a limit of 5 is boxed and
            // sent as 5.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739853), request.GetLimit().HasValue ? (object)request.GetLimit() : DBNull.Value);

            try
            {
                // The affected-row count is discarded, so a command that matches no row still
                // returns the success result.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new ImportGroupException(DatabaseErrorCode.UpdateError, ex);
                else
                    throw;
            }

            return new ImportGroupException(new CommandRequest());
        }
    }
    #endregion

    #region InsertEntryWithId
    /// <summary>
    /// Inserts a row from title and optional rank, then reads the generated id with a second
    /// command.
    /// </summary>
    public InsertIdResult InsertEntryWithId(NamedAmountRecord request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415739665);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739887), request.GetTitle());
            // A missing rank is bound as DBNull.Value so the column receives NULL.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739853), request.GetRank().HasValue ? (object)request.GetRank() : DBNull.Value);

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new InsertIdResult(DatabaseErrorCode.InsertError, ex);
                else
                    throw;
            }
        }

        // The first command's using block has ended, so the id query runs as a separate command on
        // the same connection scope.
        int id = 0;
        // InsertDetailedEntry and InsertLinkedEntry resolve the same key for their id query.
        sqlCommand = ResourceStore.ResolveString(-415516168);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            try
            {
                // Convert.ToInt32 accepts whatever numeric type the provider returns, so a decimal
                // 42 becomes 42; a null scalar converts to 0, and DBNull throws
                // InvalidCastException.
                id = System.Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                // When this fails, the insert has already executed; this method returns
                // GetIdentityError without undoing it.
                if (!this.database.IsCriticalException(ex))
                    return new InsertIdResult(DatabaseErrorCode.GetIdentityError, ex);
                else
                    throw;
            }
        }

        return new InsertIdResult(new ItemSelection(id));
    }
    #endregion

    #region DeleteEntry
    /// <summary>
    /// Deletes the row identified by the request tag and, on failure, tries to produce a more
    /// specific message before falling back to DeleteError.
    /// </summary>
    public RecordResult DeleteEntry(TaggedBlob request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415739135);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739419), request.GetTag());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Fatal exceptions are rethrown before any message building, so the later
                // IsCriticalException check in this handler only sees non-fatal exceptions.
                if (this.database.IsCriticalException(ex))
                    throw;

                // Each TextPair couples a title with a description, both resolved from
                // ResourceStore, and the pair list is handed to BuildDetailedErrorText together
                // with the exception.
                List<TextPair> fkInfos = new List<TextPair>();

                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415739004));
                first.SetDescription(ResourceStore.ResolveString(-415739286));
                fkInfos.Add(first);

                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415739377));
                second.SetDescription(ResourceStore.ResolveString(-415739184));
                fkInfos.Add(second);

                // A non-null message takes precedence and is returned with the exception instead
                // of an error code; null means the helper produced no message for this exception.
                string fkMessage = this.BuildDetailedErrorText(ex, fkInfos);
                if (fkMessage != null)
                    return new RecordResult(fkMessage, ex);

                if (!this.database.IsCriticalException(ex))
                    return new RecordResult(DatabaseErrorCode.DeleteError, ex);

                throw;
            }

            // Reached only when ExecuteNonQuery did not throw.
            return new RecordResult(new Record());
        }
    }
    #endregion

    #region ReadEntryList
    /// <summary>
    /// Returns every row of the command as ValidatedValue entries, with nullable parent, title and
    /// note fields.
    /// </summary>
    public PayRecordsResponse ReadEntryList(BinaryPayloadPacket request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415739144);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new PayRecordsResponse(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                string idColumn = ResourceStore.ResolveString(-415736358);
                string nameColumn = ResourceStore.ResolveString(-415537456);
                // This parent key is the one ReadRecordList uses for its id column, and the title
                // key is its name column key, so the two readers share those column names.
                string parentColumn = ResourceStore.ResolveString(-415738332);
                string titleColumn = ResourceStore.ResolveString(-415537638);
                string noteColumn = ResourceStore.ResolveString(-415611360);
                string activeColumn = ResourceStore.ResolveString(-415514685);

                List<ValidatedValue> list = new List<ValidatedValue>();

                while (dbReader.Read())
                {
                    int id = (int)dbReader[idColumn];
                    string name = (string)dbReader[nameColumn];
                    int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                    // Title and note are both nullable here, so each is checked against DBNull
                    // before the string cast.
                    string title = dbReader[titleColumn] == DBNull.Value ? null : (string)dbReader[titleColumn];
                    string note = dbReader[noteColumn] == DBNull.Value ? null : (string)dbReader[noteColumn];
                    bool active = (bool)dbReader[activeColumn];

                    list.Add(new ValidatedValue(id, name, parentId, title, note, active));
                }

                // Zero rows give an empty array, which the response wraps as usual.
                ValidatedValue[] valueArray = new ValidatedValue[list.Count];
                list.CopyTo(valueArray);

                return new PayRecordsResponse(valueArray);
            }
            finally
            {
                // Runs on every exit path, including a failed cast inside the loop.
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region ReadDetailedEntry
    /// <summary>
    /// Loads one fully detailed row by version and returns it as a DetailRecord.
    /// </summary>
    public PaysCsvImportFault ReadDetailedEntry(VersionedRecord request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415736324);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // The same parameter name key is used by UpdateDetailedEntry and DeleteRecord for
            // their ids.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415735841), request.GetVersion());

            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new PaysCsvImportFault(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                // Only the first row is used; no row gives NoDataLoadedError and leaves the reader
                // for finally to close.
                if (!dbReader.Read())
                    return new PaysCsvImportFault(DatabaseErrorCode.NoDataLoadedError, (Exception)null);

                string parentColumn = ResourceStore.ResolveString(-415738332);
                string titleColumn = ResourceStore.ResolveString(-415537638);
                string captionColumn = ResourceStore.ResolveString(-415611360);
                string descriptionColumn = ResourceStore.ResolveString(-415735838);
                string summaryColumn = ResourceStore.ResolveString(-415735923);
                string noteColumn = ResourceStore.ResolveString(-415622767);
                string commentColumn = ResourceStore.ResolveString(-415605694);
                string referenceColumn = ResourceStore.ResolveString(-415615351);

                // The id and name keys match ReadEntryList's id and name columns.
                int id = (int)dbReader[ResourceStore.ResolveString(-415736358)];
                string name = (string)dbReader[ResourceStore.ResolveString(-415537456)];
                int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                string title = dbReader[titleColumn] == DBNull.Value ? null : (string)dbReader[titleColumn];
                string caption = dbReader[captionColumn] == DBNull.Value ? null : (string)dbReader[captionColumn];
                int level = (int)dbReader[ResourceStore.ResolveString(-415604772)];

                // These four columns, and reference further down, go through ToString rather than
                // a cast, so a non-string column value still becomes text instead of throwing.
                string description = null;
                if (dbReader[descriptionColumn] != DBNull.Value)
                    description = dbReader[descriptionColumn].ToString();

                string summary = null;
                if (dbReader[summaryColumn] != DBNull.Value)
                    summary = dbReader[summaryColumn].ToString();

                string note = null;
                if (dbReader[noteColumn] != DBNull.Value)
                    note = dbReader[noteColumn].ToString();

                string comment = null;
                if (dbReader[commentColumn] != DBNull.Value)
                    comment = dbReader[commentColumn].ToString();

                // The stored integer is cast to CodePage without a range check, so a value with no
                // named member is passed on as a raw enum value.
                CodePage mode = (CodePage)(int)dbReader[ResourceStore.ResolveString(-415735906)];
                // These integer and flag columns are unboxed without a DBNull check, so a NULL in
                // any of them throws InvalidCastException.
                int width = (int)dbReader[ResourceStore.ResolveString(-415735896)];
                int height = (int)dbReader[ResourceStore.ResolveString(-415735881)];
                int left = (int)dbReader[ResourceStore.ResolveString(-415736226)];
                int top = (int)dbReader[ResourceStore.ResolveString(-415736213)];
                int right = (int)dbReader[ResourceStore.ResolveString(-415736208)];
                int bottom = (int)dbReader[ResourceStore.ResolveString(-415736292)];
                int depth = (int)dbReader[ResourceStore.ResolveString(-415736281)];
                int priority = (int)dbReader[ResourceStore.ResolveString(-415736123)];
                int retries = (int)dbReader[ResourceStore.ResolveString(-415736086)];
                int attempts = (int)dbReader[ResourceStore.ResolveString(-415736179)];
                int offset = (int)dbReader[ResourceStore.ResolveString(-415736171)];
                int rank = (int)dbReader[ResourceStore.ResolveString(-415736132)];
                bool enabled = (bool)dbReader[ResourceStore.ResolveString(-415737521)];

                string reference = null;
                if (dbReader[referenceColumn] != DBNull.Value)
                    reference = dbReader[referenceColumn].ToString();

                // The constructor takes reference before rank, while the columns are read in a
                // different order; the argument positions must follow the constructor, not the
                // read order.
                DetailRecord record = new DetailRecord(true, (string)null, id, name, parentId, title, caption, level, description, summary, note, comment, mode, width, height, left, top, right, bottom, depth, priority, retries, attempts, offset, reference, rank, enabled);
                return new PaysCsvImportFault(record);
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region UpdateDetailedEntry
    /// <summary>
    /// Writes every detail field of an existing row, identified by id, and reports success or
    /// UpdateError.
    /// </summary>
    public DetailUpdateResult UpdateDetailedEntry(ExtendedPayload request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415737512);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415735841), request.GetId());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737711), request.GetName());
            // A parent id without a value is sent as DBNull.Value; a value such as 3 is boxed and
            // sent as 3.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739419), request.GetParentId().HasValue ? (object)request.GetParentId() : DBNull.Value);
            // The cast to object lets ?? swap a null title for DBNull.Value.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), ((object)request.GetTitle()) ?? DBNull.Value);
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737674), request.GetLevel());
            // These four text fields go through ToDbValue instead of the inline null check used
            // for the title.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736995), this.ToDbValue(request.GetDescription()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736983), this.ToDbValue(request.GetSummary()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736965), this.ToDbValue(request.GetNote()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737084), this.ToDbValue(request.GetComment()));
            // The enum is bound as its integer value, which is the form ReadDetailedEntry casts
            // back to CodePage.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737066), (int)request.GetMode());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737055), request.GetWidth());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736887), request.GetHeight());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736879), request.GetLeft());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736833), request.GetTop());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736955), request.GetRight());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736942), request.GetBottom());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736906), request.GetDepth());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737259), request.GetPriority());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737221), request.GetRetries());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737313), request.GetAttempts());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737312), request.GetOffset());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737144), request.GetRank());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737132), request.IsEnabled());
            // A null reference reaches the column as NULL, since AddParameter maps null to DBNull;
            // the read side treats that column as nullable.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737114), request.GetReference());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new DetailUpdateResult(DatabaseErrorCode.UpdateError, ex);
                else
                    throw;
            }

            // Returned only after ExecuteNonQuery completes; the affected-row count is not
            // inspected.
            return new DetailUpdateResult(new Holder());
        }
    }
    #endregion

    #region InsertDetailedEntry
    /// <summary>
    /// Inserts a detailed row with the same parameter name keys as UpdateDetailedEntry, minus the
    /// id, then fetches the generated id.
    /// </summary>
    public ResultError InsertDetailedEntry(DetailedRecord3 request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415737206);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // Keys are shared with the update, but the getters differ: the update's name, title,
            // level and mode slots are filled here from title, code, sequence and kind.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737711), request.GetTitle());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415739419), request.GetParentId().HasValue ? (object)request.GetParentId() : DBNull.Value);
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415529530), ((object)request.GetCode()) ?? DBNull.Value);
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737674), request.GetSequence());
            // Caption, summary, remark and owner are routed through ToDbValue, matching the four
            // text slots of the update.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736995), this.ToDbValue(request.GetCaption()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736983), this.ToDbValue(request.GetSummary()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736965), this.ToDbValue(request.GetRemark()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737084), this.ToDbValue(request.GetOwner()));
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737066), (int)request.GetKind());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737055), request.GetWidth());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736887), request.GetHeight());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736879), request.GetLeft());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736833), request.GetTop());
            // Margin, padding and spacing fill the parameter slots that the update fills with
            // right, bottom and depth.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736955), request.GetMargin());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736942), request.GetPadding());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415736906), request.GetSpacing());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737259), request.GetRank());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737221), request.GetWeight());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737313), request.GetLevel());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737312), request.GetPosition());
            // This key is bound before the rank key here, while UpdateDetailedEntry binds it last.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737114), request.GetComment());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737144), request.GetPriority());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415737132), request.IsActive());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new ResultError(DatabaseErrorCode.InsertError, ex);
                else
                    throw;
            }
        }

        // The generated id is fetched with the same ResourceStore key as the other inserts.
        int id = 0;
        sqlCommand = ResourceStore.ResolveString(-415516168);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            try
            {
                // Convert.ToInt32 turns a null scalar into 0, and a numeric value such as 7 into
                // 7.
                id = System.Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                // The row has already been inserted at this point; only the id read has failed.
                if (!this.database.IsCriticalException(ex))
                    return new ResultError(DatabaseErrorCode.GetIdentityError, ex);
                else
                    throw;
            }
        }

        return new ResultError(new RefTarget(id));
    }
    #endregion

    #region DeleteRecord
    /// <summary>
    /// Deletes a detailed row by id; unlike DeleteEntry and DeleteLinkedEntry, every non-critical
    /// failure maps straight to DeleteError with no extra message lookup.
    /// </summary>
    public PaysCsvImportDeleteResult DeleteRecord(DiagnosticsCommand request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415750971);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415735841), request.GetId());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new PaysCsvImportDeleteResult(DatabaseErrorCode.DeleteError, ex);
                else
                    throw;
            }

            return new PaysCsvImportDeleteResult(new PaysCsvImportData());
        }
    }
    #endregion

    #region ReadSummaryList
    /// <summary>
    /// Returns the summary rows for one kind as CacheNode values.
    /// </summary>
    public CsvGroupViewResult ReadSummaryList(OutboundRequest request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415750980);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // The kind enum is bound as its integer value; InsertLinkedEntry and ReadLinkedList
            // use the same parameter name key for their kind.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415750226), (int)request.GetKind());

            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new CsvGroupViewResult(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                // These id, name, parent and description keys reappear in ReadSummary, so both
                // read the same column names.
                string idColumn = ResourceStore.ResolveString(-415750220);
                string nameColumn = ResourceStore.ResolveString(-415592339);
                string parentColumn = ResourceStore.ResolveString(-415750561);
                string descriptionColumn = ResourceStore.ResolveString(-415750530);
                string activeColumn = ResourceStore.ResolveString(-415514685);

                List<CacheNode> list = new List<CacheNode>();

                while (dbReader.Read())
                {
                    int id = (int)dbReader[idColumn];
                    string name = (string)dbReader[nameColumn];
                    int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                    string description = dbReader[descriptionColumn] == DBNull.Value ? null : (string)dbReader[descriptionColumn];
                    bool active = (bool)dbReader[activeColumn];

                    list.Add(new CacheNode(id, name, parentId, description, active));
                }

                // An empty result set gives an empty array.
                CacheNode[] nodeArray = new CacheNode[list.Count];
                list.CopyTo(nodeArray);

                return new CsvGroupViewResult(nodeArray);
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region ReadSummary
    /// <summary>
    /// Loads one summary row by the request's revision value and returns it with its kind.
    /// </summary>
    public ErrorResponse ReadSummary(BinaryPayload request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415750625);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            // This parameter name key is shared with UpdateSummary and DeleteLinkedEntry.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415751922), request.GetRevision6());

            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new ErrorResponse(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                // Only the first row is used; no row yields NoDataLoadedError.
                if (!dbReader.Read())
                    return new ErrorResponse(DatabaseErrorCode.NoDataLoadedError, (Exception)null);

                string parentColumn = ResourceStore.ResolveString(-415750561);
                string descriptionColumn = ResourceStore.ResolveString(-415750530);

                int id = (int)dbReader[ResourceStore.ResolveString(-415750220)];
                string name = (string)dbReader[ResourceStore.ResolveString(-415592339)];
                int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                string description = dbReader[descriptionColumn] == DBNull.Value ? null : (string)dbReader[descriptionColumn];
                // The kind column is unboxed as Int32 and then cast to CatalogKind, with no check
                // that the value is a defined member.
                int kind = (int)dbReader[ResourceStore.ResolveString(-415751918)];

                QueryRequest2 summary = new QueryRequest2(true, (string)null, id, name, parentId, description, (CatalogKind)kind);
                return new ErrorResponse(summary);
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region UpdateSummary
    /// <summary>
    /// Updates a summary row's label and optional limit by index and reports success or
    /// UpdateError.
    /// </summary>
    public SummaryUpdateResult UpdateSummary(IndexedRecord5 request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415751873);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415751922), request.GetIndex());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415751757), request.GetLabel());
            // A missing limit is sent as DBNull.Value; present values are boxed.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415752111), request.GetLimit().HasValue ? (object)request.GetLimit() : DBNull.Value);

            try
            {
                // The affected-row count is ignored, so an index that matches no row still yields
                // success.
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new SummaryUpdateResult(DatabaseErrorCode.UpdateError, ex);
                else
                    throw;
            }

            return new SummaryUpdateResult(new SpacerItem());
        }
    }
    #endregion

    #region InsertLinkedEntry
    /// <summary>
    /// Inserts a linked row with name, optional limit and catalog kind, then reads the generated
    /// id.
    /// </summary>
    public CsvImportFault InsertLinkedEntry(TransferRequest2 request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415752079);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415751757), request.GetName());
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415752111), request.GetLimit().HasValue ? (object)request.GetLimit() : DBNull.Value);
            // The kind is bound as an integer under the same key ReadSummaryList and
            // ReadLinkedList filter on.
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415750226), (int)request.GetCatalogKind());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!this.database.IsCriticalException(ex))
                    return new CsvImportFault(DatabaseErrorCode.InsertError, ex);
                else
                    throw;
            }
        }

        int id = 0;
        // Same id query key as the other insert methods, run as a new command on the same
        // connection scope.
        sqlCommand = ResourceStore.ResolveString(-415516168);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            try
            {
                id = System.Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception ex)
            {
                // The insert has already run when this error is returned.
                if (!this.database.IsCriticalException(ex))
                    return new CsvImportFault(DatabaseErrorCode.GetIdentityError, ex);
                else
                    throw;
            }
        }

        return new CsvImportFault(new IdRequest(id));
    }
    #endregion

    #region DeleteLinkedEntry
    /// <summary>
    /// Deletes a linked row by number with the same message-building fallback as DeleteEntry, using
    /// its own ResourceStore keys.
    /// </summary>
    public RecordReferenceResult DeleteLinkedEntry(CountedRecord request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415752061);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415751922), request.GetNumber());

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical exceptions leave before any message building, so everything below
                // handles only non-critical ones.
                if (this.database.IsCriticalException(ex))
                    throw;

                // These title and description keys differ from DeleteEntry's, so the helper is
                // given descriptions specific to this delete.
                List<TextPair> fkInfos = new List<TextPair>();

                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415751306));
                first.SetDescription(ResourceStore.ResolveString(-415751228));
                fkInfos.Add(first);

                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415751187));
                second.SetDescription(ResourceStore.ResolveString(-415751258));
                fkInfos.Add(second);

                // A non-null message is returned together with the exception; only a null message
                // falls through to the DeleteError result.
                string fkMessage = this.BuildDetailedErrorText(ex, fkInfos);
                if (fkMessage != null)
                    return new RecordReferenceResult(fkMessage, ex);

                if (!this.database.IsCriticalException(ex))
                    return new RecordReferenceResult(DatabaseErrorCode.DeleteError, ex);

                throw;
            }

            return new RecordReferenceResult(new EmptyRequest4());
        }
    }
    #endregion

    #region ReadLinkedList
    /// <summary>
    /// Returns the linked rows for one catalog kind as RecordEntry2 values.
    /// </summary>
    public CsvImportDataViewException ReadLinkedList(LedgerRequest request, ConnectionScope connectionScope)
    {
        string sqlCommand = ResourceStore.ResolveString(-415751246);

        using (DbCommand cmd = this.database.CreateCommand(connectionScope, sqlCommand))
        {
            this.database.AddParameter(cmd, ResourceStore.ResolveString(-415750226), (int)request.GetCatalogKind());

            DbDataReader dbReader = null;
            try
            {
                try
                {
                    dbReader = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!this.database.IsCriticalException(ex))
                        return new CsvImportDataViewException(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                string idColumn = ResourceStore.ResolveString(-415751498);
                string nameColumn = ResourceStore.ResolveString(-415592429);
                // The parent key is ReadSummaryList's id column key and the title key is its name
                // column key, so both readers share those column names.
                string parentColumn = ResourceStore.ResolveString(-415750220);
                string titleColumn = ResourceStore.ResolveString(-415592339);
                string noteColumn = ResourceStore.ResolveString(-415611360);
                string activeColumn = ResourceStore.ResolveString(-415514685);

                List<RecordEntry2> list = new List<RecordEntry2>();

                while (dbReader.Read())
                {
                    int id = (int)dbReader[idColumn];
                    string name = (string)dbReader[nameColumn];
                    int? parentId = dbReader[parentColumn] == DBNull.Value ? (int?)null : (int?)dbReader[parentColumn];
                    string title = dbReader[titleColumn] == DBNull.Value ? null : (string)dbReader[titleColumn];
                    string note = dbReader[noteColumn] == DBNull.Value ? null : (string)dbReader[noteColumn];
                    bool active = (bool)dbReader[activeColumn];

                    list.Add(new RecordEntry2(id, name, parentId, title, note, active));
                }

                // No matching rows gives an empty array, not null.
                RecordEntry2[] entryArray = new RecordEntry2[list.Count];
                list.CopyTo(entryArray);

                return new CsvImportDataViewException(entryArray);
            }
            finally
            {
                if (dbReader != null)
                    dbReader.Close();
            }
        }
    }
    #endregion

    #region ParsePairs
    /// <summary>
    /// Unpacks a byte blob into KindValue pairs, eight bytes per pair.
    /// </summary>
    private static KindValue[] ParsePairs(byte[] blobValue)
    {
        // Null or empty input gives an empty array instead of an exception.
        if (blobValue == null || blobValue.Length == 0)
            return new KindValue[0];

        // A length that is not a multiple of eight, such as 12, gives an empty array; no partial
        // list is returned.
        if (blobValue.Length % 8 != 0)
            return new KindValue[0];

        // For example, 16 bytes yield two entries.
        int arrayLength = blobValue.Length / 8;

        KindValue[] infos = new KindValue[arrayLength];

        // BinaryReader reads Int32 values in little-endian order, so bytes 0 to 3 of each
        // eight-byte group form the first value and bytes 4 to 7 the second.
        using (MemoryStream ms = new MemoryStream(blobValue))
        {
            using (BinaryReader reader = new BinaryReader(ms))
            {
                for (int i = 0; i < arrayLength; i++)
                {
                    int width = reader.ReadInt32();
                    int height = reader.ReadInt32();
                    // The first integer is cast to ImportField with no range check, and the second
                    // is passed through unchanged.
                    infos[i] = new KindValue((ImportField)width, height);
                }
            }
        }

        return infos;
    }
    #endregion
}
