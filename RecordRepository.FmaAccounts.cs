/*
 * Runs the read, update, insert and delete commands for several related record sets against the
 * caller's ConnectionScope, taking every command text, parameter name and column name from
 * ResourceStore. Each method creates its command through the shared database helper, binds values,
 * executes, and wraps the outcome in its own result type. A non-critical failure, as judged by
 * database.IsCriticalException, becomes a result that carries a DatabaseErrorCode and the
 * exception; a critical one is rethrown unchanged. Inserts run a separate identity query on the
 * same session right after the insert to return the new key. The delete methods and ModifyItem
 * first try BuildDetailedErrorText or BuildErrorText to get a more specific error code.
 */
using System.Collections.Generic;

internal sealed partial class RecordRepository : IReportingService {
    /// <summary>
    /// Loads one row keyed by dto.GetSequence() and maps it to a ProfileRecord wrapped in a
    /// BudgetResponse. Only the first row is read, so any further rows are ignored. A failure to
    /// open the reader becomes GetDataReaderError, and an empty result becomes NoDataLoadedError.
    /// </summary>
    public BudgetResponse GetItem(IndexedBlobRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527673);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            // UpdateItem and DeleteItem bind their identifying values under this same parameter
            // name.
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), dto.GetSequence());
            // Declared outside the try so the finally block can close it. It stays null if
            // ExecuteReader throws, which is why the finally checks for null.
            System.Data.Common.DbDataReader dr = null;
            try {
                // The inner try covers only ExecuteReader. Exceptions raised later while reading
                // or casting columns are not turned into error results; they leave the method
                // after the finally closes the reader.
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    // Non-critical failures are reported through the result object. Critical ones
                    // reach the bare throw, which rethrows them with the original stack trace.
                    if (!database.IsCriticalException(exception)) {
                        return new BudgetResponse(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                // A missing row is not an exception, so this error result carries a null
                // exception.
                if (!dr.Read()) {
                    return new BudgetResponse(DatabaseErrorCode.NoDataLoadedError, null);
                }
                // Columns read with a direct cast must not be NULL. A DBNull value here throws
                // InvalidCastException instead of producing an error result.
                int id = (int)dr[ResourceStore.ResolveString(-415527568)];
                string name = (string)dr[ResourceStore.ResolveString(-415593758)];
                int? number;
                // Nullable columns are compared with DBNull.Value before casting, so a database
                // NULL maps to a C# null instead of failing the cast.
                if (dr[ResourceStore.ResolveString(-415530679)] == System.DBNull.Value) {
                    number = null;
                } else {
                    number = (int?)dr[ResourceStore.ResolveString(-415530679)];
                }
                string extension = null;
                if (dr[ResourceStore.ResolveString(-415594476)] == System.DBNull.Value) {
                    extension = null;
                } else {
                    extension = (string)dr[ResourceStore.ResolveString(-415594476)];
                }
                string body = null;
                if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value) {
                    body = null;
                } else {
                    body = (string)dr[ResourceStore.ResolveString(-415611360)];
                }
                // Every single-row read in this class passes true and null as the leading
                // arguments, followed by the mapped column values.
                ProfileRecord ld = new ProfileRecord(true, null, id, name, number, extension, body);
                return new BudgetResponse(ld);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Updates one record identified by dto.GetId(). The command text is a format string: its slot
    /// receives an extra resolved fragment when dto.GetIsActive() is true and an empty string
    /// otherwise. The note parameter is added only in the active case, so the text and the
    /// parameter list have to change together. Literal braces in the resolved text would make
    /// string.Format throw a FormatException.
    /// </summary>
    public ErrorResult4 UpdateItem(SerializedRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527832);
        if (dto.GetIsActive()) {
            sqlText = string.Format(sqlText, ResourceStore.ResolveString(-415514976));
        } else {
            sqlText = string.Format(sqlText, string.Empty);
        }
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), dto.GetId());
            database.AddParameter(command, ResourceStore.ResolveString(-415527708), dto.GetName());
            // A ParentId with no value is sent as DBNull.Value so the column is written as NULL.
            // For example, a null ParentId binds DBNull, while 7 binds the boxed 7.
            database.AddParameter(command, ResourceStore.ResolveString(-415530920), dto.GetParentId().HasValue ? (object)dto.GetParentId() : System.DBNull.Value);
            // A null label is likewise stored as NULL instead of being passed as a null parameter
            // value.
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), dto.GetLabel() == null ? System.DBNull.Value : (object)dto.GetLabel());
            if (dto.GetIsActive()) {
                object note = dto.GetNote();
                // The null-coalescing operator turns a null note into DBNull.Value, matching the
                // ParentId and label handling above.
                database.AddParameter(command, ResourceStore.ResolveString(-415516291), note ?? System.DBNull.Value);
            }
            try {
                // The affected-row count is not inspected, so an id that matches no row still
                // yields the success result.
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new ErrorResult4(DatabaseErrorCode.UpdateError, exception);
                }
                throw;
            }
            // On success the result wraps a new DefaultBlob instead of an error code and
            // exception.
            return new ErrorResult4(new DefaultBlob());
        }
    }

    /// <summary>
    /// Inserts a record and returns its generated key in a CodeHolder. Two commands run in sequence
    /// on the same session: first the insert, then a separate identity query. The key is therefore
    /// read in the same connection scope that performed the insert.
    /// </summary>
    public BudgetResult InsertItem(CatalogRequest dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527690);
        using (System.Data.Common.DbCommand dbCommand = database.CreateCommand(session, sqlText)) {
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415527708), dto.GetName());
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415530920), dto.GetParentId().HasValue ? (object)dto.GetParentId() : System.DBNull.Value);
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415529530), dto.GetLabel() == null ? System.DBNull.Value : (object)dto.GetLabel());
            object note = dto.GetNote();
            // The insert text is not formatted, and the note parameter is always bound here,
            // whatever the record's state.
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415516291), note ?? System.DBNull.Value);
            try {
                dbCommand.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new BudgetResult(DatabaseErrorCode.InsertError, exception);
                }
                throw;
            }
            // Stays 0 only until the identity query succeeds; each path that fails to set it
            // returns or throws first.
            int identity = 0;
            // CreateRecord and AddItem resolve this same identity query text.
            string sqlIdentity = ResourceStore.ResolveString(-415516168);
            using (System.Data.Common.DbCommand commandIdentity = database.CreateCommand(session, sqlIdentity)) {
                try {
                    // ExecuteScalar may return a numeric type other than int, so Convert.ToInt32
                    // is used instead of a cast. For instance, a decimal 42 becomes the int 42.
                    identity = System.Convert.ToInt32(commandIdentity.ExecuteScalar());
                } catch (System.Exception exception) {
                    // When this branch returns GetIdentityError, the insert above has already
                    // executed. The row exists even though the caller receives an error result.
                    if (!database.IsCriticalException(exception)) {
                        return new BudgetResult(DatabaseErrorCode.GetIdentityError, exception);
                    }
                    throw;
                }
            }
            return new BudgetResult(new CodeHolder(identity));
        }
    }

    /// <summary>
    /// Deletes the record identified by dto.GetTag(). On a non-critical failure it first asks
    /// BuildDetailedErrorText to derive an error code from the exception and a list of
    /// title/description pairs. It falls back to DeleteError when that call returns null.
    /// </summary>
    public DeleteResult4 DeleteItem(TaggedBlob2 dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527051);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415527848), dto.GetTag());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                // Critical exceptions are rethrown before any error text is built.
                if (database.IsCriticalException(exception)) {
                    throw;
                }
                // Three pairs are built in order, each a resolved title with a resolved
                // description. The first pair's description resource also appears in RemoveRecord
                // and ClearItems.
                List<TextPair> ld = new List<TextPair>();
                TextPair field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415527112));
                field.SetDescription(ResourceStore.ResolveString(-415544649));
                ld.Add(field);
                // A new TextPair is allocated for each entry because the list holds references.
                // Reusing one instance would make every entry show the last values set.
                field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415526958));
                field.SetDescription(ResourceStore.ResolveString(-415529799));
                ld.Add(field);
                field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415527004));
                field.SetDescription(ResourceStore.ResolveString(-415529206));
                ld.Add(field);
                // A non-null return becomes the result's error code in place of DeleteError.
                string errorCode = BuildDetailedErrorText(exception, ld);
                if (errorCode != null) {
                    return new DeleteResult4(errorCode, exception);
                }
                // Reached only when BuildDetailedErrorText returned null.
                if (!database.IsCriticalException(exception)) {
                    return new DeleteResult4(DatabaseErrorCode.DeleteError, exception);
                }
                throw;
            }
            return new DeleteResult4(new DeleteSuccess());
        }
    }

    /// <summary>
    /// Reads every row of a query that takes no parameters into PayDirection items. An empty result
    /// set yields a zero-length array, not an error.
    /// </summary>
    public ListResult ListItems(PlainBlobRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527324);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new ListResult(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                // Rows are buffered in a list because the count is unknown until the reader is
                // exhausted, then copied into an array of exactly that size. With three rows, la
                // has length 3.
                List<PayDirection> ld = new List<PayDirection>();
                while (dr.Read()) {
                    // Both columns are cast directly, so a NULL in either one throws
                    // InvalidCastException out of the method.
                    int id = (int)dr[ResourceStore.ResolveString(-415591841)];
                    string name = (string)dr[ResourceStore.ResolveString(-415591833)];
                    ld.Add(new PayDirection(id, name));
                }
                PayDirection[] la = new PayDirection[ld.Count];
                ld.CopyTo(la);
                return new ListResult(la);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Loads one row keyed by dto.GetItemIndex(), using the same two column lookups as ListItems.
    /// It wraps the row in an ItemSummary inside a ValidationFailedException. That object is
    /// returned as the result, never thrown.
    /// </summary>
    public ValidationFailedException GetSummary(IndexedRecord3 dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415527191);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            // GetSummary, UpdateRecord and RemoveRecord all bind their key under this parameter
            // name.
            database.AddParameter(command, ResourceStore.ResolveString(-415528579), dto.GetItemIndex());
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new ValidationFailedException(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                // An empty result gives NoDataLoadedError with a null exception, as in GetItem.
                if (!dr.Read()) {
                    return new ValidationFailedException(DatabaseErrorCode.NoDataLoadedError, null);
                }
                int id = (int)dr[ResourceStore.ResolveString(-415591841)];
                string name = (string)dr[ResourceStore.ResolveString(-415591833)];
                ItemSummary ad = new ItemSummary(true, null, id, name);
                return new ValidationFailedException(ad);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Updates the label of the record keyed by dto.GetCode(). Unlike UpdateItem, the label is
    /// bound as is, with no DBNull substitution.
    /// </summary>
    public PayDirectionResult UpdateRecord(TaggedNamedBlob dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528698);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415528579), dto.GetCode());
            database.AddParameter(command, ResourceStore.ResolveString(-415528561), dto.GetLabel());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new PayDirectionResult(DatabaseErrorCode.UpdateError, exception);
                }
                throw;
            }
            // As with the other updates, the row count is not checked before success is reported.
            return new PayDirectionResult(new DefaultItem());
        }
    }

    /// <summary>
    /// Uses the same insert-then-identity sequence as InsertItem, with a single label parameter,
    /// and returns the key in an IndexNode.
    /// </summary>
    public PayDirectionResult2 CreateRecord(CreateRequest dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528558);
        using (System.Data.Common.DbCommand dbCommand = database.CreateCommand(session, sqlText)) {
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415528561), dto.GetLabel());
            try {
                dbCommand.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new PayDirectionResult2(DatabaseErrorCode.InsertError, exception);
                }
                throw;
            }
            int identity = 0;
            string sqlIdentity = ResourceStore.ResolveString(-415516168);
            using (System.Data.Common.DbCommand commandIdentity = database.CreateCommand(session, sqlIdentity)) {
                try {
                    identity = System.Convert.ToInt32(commandIdentity.ExecuteScalar());
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        // The insert has already run when this error is returned.
                        return new PayDirectionResult2(DatabaseErrorCode.GetIdentityError, exception);
                    }
                    throw;
                }
            }
            return new PayDirectionResult2(new IndexNode(identity));
        }
    }

    /// <summary>
    /// Deletes the record keyed by dto.GetCount(), with the same error-text fallback as DeleteItem.
    /// Here the list holds two title/description pairs.
    /// </summary>
    public DeletedRecordException RemoveRecord(CountRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528833);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415528579), dto.GetCount());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (database.IsCriticalException(exception)) {
                    throw;
                }
                List<TextPair> ld = new List<TextPair>();
                TextPair field = new TextPair();
                // The first pair reuses DeleteItem's first description resource, but with a
                // different title.
                field.SetTitle(ResourceStore.ResolveString(-415528738));
                field.SetDescription(ResourceStore.ResolveString(-415544649));
                ld.Add(field);
                field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415528829));
                field.SetDescription(ResourceStore.ResolveString(-415529045));
                ld.Add(field);
                string errorCode = BuildDetailedErrorText(exception, ld);
                if (errorCode != null) {
                    return new DeletedRecordException(errorCode, exception);
                }
                if (!database.IsCriticalException(exception)) {
                    return new DeletedRecordException(DatabaseErrorCode.DeleteError, exception);
                }
                throw;
            }
            return new DeletedRecordException(new DefaultRecord());
        }
    }

    /// <summary>
    /// Reads all rows into CategoryNode3 items. The parentId, description and note columns may be
    /// NULL. The id, name and active columns are cast directly and must be present.
    /// </summary>
    public FmaGroupResponse SearchRecords(DataBlockRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528774);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new FmaGroupResponse(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                List<CategoryNode3> ld = new List<CategoryNode3>();
                while (dr.Read()) {
                    int id = (int)dr[ResourceStore.ResolveString(-415528033)];
                    string name = (string)dr[ResourceStore.ResolveString(-415591703)];
                    int? parentId;
                    if (dr[ResourceStore.ResolveString(-415528024)] == System.DBNull.Value) {
                        parentId = null;
                    } else {
                        parentId = (int?)dr[ResourceStore.ResolveString(-415528024)];
                    }
                    string description = null;
                    if (dr[ResourceStore.ResolveString(-415528011)] == System.DBNull.Value) {
                        description = null;
                    } else {
                        description = (string)dr[ResourceStore.ResolveString(-415528011)];
                    }
                    string note = null;
                    if (dr[ResourceStore.ResolveString(-415514675)] == System.DBNull.Value) {
                        note = null;
                    } else {
                        note = (string)dr[ResourceStore.ResolveString(-415514675)];
                    }
                    // The active flag is read in both list methods but not in GetDetail, which
                    // also omits the note.
                    bool active = (bool)dr[ResourceStore.ResolveString(-415514685)];
                    ld.Add(new CategoryNode3(id, name, parentId, description, note, active));
                }
                CategoryNode3[] la = new CategoryNode3[ld.Count];
                ld.CopyTo(la);
                return new FmaGroupResponse(la);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Single-row counterpart of SearchRecords, keyed by dto.GetVersion(). It maps the id, name,
    /// parentId and description columns into a DetailRecord3.
    /// </summary>
    public FmaGroupFault GetDetail(Chunk dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528356);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            // SaveItem, ClearItems and ModifyItem's optional count also bind under this parameter
            // name.
            database.AddParameter(command, ResourceStore.ResolveString(-415528296), dto.GetVersion());
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new FmaGroupFault(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                // When no row matches, the result is NoDataLoadedError rather than an empty
                // record.
                if (!dr.Read()) {
                    return new FmaGroupFault(DatabaseErrorCode.NoDataLoadedError, null);
                }
                int id = (int)dr[ResourceStore.ResolveString(-415528033)];
                string name = (string)dr[ResourceStore.ResolveString(-415591703)];
                int? parentId;
                if (dr[ResourceStore.ResolveString(-415528024)] == System.DBNull.Value) {
                    parentId = null;
                } else {
                    parentId = (int?)dr[ResourceStore.ResolveString(-415528024)];
                }
                string description = null;
                if (dr[ResourceStore.ResolveString(-415528011)] == System.DBNull.Value) {
                    description = null;
                } else {
                    description = (string)dr[ResourceStore.ResolveString(-415528011)];
                }
                DetailRecord3 ad = new DetailRecord3(true, null, id, name, parentId, description);
                return new FmaGroupFault(ad);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Follows UpdateItem's pattern: the format slot gets the extra fragment, and the note
    /// parameter is bound, only when dto.GetIsActive() is true. The id, name and parent id use
    /// different parameter names from UpdateItem's; only the note parameter name is shared.
    /// </summary>
    public FmaGroupSaveError SaveItem(ProfileRequest dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415528278);
        if (dto.GetIsActive()) {
            // UpdateItem and ModifyItem fill their format slot from this same fragment resource.
            sqlText = string.Format(sqlText, ResourceStore.ResolveString(-415514976));
        } else {
            sqlText = string.Format(sqlText, string.Empty);
        }
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415528296), dto.GetId());
            database.AddParameter(command, ResourceStore.ResolveString(-415525586), dto.GetName());
            // A missing parent id is bound as DBNull.Value, so the column is written as NULL.
            database.AddParameter(command, ResourceStore.ResolveString(-415525574), dto.GetParentId().HasValue ? (object)dto.GetParentId() : System.DBNull.Value);
            if (dto.GetIsActive()) {
                object note = dto.GetNote();
                database.AddParameter(command, ResourceStore.ResolveString(-415516291), note ?? System.DBNull.Value);
            }
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new FmaGroupSaveError(DatabaseErrorCode.UpdateError, exception);
                }
                throw;
            }
            return new FmaGroupSaveError(new BlankNode());
        }
    }

    /// <summary>
    /// Uses the insert-then-identity sequence of InsertItem, without a label parameter, and returns
    /// the new key in a CodeMessage2.
    /// </summary>
    public FmaGroupAddFailure AddItem(AddRequest dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415525440);
        using (System.Data.Common.DbCommand dbCommand = database.CreateCommand(session, sqlText)) {
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415525586), dto.GetName());
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415525574), dto.GetParentId().HasValue ? (object)dto.GetParentId() : System.DBNull.Value);
            object note = dto.GetNote();
            // The note is always bound on insert, with null becoming DBNull.Value.
            database.AddParameter(dbCommand, ResourceStore.ResolveString(-415516291), note ?? System.DBNull.Value);
            try {
                dbCommand.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (!database.IsCriticalException(exception)) {
                    return new FmaGroupAddFailure(DatabaseErrorCode.InsertError, exception);
                }
                throw;
            }
            int identity = 0;
            string sqlIdentity = ResourceStore.ResolveString(-415516168);
            using (System.Data.Common.DbCommand commandIdentity = database.CreateCommand(session, sqlIdentity)) {
                try {
                    identity = System.Convert.ToInt32(commandIdentity.ExecuteScalar());
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        // The inserted row already exists when this error result is returned.
                        return new FmaGroupAddFailure(DatabaseErrorCode.GetIdentityError, exception);
                    }
                    throw;
                }
            }
            return new FmaGroupAddFailure(new CodeMessage2(identity));
        }
    }

    /// <summary>
    /// Deletes by dto.GetId() with the same error-text fallback as DeleteItem and RemoveRecord.
    /// Here the description resource shared with those methods sits in the second pair, not the
    /// first.
    /// </summary>
    public FmaGroupResult ClearItems(ChannelRequest2 dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415525812);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415528296), dto.GetId());
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (database.IsCriticalException(exception)) {
                    throw;
                }
                List<TextPair> ld = new List<TextPair>();
                TextPair field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415525873));
                field.SetDescription(ResourceStore.ResolveString(-415525835));
                ld.Add(field);
                field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415525692));
                field.SetDescription(ResourceStore.ResolveString(-415544649));
                ld.Add(field);
                // A non-null text replaces DeleteError as the result's error code.
                string errorCode = BuildDetailedErrorText(exception, ld);
                if (errorCode != null) {
                    return new FmaGroupResult(errorCode, exception);
                }
                if (!database.IsCriticalException(exception)) {
                    return new FmaGroupResult(DatabaseErrorCode.DeleteError, exception);
                }
                throw;
            }
            return new FmaGroupResult(new PlaceholderRecord());
        }
    }

    /// <summary>
    /// Reads all rows into TableDefinition3 items of fourteen fields each. Only groupId, groupName,
    /// body and note are checked for NULL. Every other column, including width, height and depth,
    /// is cast directly, so a NULL there throws InvalidCastException once the finally has closed
    /// the reader.
    /// </summary>
    public ProductsException FetchProducts(ChunkBlob dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415525639);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new ProductsException(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                List<TableDefinition3> ld = new List<TableDefinition3>();
                while (dr.Read()) {
                    int id = (int)dr[ResourceStore.ResolveString(-415525259)];
                    string label = (string)dr[ResourceStore.ResolveString(-415591805)];
                    int? groupId;
                    // groupId reuses the column lookup that SearchRecords uses for its id, and
                    // groupName reuses the one for its name.
                    if (dr[ResourceStore.ResolveString(-415528033)] == System.DBNull.Value) {
                        groupId = null;
                    } else {
                        groupId = (int?)dr[ResourceStore.ResolveString(-415528033)];
                    }
                    string description = (string)dr[ResourceStore.ResolveString(-415591791)];
                    int width = (int)dr[ResourceStore.ResolveString(-415525367)];
                    int height = (int)dr[ResourceStore.ResolveString(-415525352)];
                    int depth = (int)dr[ResourceStore.ResolveString(-415544705)];
                    string groupName = null;
                    if (dr[ResourceStore.ResolveString(-415591703)] == System.DBNull.Value) {
                        groupName = null;
                    } else {
                        groupName = (string)dr[ResourceStore.ResolveString(-415591703)];
                    }
                    string code = (string)dr[ResourceStore.ResolveString(-415606668)];
                    string name = (string)dr[ResourceStore.ResolveString(-415593758)];
                    // The direction column is read with the same lookup that ListItems uses for
                    // its name.
                    string direction = (string)dr[ResourceStore.ResolveString(-415591833)];
                    string body = null;
                    if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value) {
                        body = null;
                    } else {
                        body = (string)dr[ResourceStore.ResolveString(-415611360)];
                    }
                    string note = null;
                    if (dr[ResourceStore.ResolveString(-415514675)] == System.DBNull.Value) {
                        note = null;
                    } else {
                        note = (string)dr[ResourceStore.ResolveString(-415514675)];
                    }
                    // The active flag is cast directly as a bool, so a NULL here throws rather
                    // than mapping to false.
                    bool active = (bool)dr[ResourceStore.ResolveString(-415514685)];
                    ld.Add(new TableDefinition3(id, label, groupId, description, width, height, depth, groupName, code, name, direction, body, note, active));
                }
                // An empty result produces a zero-length array, as in the other list reads.
                TableDefinition3[] la = new TableDefinition3[ld.Count];
                ld.CopyTo(la);
                return new ProductsException(la);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Single-row counterpart of FetchProducts, keyed by dto.GetValue(). It reads the same columns
    /// except note and active and builds a DetailedItemRecord.
    /// </summary>
    public TableFailure GetItemDetail(NumberedRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415525334);
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            // ModifyItem binds its sequence key under this same parameter name.
            database.AddParameter(command, ResourceStore.ResolveString(-415526521), dto.GetValue());
            System.Data.Common.DbDataReader dr = null;
            try {
                try {
                    dr = command.ExecuteReader();
                } catch (System.Exception exception) {
                    if (!database.IsCriticalException(exception)) {
                        return new TableFailure(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                    throw;
                }
                // A missing row returns NoDataLoadedError with no exception attached.
                if (!dr.Read()) {
                    return new TableFailure(DatabaseErrorCode.NoDataLoadedError, null);
                }
                int id = (int)dr[ResourceStore.ResolveString(-415525259)];
                string label = (string)dr[ResourceStore.ResolveString(-415591805)];
                int? groupId;
                if (dr[ResourceStore.ResolveString(-415528033)] == System.DBNull.Value) {
                    groupId = null;
                } else {
                    groupId = (int?)dr[ResourceStore.ResolveString(-415528033)];
                }
                string description = (string)dr[ResourceStore.ResolveString(-415591791)];
                int width = (int)dr[ResourceStore.ResolveString(-415525367)];
                int height = (int)dr[ResourceStore.ResolveString(-415525352)];
                int depth = (int)dr[ResourceStore.ResolveString(-415544705)];
                string groupName = null;
                if (dr[ResourceStore.ResolveString(-415591703)] == System.DBNull.Value) {
                    groupName = null;
                } else {
                    groupName = (string)dr[ResourceStore.ResolveString(-415591703)];
                }
                string code = (string)dr[ResourceStore.ResolveString(-415606668)];
                string name = (string)dr[ResourceStore.ResolveString(-415593758)];
                string direction = (string)dr[ResourceStore.ResolveString(-415591833)];
                string body = null;
                if (dr[ResourceStore.ResolveString(-415611360)] == System.DBNull.Value) {
                    body = null;
                } else {
                    body = (string)dr[ResourceStore.ResolveString(-415611360)];
                }
                DetailedItemRecord ad = new DetailedItemRecord(true, null, id, label, groupId, description, width, height, depth, groupName, code, name, direction, body);
                return new TableFailure(ad);
            } finally {
                if (dr != null) {
                    dr.Close();
                }
            }
        }
    }

    /// <summary>
    /// Updates the record keyed by dto.GetSequence(). It chooses the format fragment and the notes
    /// parameter by dto.IsEnabled(), the same way UpdateItem uses GetIsActive(). Non-critical
    /// failures go through BuildErrorText with one pair whose description comes from
    /// UiResources.GetFieldCaption(), falling back to UpdateError.
    /// </summary>
    public DuplicateKeyException3 ModifyItem(ExportRecord dto, ConnectionScope session) {
        string sqlText = ResourceStore.ResolveString(-415526508);
        if (dto.IsEnabled()) {
            sqlText = string.Format(sqlText, ResourceStore.ResolveString(-415514976));
        } else {
            sqlText = string.Format(sqlText, string.Empty);
        }
        using (System.Data.Common.DbCommand command = database.CreateCommand(session, sqlText)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415526521), dto.GetSequence());
            database.AddParameter(command, ResourceStore.ResolveString(-415526713), dto.GetLabel());
            // An optional count with no value binds DBNull.Value. Description, width, height and
            // depth are bound directly, with no NULL substitution.
            database.AddParameter(command, ResourceStore.ResolveString(-415528296), dto.GetOptionalCount().HasValue ? (object)dto.GetOptionalCount() : System.DBNull.Value);
            database.AddParameter(command, ResourceStore.ResolveString(-415526698), dto.GetDescription());
            database.AddParameter(command, ResourceStore.ResolveString(-415526683), dto.GetWidth());
            database.AddParameter(command, ResourceStore.ResolveString(-415526667), dto.GetHeight());
            database.AddParameter(command, ResourceStore.ResolveString(-415526784), dto.GetDepth());
            // A null tag becomes DBNull.Value; UpdateItem and InsertItem use this same parameter
            // name for their label.
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), dto.GetTag() == null ? System.DBNull.Value : (object)dto.GetTag());
            if (dto.IsEnabled()) {
                object notes = dto.GetNotes();
                database.AddParameter(command, ResourceStore.ResolveString(-415516291), notes ?? System.DBNull.Value);
            }
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception exception) {
                if (database.IsCriticalException(exception)) {
                    throw;
                }
                List<TextPair> ld = new List<TextPair>();
                TextPair field = new TextPair();
                field.SetTitle(ResourceStore.ResolveString(-415526740));
                // Unlike the delete methods, the description here comes from UiResources rather
                // than ResourceStore.
                field.SetDescription(UiResources.GetFieldCaption());
                ld.Add(field);
                // BuildErrorText is used here, not BuildDetailedErrorText. A non-null return
                // replaces UpdateError as the error code.
                string errorCode = BuildErrorText(exception, ld);
                if (errorCode != null) {
                    return new DuplicateKeyException3(errorCode, exception);
                }
                if (!database.IsCriticalException(exception)) {
                    return new DuplicateKeyException3(DatabaseErrorCode.UpdateError, exception);
                }
                throw;
            }
            // On success the result wraps a new EmptyResponse2, whether or not any row was
            // changed.
            return new DuplicateKeyException3(new EmptyResponse2());
        }
    }
}
