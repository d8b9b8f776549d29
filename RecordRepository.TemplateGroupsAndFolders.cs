/*
 * Runs database reads and writes for RecordRepository. Each method takes a request object and a
 * ConnectionScope, and returns a result object that holds either data or a DatabaseErrorCode with
 * the caught exception. Every method resolves its SQL text through ResourceStore.ResolveString,
 * creates a command with database.CreateCommand on the given scope, binds parameters through
 * database.AddParameter and runs that command once. The insert methods then run a second command
 * on the same scope to read the new id. database.IsCriticalException sorts exceptions: the ones it
 * rejects are wrapped into the result and the rest are rethrown unchanged. Reads either collect
 * all rows into an array or take only the first row, and a finally block closes the reader on
 * every path.
 */
#pragma warning disable 1591

internal sealed partial class RecordRepository : IReportingService {

    /// <summary>
    /// Updates the row keyed by request.GetIndex() with a label, an optional limit and an optional
    /// code. Success returns a TemplateException wrapping a PlainMessage, and failure returns
    /// UpdateError with the caught exception. The affected-row count from ExecuteNonQuery is not
    /// checked, so an index that matches no row still ends as success.
    /// </summary>
    public TemplateException UpdateAlert(AlertData request, ConnectionScope scope) {
        // The statement text is looked up by key on each call. The parameter names bound below are
        // resolved the same way and must match the placeholders in that text.
        string sql = ResourceStore.ResolveString(-415730520);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730560), request.GetIndex());
            database.AddParameter(command, ResourceStore.ResolveString(-415729860), request.GetLabel());
            // A missing limit must be sent as DBNull.Value, which ADO.NET uses for SQL NULL.
            // Boxing a nullable that has a value yields the plain int, so the provider never
            // receives a Nullable wrapper.
            database.AddParameter(command, ResourceStore.ResolveString(-415733251), request.GetLimit().HasValue ? (object) request.GetLimit() : System.DBNull.Value);
            // The cast to object lets ?? choose between a string and DBNull.Value. A null code is
            // stored as SQL NULL, while an empty string is passed through as it is.
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), (object) request.GetCode() ?? System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                // Only exceptions that IsCriticalException rejects become an error result. The
                // bare throw below rethrows critical ones with their original stack trace.
                if (!database.IsCriticalException(e)) {
                    return new TemplateException(DatabaseErrorCode.UpdateError, e);
                }
                throw;
            }
            return new TemplateException(new PlainMessage());
        }   // using current command
    }   // method UpdateAlert

    /// <summary>
    /// Inserts a row built from the label, optional limit, minimum, maximum, optional code and
    /// active flag. It then reads back the new id with a second command and returns it inside a
    /// DetailRecord2. The two steps report different codes on failure: InsertError for the insert
    /// and GetIdentityError for the id read.
    /// </summary>
    public PayloadException InsertOrder(ScheduledRecordPacket request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415729722);
        int id;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415729860), request.GetLabel());
            database.AddParameter(command, ResourceStore.ResolveString(-415733251), request.GetLimit().HasValue ? (object) request.GetLimit() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415730172), request.GetMinimum());
            database.AddParameter(command, ResourceStore.ResolveString(-415730129), request.GetMaximum());
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), (object) request.GetCode() ?? System.DBNull.Value);
            // The active flag is bound as the integer 1 or 0 rather than as a bool, unlike the
            // bool parameters bound in ReadList and InsertTag.
            database.AddParameter(command, ResourceStore.ResolveString(-415732173), request.GetActive() ? 1 : 0);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new PayloadException(DatabaseErrorCode.InsertError, e);
                }
                throw;
            }
            // Order matters here: the identity command is created only after ExecuteNonQuery has
            // returned, and it uses the same scope as the insert.
            id = 0;
            using (System.Data.Common.DbCommand identityCommand = database.CreateCommand(scope, ResourceStore.ResolveString(-415516168))) {
                // read written Id
                try {
                    // If the query yields no row, ExecuteScalar returns null and Convert.ToInt32
                    // turns that into 0, so the result carries id 0 with no error. A DBNull scalar
                    // instead throws InvalidCastException, which then goes through the
                    // IsCriticalException check below.
                    id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
                } catch (System.Exception e) {
                    if (!database.IsCriticalException(e)) {
                        return new PayloadException(DatabaseErrorCode.GetIdentityError, e);
                    }
                    throw;
                }
            }   // using identity command
            // Reaching this line means both commands succeeded, and the id goes into the success
            // form of the result.
            return new PayloadException(new DetailRecord2(id));
        }   // using insert command
    }   // method InsertOrder

    /// <summary>
    /// Deletes the row keyed by request.GetIndex(). Unlike DeleteWithLog and DeleteTag, it builds
    /// no detailed message, so every non-critical failure becomes a plain DeleteError.
    /// </summary>
    public DeleteBlockedResult DeleteRecord(IndexedBlob2 request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415729971);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730560), request.GetIndex());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                // This is the same exception split as elsewhere, with the critical test written
                // first: critical exceptions leave the method unchanged and all others are
                // wrapped.
                if (database.IsCriticalException(e)) throw;
                return new DeleteBlockedResult(DatabaseErrorCode.DeleteError, e);
            }
            // on success:
            return new DeleteBlockedResult(new EmptyItem2());
        }   // using current command
    }   // method DeleteRecord

    /// <summary>
    /// Returns every row of a query as TreeNode3 entries, and the SQL changes depending on whether
    /// a priority filter is given. A query that returns no rows gives an empty array, not an error.
    /// </summary>
    public TemplateGroupViewException ReadPagedList(PriorityMessage request, ConnectionScope scope) {
        // The resolved text is a string.Format template, and one of two fragments is inserted at
        // its placeholder. The template and both fragments must agree on braces, or string.Format
        // throws before any command exists.
        string sql = ResourceStore.ResolveString(-415730032);

        if (request.GetPriority().HasValue) {
            sql = string.Format(sql, ResourceStore.ResolveString(-415731288));
        } else {
            sql = string.Format(sql, ResourceStore.ResolveString(-415731586));
        }   // if-else on some filter for priority

        // reader starts as null so that the finally block can tell whether ExecuteReader ever
        // returned a reader.
        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            // The parameter is added under the same HasValue test that picked the fragment, so the
            // two tests must stay in step. For example, a priority of 3 selects the first fragment
            // and binds 3, while no priority selects the second fragment and binds nothing.
            if (request.GetPriority().HasValue) {
                database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetPriority().Value);
            }   // if given some filter for priority

            try {
                // The outer try-finally closes the reader on every exit, including the returns
                // inside it. The inner try covers only opening the reader, so a failure while
                // reading rows is not turned into GetDataReaderError.
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new TemplateGroupViewException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                System.Collections.Generic.List<TreeNode3> source = new System.Collections.Generic.List<TreeNode3>();
                // Each row becomes one TreeNode3, kept in the order the reader returns the rows.
                // The list grows as needed because the row count is not known in advance.
                while (reader.Read()) {
                    // These casts unbox the column values directly, so each required column must
                    // come back as exactly int, string or bool. A different type, or a DBNull in
                    // one of these columns, throws an InvalidCastException that is not caught
                    // here.
                    int id = (int) reader[ResourceStore.ResolveString(-415731661)];
                    string name = (string) reader[ResourceStore.ResolveString(-415537766)];
                    // Nullable columns are compared with DBNull.Value and read a second time only
                    // when they hold data. A NULL parent id becomes a null int?, and a NULL parent
                    // name becomes a null string.
                    int? parentId = reader[ResourceStore.ResolveString(-415731480)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415731480)];
                    string parentName = reader[ResourceStore.ResolveString(-415731583)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415731583)];
                    bool flag = (bool) reader[ResourceStore.ResolveString(-415514685)];

                    source.Add(new TreeNode3(id, name, parentId, parentName, flag));
                }   // while data is returned

                // The list is copied into an array sized to its count, so the length of the result
                // equals the number of rows read.
                TreeNode3[] result = new TreeNode3[source.Count];
                source.CopyTo(result);
                return new TemplateGroupViewException(result);
            } finally {
                // The null check covers the case where ExecuteReader threw. The reader is closed
                // here, before the using block disposes the command.
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadPagedList

    /// <summary>
    /// Loads a single row keyed by request.GetCode() and returns it as a DetailRecord5. When the
    /// query yields no row, the result carries NoDataLoadedError with a null exception. Any rows
    /// after the first are ignored.
    /// </summary>
    public TemplateGroupEditException EditTemplateGroup(BinaryRecord2 request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415731532);
        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730798), request.GetCode());
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new TemplateGroupEditException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                if (!reader.Read()) return new TemplateGroupEditException(DatabaseErrorCode.NoDataLoadedError, (System.Exception) null);
                // Reaching this line means Read returned true, so the first row is current. The
                // columns are read under the same keys as in ReadPagedList, leaving out its flag
                // column.
                int id = (int) reader[ResourceStore.ResolveString(-415731661)];
                string name = (string) reader[ResourceStore.ResolveString(-415537766)];
                int? parentId = reader[ResourceStore.ResolveString(-415731480)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415731480)];
                string parentName = reader[ResourceStore.ResolveString(-415731583)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415731583)];

                // DetailRecord5 receives true and null as its first two arguments, the same
                // leading pair that ReadDetail and ReadDetailRow pass to their row types.
                DetailRecord5 detail = new DetailRecord5(true, (string) null, id, name, parentId, parentName);
                return new TemplateGroupEditException(detail);
            } finally {
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadGroupDetail

    /// <summary>
    /// Updates the row keyed by request.GetNumber() with its text and an optional number, and sends
    /// SQL NULL when the number is absent. Success returns an EmptyResponse, and the affected-row
    /// count is not checked.
    /// </summary>
    public TemplateGroupSaveError UpdateItem(OptionalRecord request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415731128);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730798), request.GetNumber());
            database.AddParameter(command, ResourceStore.ResolveString(-415730978), request.GetText());
            database.AddParameter(command, ResourceStore.ResolveString(-415730954), request.GetOptionalNumber().HasValue ? (object) request.GetOptionalNumber() : System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new TemplateGroupSaveError(DatabaseErrorCode.UpdateError, e);
                }
                throw;
            }
            return new TemplateGroupSaveError(new EmptyResponse());
        }   // using current command
    }   // method UpdateItem

    /// <summary>
    /// Inserts the label, an optional start index and an optional end index, then reads back the
    /// new id and returns it wrapped in ErrorInfo2. Failures report InsertError for the insert and
    /// GetIdentityError for the id read.
    /// </summary>
    public FailureResult2 InsertItem(PackedRecord request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415731032);
        int id;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730978), request.GetLabel());
            database.AddParameter(command, ResourceStore.ResolveString(-415730954), request.GetStartIndex().HasValue ? (object) request.GetStartIndex() : System.DBNull.Value);
            // Taking .Value after the HasValue test binds the same int that boxing the nullable
            // would. This line and the one above differ only in how they are written.
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetEndIndex().HasValue ? (object) request.GetEndIndex().Value : System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new FailureResult2(DatabaseErrorCode.InsertError, e);
                }
                throw;
            }
            id = 0;
            // The same identity query that the other inserts use runs here, after the insert has
            // completed and on the same scope.
            using (System.Data.Common.DbCommand identityCommand = database.CreateCommand(scope, ResourceStore.ResolveString(-415516168))) {
                // read written Id
                try {
                    // A missing scalar becomes id 0 through Convert.ToInt32, and only an exception
                    // during the call leads to GetIdentityError.
                    id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
                } catch (System.Exception e) {
                    if (!database.IsCriticalException(e)) {
                        return new FailureResult2(DatabaseErrorCode.GetIdentityError, e);
                    }
                    throw;
                }
            }   // using identity command
            return new FailureResult2(new ErrorInfo2(id));
        }   // using insert command
    }   // method InsertItem

    /// <summary>
    /// Deletes the row keyed by request.GetRevision10(). On a non-critical failure it tries to
    /// build a detailed message from the exception and two title/description pairs, and falls back
    /// to DeleteError when no message is produced.
    /// </summary>
    public DeletedRecordException3 DeleteWithLog(VersionedBlobRecord2 request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415728184);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415730798), request.GetRevision10());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception ex) {
                if (database.IsCriticalException(ex)) throw;

                // Two TextPair entries are handed to BuildDetailedErrorText together with the
                // exception, in this order. Their texts come from ResourceStore and are used only
                // on this failure path.
                System.Collections.Generic.List<TextPair> references = new System.Collections.Generic.List<TextPair>();
                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415728549));
                first.SetDescription(ResourceStore.ResolveString(-415528994));
                references.Add(first);
                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415728431));
                second.SetDescription(ResourceStore.ResolveString(-415529045));
                references.Add(second);

                // A non-null text becomes the result's message through the string constructor. A
                // null text means no detailed message was built, so the generic DeleteError code
                // is returned instead.
                string errorMessage = this.BuildDetailedErrorText(ex, references);
                if (errorMessage != null) return new DeletedRecordException3(errorMessage, ex);
                return new DeletedRecordException3(DatabaseErrorCode.DeleteError, ex);
            }   // try to run the command
            // return the success:
            return new DeletedRecordException3(new EmptyItem());
        }   // using delete command
    }   // method DeleteWithLog

    /// <summary>
    /// Returns all rows matching one filter as ErrorDetail entries, with the filter chosen by a
    /// fixed precedence. A request with no limit, no pinned flag and no flagged flag is refused
    /// with RequestError before any command is created.
    /// </summary>
    public ItemsServiceException ReadFiltered(LimitedRecord request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415727786);

        // The precedence is: a limit first, then pinned and flagged together, then pinned alone,
        // then flagged alone. For example, a limit of 10 with pinned true uses the limit fragment
        // and binds 10. No limit with pinned and flagged both true uses the combined fragment and
        // binds nothing.
        if (request.GetLimit().HasValue) {
            sql = string.Format(sql, ResourceStore.ResolveString(-415728112));
        } else if (request.GetIsPinned() && request.GetIsFlagged()) {
            sql = string.Format(sql, ResourceStore.ResolveString(-415727892));
        } else if (request.GetIsPinned()) {
            sql = string.Format(sql, ResourceStore.ResolveString(-415727953));
        } else if (request.GetIsFlagged()) {
            sql = string.Format(sql, ResourceStore.ResolveString(-415729377));
        } else {
            // This early return carries a null exception and opens no command, so there is no
            // reader to close.
            return new ItemsServiceException(DatabaseErrorCode.RequestError, (System.Exception) null);
        }   // if-else on the requested filter

        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            // Only the limit fragment takes a parameter, so this test must match the first branch
            // above.
            if (request.GetLimit().HasValue) {
                database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetLimit().Value);
            }   // if given some limit

            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new ItemsServiceException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                System.Collections.Generic.List<ErrorDetail> source = new System.Collections.Generic.List<ErrorDetail>();
                while (reader.Read()) {
                    // Each row has eight columns. Id, name, number, text and the flag are
                    // required, while group id, group name and note may be NULL and then map to
                    // null.
                    int id = (int) reader[ResourceStore.ResolveString(-415729265)];
                    string name = (string) reader[ResourceStore.ResolveString(-415538076)];
                    int? groupId = reader[ResourceStore.ResolveString(-415731661)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415731661)];
                    string groupName = reader[ResourceStore.ResolveString(-415537766)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415537766)];
                    int number = (int) reader[ResourceStore.ResolveString(-415729233)];
                    string text = (string) reader[ResourceStore.ResolveString(-415729600)];
                    string note = reader[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415611360)];
                    bool flag = (bool) reader[ResourceStore.ResolveString(-415514685)];

                    source.Add(new ErrorDetail(id, name, groupId, groupName, number, text, note, flag));
                }   // while data is returned

                // A query with no matching rows gives a zero-length array, which counts as success
                // rather than NoDataLoadedError.
                ErrorDetail[] result = new ErrorDetail[source.Count];
                source.CopyTo(result);
                return new ItemsServiceException(result);
            } finally {
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadFiltered

    /// <summary>
    /// Loads one row keyed by request.GetIndex() into a DetailRow, using the same columns as
    /// ReadFiltered minus the flag. If there is no row, the result is NoDataLoadedError with a null
    /// exception.
    /// </summary>
    public PaymentRegisterTemplateFault ReadDetail(IndexedPayload request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415729541);
        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415728853), request.GetIndex());
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new PaymentRegisterTemplateFault(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                if (!reader.Read()) return new PaymentRegisterTemplateFault(DatabaseErrorCode.NoDataLoadedError, (System.Exception) null);
                // Only the first row is read. The finally block runs on this path and on the early
                // return above.
                int id = (int) reader[ResourceStore.ResolveString(-415729265)];
                string name = (string) reader[ResourceStore.ResolveString(-415538076)];
                int? groupId = reader[ResourceStore.ResolveString(-415731661)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415731661)];
                string groupName = reader[ResourceStore.ResolveString(-415537766)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415537766)];
                int number = (int) reader[ResourceStore.ResolveString(-415729233)];
                string text = (string) reader[ResourceStore.ResolveString(-415729600)];
                string note = reader[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415611360)];

                DetailRow detail = new DetailRow(true, (string) null, id, name, groupId, groupName, number, text, note);
                return new PaymentRegisterTemplateFault(detail);
            } finally {
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadDetail

    /// <summary>
    /// Updates the row keyed by request.GetKey() with its text, an optional number and an optional
    /// remark. An absent number and a null remark are sent as SQL NULL. Success returns
    /// PlainMessage2, and the count of changed rows is not checked.
    /// </summary>
    public ErrorResult3 UpdateLink(BatchKey request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415728700);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415728853), request.GetKey());
            database.AddParameter(command, ResourceStore.ResolveString(-415729026), request.GetText());
            database.AddParameter(command, ResourceStore.ResolveString(-415730798), request.GetOptionalNumber().HasValue ? (object) request.GetOptionalNumber() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), (object) request.GetRemark() ?? System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new ErrorResult3(DatabaseErrorCode.UpdateError, e);
                }
                throw;
            }
            return new ErrorResult3(new PlainMessage2());
        }   // using current command
    }   // method UpdateLink

    /// <summary>
    /// Inserts the text, optional number, index, optional remark and optional limit, then reads the
    /// new id with the identity query and returns it in a DayItem. The first failure ends the
    /// method with InsertError or GetIdentityError.
    /// </summary>
    public ResponseError InsertLink(DetailedRecord4 request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415729127);
        int id;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415729026), request.GetText());
            database.AddParameter(command, ResourceStore.ResolveString(-415730798), request.GetOptionalNumber().HasValue ? (object) request.GetOptionalNumber() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415742625), request.GetIndex());
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), (object) request.GetRemark() ?? System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415732162), request.GetOptionalLimit().HasValue ? (object) request.GetOptionalLimit().Value : System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new ResponseError(DatabaseErrorCode.InsertError, e);
                }
                throw;
            }
            id = 0;
            // The identity command is disposed before the result is built, and the insert command
            // stays open around it until the outer using ends.
            using (System.Data.Common.DbCommand identityCommand = database.CreateCommand(scope, ResourceStore.ResolveString(-415516168))) {
                // read written Id
                try {
                    id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
                } catch (System.Exception e) {
                    if (!database.IsCriticalException(e)) {
                        return new ResponseError(DatabaseErrorCode.GetIdentityError, e);
                    }
                    throw;
                }
            }   // using identity command
            return new ResponseError(new DayItem(id));
        }   // using insert command
    }   // method InsertLink

    /// <summary>
    /// Deletes the row keyed by request.GetVersion() and returns EmptyRow on success. Any
    /// non-critical failure becomes DeleteError with no detailed message.
    /// </summary>
    public TemplateDeleteError DeleteLink(VersionedChunk request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415742601);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415728853), request.GetVersion());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (database.IsCriticalException(e)) throw;
                return new TemplateDeleteError(DatabaseErrorCode.DeleteError, e);
            }
            // on success:
            return new TemplateDeleteError(new EmptyRow());
        }   // using current command
    }   // method DeleteLink

    /// <summary>
    /// Returns all rows for the given selection flag as FolderNode entries, binding
    /// request.GetIsSelected() as a bool parameter. A query with no rows gives an empty array.
    /// </summary>
    public ListResult2 ReadList(SelectableRecord request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415742474);
        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742768), request.GetIsSelected());
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new ListResult2(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                System.Collections.Generic.List<FolderNode> source = new System.Collections.Generic.List<FolderNode>();
                while (reader.Read()) {
                    // Rows have the same shape as in ReadPagedList but are read under other column
                    // keys for id, name, parent id and parent name. The flag column key is shared
                    // with ReadPagedList and ReadFiltered.
                    int id = (int) reader[ResourceStore.ResolveString(-415742751)];
                    string name = (string) reader[ResourceStore.ResolveString(-415538183)];
                    int? parentId = reader[ResourceStore.ResolveString(-415742835)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415742835)];
                    string parentName = reader[ResourceStore.ResolveString(-415742827)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415742827)];
                    bool flag = (bool) reader[ResourceStore.ResolveString(-415514685)];

                    source.Add(new FolderNode(id, name, parentId, parentName, flag));
                }   // while data is returned

                FolderNode[] result = new FolderNode[source.Count];
                source.CopyTo(result);
                return new ListResult2(result);
            } finally {
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadList

    /// <summary>
    /// Loads one row keyed by request.GetOrdinal() into ReportOptions. If there is no row, the
    /// result is NoDataLoadedError with a null exception, and any extra rows are ignored.
    /// </summary>
    public DetailResult2 ReadDetailRow(OrdinalMessage request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415742785);
        System.Data.Common.DbDataReader reader = null;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742080), request.GetOrdinal());
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        return new DetailResult2(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;   // forward unwrapped exception
                }   // try to open the reader

                // process querry results:
                if (!reader.Read()) return new DetailResult2(DatabaseErrorCode.NoDataLoadedError, (System.Exception) null);
                int id = (int) reader[ResourceStore.ResolveString(-415742751)];
                string name = (string) reader[ResourceStore.ResolveString(-415538183)];
                int? parentId = reader[ResourceStore.ResolveString(-415742835)] == System.DBNull.Value ? (int?) null : (int?) reader[ResourceStore.ResolveString(-415742835)];
                string parentName = reader[ResourceStore.ResolveString(-415742827)] == System.DBNull.Value ? null : (string) reader[ResourceStore.ResolveString(-415742827)];
                // This flag is read under a different column key from the one ReadList uses, and a
                // NULL there throws InvalidCastException rather than becoming false.
                bool flag = (bool) reader[ResourceStore.ResolveString(-415742035)];

                ReportOptions options = new ReportOptions(true, (string) null, id, name, parentId, parentName, flag);
                return new DetailResult2(options);
            } finally {
                if (reader != null) reader.Close();
            }   // try-finally to close reader
        }   // using the command
    }   // method ReadDetailRow

    /// <summary>
    /// Updates the row keyed by request.GetNumber() with text and an optional limit, sending NULL
    /// when the limit is absent. Success returns EmptyRequest2.
    /// </summary>
    public TagUpdateResult2 UpdateTag(ModelPacket request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415742031);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742080), request.GetNumber());
            database.AddParameter(command, ResourceStore.ResolveString(-415742266), request.GetText());
            database.AddParameter(command, ResourceStore.ResolveString(-415742227), request.GetLimit().HasValue ? (object) request.GetLimit() : System.DBNull.Value);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new TagUpdateResult2(DatabaseErrorCode.UpdateError, e);
                }
                throw;
            }
            return new TagUpdateResult2(new EmptyRequest2());
        }   // using current command
    }   // method UpdateTag

    /// <summary>
    /// Inserts the title, an optional revision and the locked flag bound as a bool, then reads the
    /// new id and returns it as a TagId.
    /// </summary>
    public ExecutionResult InsertTag(NamedBlobEntry request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415742218);
        int id;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742266), request.GetTitle());
            database.AddParameter(command, ResourceStore.ResolveString(-415742227), request.GetRevision2().HasValue ? (object) request.GetRevision2() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415742768), request.IsLocked());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new ExecutionResult(DatabaseErrorCode.InsertError, e);
                }
                throw;
            }
            id = 0;
            using (System.Data.Common.DbCommand identityCommand = database.CreateCommand(scope, ResourceStore.ResolveString(-415516168))) {
                // read written Id
                try {
                    id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
                } catch (System.Exception e) {
                    if (!database.IsCriticalException(e)) {
                        return new ExecutionResult(DatabaseErrorCode.GetIdentityError, e);
                    }
                    throw;
                }
            }   // using identity command
            return new ExecutionResult(new TagId(id));
        }   // using insert command
    }   // method InsertTag

    /// <summary>
    /// Binds the same three parameters, reads the id the same way and returns the same
    /// ExecutionResult and TagId as InsertTag. Only the SQL text it resolves is different.
    /// </summary>
    public ExecutionResult InsertTagChecked(NamedBlobEntry request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415743731);
        int id;
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742266), request.GetTitle());
            database.AddParameter(command, ResourceStore.ResolveString(-415742227), request.GetRevision2().HasValue ? (object) request.GetRevision2() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415742768), request.IsLocked());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception e) {
                if (!database.IsCriticalException(e)) {
                    return new ExecutionResult(DatabaseErrorCode.InsertError, e);
                }
                throw;
            }
            id = 0;
            using (System.Data.Common.DbCommand identityCommand = database.CreateCommand(scope, ResourceStore.ResolveString(-415516168))) {
                // read written Id
                try {
                    id = System.Convert.ToInt32(identityCommand.ExecuteScalar());
                } catch (System.Exception e) {
                    if (!database.IsCriticalException(e)) {
                        return new ExecutionResult(DatabaseErrorCode.GetIdentityError, e);
                    }
                    throw;
                }
            }   // using identity command
            return new ExecutionResult(new TagId(id));
        }   // using insert command
    }   // method InsertTagChecked

    /// <summary>
    /// Deletes the row keyed by request.GetListId() and returns ItemReference on success. Like
    /// DeleteWithLog, it turns a non-critical failure into a detailed message when
    /// BuildDetailedErrorText produces one, and into DeleteError otherwise.
    /// </summary>
    public DeleteReferenceException DeleteTag(ListRequest2 request, ConnectionScope scope) {
        string sql = ResourceStore.ResolveString(-415743570);
        using (System.Data.Common.DbCommand command = database.CreateCommand(scope, sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415742080), request.GetListId());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception ex) {
                if (database.IsCriticalException(ex)) throw;

                // The pair texts differ from those in DeleteWithLog, but the structure is the
                // same: two entries, first then second, passed along with the exception.
                System.Collections.Generic.List<TextPair> references = new System.Collections.Generic.List<TextPair>();
                TextPair first = new TextPair();
                first.SetTitle(ResourceStore.ResolveString(-415743875));
                first.SetDescription(ResourceStore.ResolveString(-415625512));
                references.Add(first);
                TextPair second = new TextPair();
                second.SetTitle(ResourceStore.ResolveString(-415743937));
                second.SetDescription(ResourceStore.ResolveString(-415625352));
                references.Add(second);

                string errorMessage = this.BuildDetailedErrorText(ex, references);
                if (errorMessage != null) return new DeleteReferenceException(errorMessage, ex);
                return new DeleteReferenceException(DatabaseErrorCode.DeleteError, ex);
            }   // try to run the command
            // return the success:
            return new DeleteReferenceException(new ItemReference());
        }   // using delete command
    }   // method DeleteTag
}   // class RecordRepository
