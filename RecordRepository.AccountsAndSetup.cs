/*
 * Reads and writes column definitions, folders and reports, and checks a database connection, all
 * through the shared DbHelper in the database field. Every data method follows the same path: it
 * resolves SQL text and parameter names from ResourceStore, creates a command on the caller's
 * ConnectionScope, binds values and executes. Errors are wrapped in a result object with a
 * DatabaseErrorCode, and only exceptions that IsCriticalException flags are rethrown. Reads close
 * their reader in a finally block, and inserts run a second command on the same scope to fetch the
 * new id. CheckConnection and CheckSource set the helper's connection string, which later commands
 * depend on.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// 種別と値の組をバイト列に変換します。
    /// </summary>
    /// <param name="values">種別と値の組</param>
    /// <returns>バイト列</returns>
    private static byte[] SerializeBlob(KindValue[] values)
    {
        // A null or empty array gives a zero-length array, never null, so UpdateCsvImport and
        // InsertCsvImport always bind a byte array for the items blob, even when there are no
        // pairs.
        if (values == null || values.Length == 0)
        {
            return new byte[0];
        }
        using (MemoryStream stream = new MemoryStream())
        {
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                foreach (KindValue value in values)
                {
                    // Each pair is written as its kind, a 4-byte little-endian Int32 (kind 2
                    // becomes 02 00 00 00), followed by the value in the BinaryWriter overload
                    // that matches GetValue's type. No count or separator is written, so the pairs
                    // are delimited only by these fixed encodings.
                    writer.Write((int)value.GetKind());
                    writer.Write(value.GetValue());
                }
                // Flushing the writer before ToArray makes sure every buffered byte has reached
                // the MemoryStream before it is copied out inside the using blocks.
                writer.Flush();
                stream.Flush();
                return stream.ToArray();
            }
        }
    }

    /// <summary>
    /// 列定義を1件取得します。
    /// </summary>
    public CsvImportResponse ReadCsvImport(BalanceRequest request, ConnectionScope scope)
    {
        // Loads one column definition whose key parameter is bound to request.GetId(). Only the
        // first row of the result is used.
        string sqlStr = ResourceStore.ResolveString(-415748772);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749075), request.GetId());
            DbDataReader reader = null;
            try
            {
                // The inner try covers only ExecuteReader, so only a failed execution maps to
                // GetDataReaderError. If it fails, reader stays null and the outer finally skips
                // Close.
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new CsvImportResponse(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                // An empty result returns NoDataLoadedError with a null exception rather than
                // throwing. Any rows after the first are ignored.
                if (!reader.Read())
                {
                    return new CsvImportResponse(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                }
                // id, title, sequence, code page, kind and the items blob are cast with no DBNull
                // check, so the query must return non-null values for them. A DBNull would raise
                // InvalidCastException, which is not wrapped in a result.
                int id = (int)reader[ResourceStore.ResolveString(-415751498)];
                string title = (string)reader[ResourceStore.ResolveString(-415592429)];
                int? code;
                if (reader[ResourceStore.ResolveString(-415750220)] == DBNull.Value)
                {
                    code = null;
                }
                else
                {
                    // Casting the boxed column value to int? succeeds only when it is a boxed
                    // Int32. For example, a 64-bit integer column would throw here.
                    code = (int?)reader[ResourceStore.ResolveString(-415750220)];
                }
                string description = null;
                if (reader[ResourceStore.ResolveString(-415592339)] == DBNull.Value)
                {
                    description = null;
                }
                else
                {
                    description = (string)reader[ResourceStore.ResolveString(-415592339)];
                }
                // Both branches assign caption, so its initial empty string never survives. It
                // ends as null or the column text.
                string caption = string.Empty;
                if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                {
                    caption = null;
                }
                else
                {
                    caption = (string)reader[ResourceStore.ResolveString(-415611360)];
                }
                int sequence = (int)reader[ResourceStore.ResolveString(-415604772)];
                string reference = null;
                // These optional columns use ToString instead of a cast, so any non-null column
                // type is accepted. For example, a numeric 12 becomes "12".
                if (reader[ResourceStore.ResolveString(-415735838)] != DBNull.Value)
                {
                    reference = reader[ResourceStore.ResolveString(-415735838)].ToString();
                }
                string label = null;
                if (reader[ResourceStore.ResolveString(-415735923)] != DBNull.Value)
                {
                    label = reader[ResourceStore.ResolveString(-415735923)].ToString();
                }
                string notes = null;
                if (reader[ResourceStore.ResolveString(-415622767)] != DBNull.Value)
                {
                    notes = reader[ResourceStore.ResolveString(-415622767)].ToString();
                }
                string owner = null;
                if (reader[ResourceStore.ResolveString(-415605694)] != DBNull.Value)
                {
                    owner = reader[ResourceStore.ResolveString(-415605694)].ToString();
                }
                // The column must hold an Int32. The number is turned into CodePage without
                // checking it against the enum's defined values.
                CodePage codePage = (CodePage)(int)reader[ResourceStore.ResolveString(-415735906)];
                string source = null;
                if (reader[ResourceStore.ResolveString(-415615351)] != DBNull.Value)
                {
                    source = reader[ResourceStore.ResolveString(-415615351)].ToString();
                }
                int kind = (int)reader[ResourceStore.ResolveString(-415751918)];
                // The raw blob bytes go to ParsePairs to rebuild the kind/value array.
                KindValue[] items = ParsePairs((byte[])reader[ResourceStore.ResolveString(-415749068)]);
                // The kind integer becomes CatalogKind with no range check.
                ColumnDefinition2 definition = new ColumnDefinition2(true, (string)null, id, title, code, description, caption, sequence, reference, label, notes, owner, codePage, source, (CatalogKind)kind, items);
                return new CsvImportResponse(definition);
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
    /// 列定義を更新します。
    /// </summary>
    public UpdateResult UpdateCsvImport(TransferRequest request, ConnectionScope scope)
    {
        // Updates the definition whose key parameter, with the same name ReadCsvImport uses, is
        // bound to request.GetId().
        string sqlStr = ResourceStore.ResolveString(-415748928);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749075), request.GetId());
            database.AddParameter(command, ResourceStore.ResolveString(-415748123), request.GetTitle());
            // An empty nullable becomes DBNull. Otherwise the boxed nullable carries its int
            // value.
            database.AddParameter(command, ResourceStore.ResolveString(-415751922), request.GetSelectedId().HasValue ? (object)request.GetSelectedId() : DBNull.Value);
            object description;
            // Description is converted from null to DBNull here, while the four optional strings
            // below go through ToDbValue.
            if (request.GetDescription() == null)
            {
                description = DBNull.Value;
            }
            else
            {
                description = request.GetDescription();
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), description);
            database.AddParameter(command, ResourceStore.ResolveString(-415737674), request.GetSequence());
            database.AddParameter(command, ResourceStore.ResolveString(-415736995), ToDbValue(request.GetReference()));
            database.AddParameter(command, ResourceStore.ResolveString(-415736983), ToDbValue(request.GetLabel()));
            database.AddParameter(command, ResourceStore.ResolveString(-415736965), ToDbValue(request.GetNotes()));
            database.AddParameter(command, ResourceStore.ResolveString(-415737084), ToDbValue(request.GetOwner()));
            database.AddParameter(command, ResourceStore.ResolveString(-415737066), (int)request.GetCategory());
            database.AddParameter(command, ResourceStore.ResolveString(-415737114), request.GetSource());
            // A null or empty items array is stored as a zero-length blob, not as NULL.
            database.AddParameter(command, ResourceStore.ResolveString(-415748210), SerializeBlob(request.GetItems()));
            try
            {
                // The affected-row count is discarded, so an id that matches no row still returns
                // a success result.
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Non-critical failures become UpdateError results. Critical ones propagate to the
                // caller unchanged.
                if (!database.IsCriticalException(ex))
                {
                    return new UpdateResult(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            return new UpdateResult(new EmptyContext());
        }
    }

    /// <summary>
    /// 列定義を登録し、採番されたIDを返します。
    /// </summary>
    public CsvImportException InsertCsvImport(DetailedRecord2 record, ConnectionScope scope)
    {
        // Binds the same fields as UpdateCsvImport without the key, and adds the status.
        string sqlStr = ResourceStore.ResolveString(-415748197);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415748123), record.GetTitle());
            database.AddParameter(command, ResourceStore.ResolveString(-415751922), record.GetCode().HasValue ? (object)record.GetCode() : DBNull.Value);
            object description;
            if (record.GetDescription() == null)
            {
                description = DBNull.Value;
            }
            else
            {
                description = record.GetDescription();
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), description);
            database.AddParameter(command, ResourceStore.ResolveString(-415737674), record.GetSequence());
            database.AddParameter(command, ResourceStore.ResolveString(-415736995), ToDbValue(record.GetReference()));
            database.AddParameter(command, ResourceStore.ResolveString(-415736983), ToDbValue(record.GetLabel()));
            database.AddParameter(command, ResourceStore.ResolveString(-415736965), ToDbValue(record.GetNotes()));
            database.AddParameter(command, ResourceStore.ResolveString(-415737084), ToDbValue(record.GetOwner()));
            database.AddParameter(command, ResourceStore.ResolveString(-415737066), (int)record.GetCategory());
            database.AddParameter(command, ResourceStore.ResolveString(-415737114), record.GetSource());
            // Status and category enums are bound as their underlying int values.
            database.AddParameter(command, ResourceStore.ResolveString(-415750226), (int)record.GetStatus());
            database.AddParameter(command, ResourceStore.ResolveString(-415748210), SerializeBlob(record.GetItems()));
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new CsvImportException(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            // Only reached after the insert succeeded. The second command runs on the same scope,
            // so it sees the connection the insert just used.
            int id = 0;
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    // Convert.ToInt32 accepts any convertible scalar, so a decimal 15 becomes 15.
                    // A null scalar gives 0.
                    id = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        // The insert has already executed at this point, so a GetIdentityError
                        // result does not mean no row was written.
                        return new CsvImportException(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            return new CsvImportException(new IdValue(id));
        }
    }

    /// <summary>
    /// 列定義を削除します。
    /// </summary>
    public RecordErrorResult DeleteCsvImport(IndexedRecord2 record, ConnectionScope scope)
    {
        // Deletes by record.GetIndex(). The row count is ignored, so deleting an id that does not
        // exist still reports success.
        string sqlStr = ResourceStore.ResolveString(-415749811);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749075), record.GetIndex());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new RecordErrorResult(DatabaseErrorCode.DeleteError, ex);
                }
                throw;
            }
            return new RecordErrorResult(new ImportRecord());
        }
    }

    /// <summary>
    /// フォルダ一覧を取得します。
    /// </summary>
    public GroupViewError ReadCompanyGroupList(BinaryPacket request, ConnectionScope scope)
    {
        // Lists all folders with no parameters. Each row becomes one Folder.
        string sqlStr = ResourceStore.ResolveString(-415749868);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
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
                        return new GroupViewError(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<Folder> items = new List<Folder>();
                int id;
                string name;
                int? parentId;
                string path, comment;
                // The loop variables are declared once outside the loop. Each row assigns every
                // one of them, with DBNull columns becoming null.
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415750045)];
                    name = (string)reader[ResourceStore.ResolveString(-415591288)];
                    if (reader[ResourceStore.ResolveString(-415750136)] == DBNull.Value)
                    {
                        parentId = null;
                    }
                    else
                    {
                        parentId = (int?)reader[ResourceStore.ResolveString(-415750136)];
                    }
                    path = null;
                    if (reader[ResourceStore.ResolveString(-415750127)] == DBNull.Value)
                    {
                        path = null;
                    }
                    else
                    {
                        path = (string)reader[ResourceStore.ResolveString(-415750127)];
                    }
                    comment = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value)
                    {
                        comment = null;
                    }
                    else
                    {
                        comment = (string)reader[ResourceStore.ResolveString(-415514675)];
                    }
                    items.Add(new Folder(id, name, parentId, path, comment));
                }
                // The list is copied into an array of exactly the row count. Zero rows give an
                // empty array and a success result, unlike the single-row reads, which report
                // NoDataLoadedError.
                Folder[] returnItems = new Folder[items.Count];
                items.CopyTo(returnItems);
                return new GroupViewError(returnItems);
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
    /// フォルダを1件取得します。
    /// </summary>
    public OperationFailure ReadCompanyGroup(CountRecord2 request, ConnectionScope scope)
    {
        // Reads one folder keyed by request.GetCount(). It uses the same id, name, parent and path
        // columns as the list query, but does not read the comment column.
        string sqlStr = ResourceStore.ResolveString(-415750092);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749364), request.GetCount());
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
                        return new OperationFailure(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                if (!reader.Read())
                {
                    return new OperationFailure(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                }
                int id = (int)reader[ResourceStore.ResolveString(-415750045)];
                string name = (string)reader[ResourceStore.ResolveString(-415591288)];
                int? parentId;
                if (reader[ResourceStore.ResolveString(-415750136)] == DBNull.Value)
                {
                    parentId = null;
                }
                else
                {
                    parentId = (int?)reader[ResourceStore.ResolveString(-415750136)];
                }
                string path = null;
                if (reader[ResourceStore.ResolveString(-415750127)] == DBNull.Value)
                {
                    path = null;
                }
                else
                {
                    path = (string)reader[ResourceStore.ResolveString(-415750127)];
                }
                ItemDescriptor descriptor = new ItemDescriptor(true, (string)null, id, name, parentId, path);
                return new OperationFailure(descriptor);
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
    /// フォルダを更新します。
    /// </summary>
    public CompanyGroupSaveException SaveCompanyGroup(SerializableEntry entry, ConnectionScope scope)
    {
        // The resolved SQL contains a format placeholder. When GetIsLocked() is true, a resolved
        // fragment is inserted there; otherwise the placeholder is filled with an empty string.
        string sqlStr = ResourceStore.ResolveString(-415749350);
        if (entry.GetIsLocked())
        {
            sqlStr = string.Format(sqlStr, ResourceStore.ResolveString(-415514976));
        }
        else
        {
            sqlStr = string.Format(sqlStr, string.Empty);
        }
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            // GetRevision9() is bound under the same parameter name that ReadCompanyGroup and
            // DeleteCompanyGroup use for the folder key.
            database.AddParameter(command, ResourceStore.ResolveString(-415749364), entry.GetRevision9());
            database.AddParameter(command, ResourceStore.ResolveString(-415749213), entry.GetName());
            database.AddParameter(command, ResourceStore.ResolveString(-415749557), entry.GetOptionalCode().HasValue ? (object)entry.GetOptionalCode() : DBNull.Value);
            // The comment parameter is added only when the fragment was inserted, keeping the SQL
            // text and its parameters paired. Changing one side requires changing the other.
            if (entry.GetIsLocked())
            {
                object comment = entry.GetComment();
                if (comment == null)
                {
                    comment = DBNull.Value;
                }
                database.AddParameter(command, ResourceStore.ResolveString(-415516291), comment);
            }
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new CompanyGroupSaveException(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            return new CompanyGroupSaveException(new BasicRecord());
        }
    }

    /// <summary>
    /// フォルダを登録し、採番されたIDを返します。
    /// </summary>
    public CompanyGroupException InsertCompanyGroup(OutgoingRequest8 request, ConnectionScope scope)
    {
        // Unlike SaveCompanyGroup, the insert always binds the comment parameter, with a null
        // comment sent as DBNull.
        string sqlStr = ResourceStore.ResolveString(-415749523);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749213), request.GetName());
            database.AddParameter(command, ResourceStore.ResolveString(-415749557), request.GetOptionalCode().HasValue ? (object)request.GetOptionalCode() : DBNull.Value);
            object comment = request.GetComment();
            if (comment == null)
            {
                comment = DBNull.Value;
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415516291), comment);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new CompanyGroupException(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            int id = 0;
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    // This uses the same second-command id retrieval as InsertCsvImport. The
                    // resulting id is wrapped in a CompanyGroup.
                    id = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new CompanyGroupException(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            return new CompanyGroupException(new CompanyGroup(id));
        }
    }

    /// <summary>
    /// フォルダを削除します。
    /// 参照されている場合は原因を示すメッセージを返します。
    /// </summary>
    public CompanyGroupDeleteFault DeleteCompanyGroup(SequencedMessage2 message, ConnectionScope scope)
    {
        // Deletes the folder keyed by message.GetSequence(). A failure may come back as a
        // descriptive message instead of a bare error code.
        string sqlStr = ResourceStore.ResolveString(-415749403);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415749364), message.GetSequence());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown before any message is built.
                if (database.IsCriticalException(ex))
                {
                    throw;
                }
                // Two title/description pairs are built fresh on each failure and passed, in this
                // order, with the exception to BuildDetailedErrorText.
                List<TextPair> constraints = new List<TextPair>();
                TextPair folderConstraint = new TextPair();
                folderConstraint.SetTitle(ResourceStore.ResolveString(-415749456));
                folderConstraint.SetDescription(ResourceStore.ResolveString(-415746802));
                constraints.Add(folderConstraint);
                TextPair reportConstraint = new TextPair();
                reportConstraint.SetTitle(ResourceStore.ResolveString(-415746791));
                reportConstraint.SetDescription(ResourceStore.ResolveString(-415611229));
                constraints.Add(reportConstraint);
                string errorText = BuildDetailedErrorText(ex, constraints);
                // When BuildDetailedErrorText returns text, the fault carries that text. When it
                // returns null, the fault falls back to the generic DeleteError code.
                if (errorText != null)
                {
                    return new CompanyGroupDeleteFault(errorText, ex);
                }
                return new CompanyGroupDeleteFault(DatabaseErrorCode.DeleteError, ex);
            }
            return new CompanyGroupDeleteFault(new BaseMarker());
        }
    }

    /// <summary>
    /// レポート一覧を取得します。
    /// </summary>
    public TableResult5 ReadCompanyList(EntryListRequest request, ConnectionScope scope)
    {
        // Lists reports. The folder id and folder name are read under the same resolved column
        // names that the folder reads use for their own id and name.
        string sqlStr = ResourceStore.ResolveString(-415746594);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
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
                        return new TableResult5(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<ColumnDefinition> items = new List<ColumnDefinition>();
                int id;
                string name;
                int? folderId;
                string folderName, caption, comment;
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415747034)];
                    name = (string)reader[ResourceStore.ResolveString(-415591238)];
                    if (reader[ResourceStore.ResolveString(-415750045)] == DBNull.Value)
                    {
                        folderId = null;
                    }
                    else
                    {
                        folderId = (int?)reader[ResourceStore.ResolveString(-415750045)];
                    }
                    folderName = null;
                    if (reader[ResourceStore.ResolveString(-415591288)] == DBNull.Value)
                    {
                        folderName = null;
                    }
                    else
                    {
                        folderName = (string)reader[ResourceStore.ResolveString(-415591288)];
                    }
                    caption = null;
                    if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                    {
                        caption = null;
                    }
                    else
                    {
                        caption = (string)reader[ResourceStore.ResolveString(-415611360)];
                    }
                    comment = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value)
                    {
                        comment = null;
                    }
                    else
                    {
                        comment = (string)reader[ResourceStore.ResolveString(-415514675)];
                    }
                    items.Add(new ColumnDefinition(id, name, folderId, folderName, caption, comment));
                }
                ColumnDefinition[] returnItems = new ColumnDefinition[items.Count];
                items.CopyTo(returnItems);
                return new TableResult5(returnItems);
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
    /// レポートを1件取得します。
    /// </summary>
    public EditException ReadCompany(DeleteRequest2 request, ConnectionScope scope)
    {
        // Reads one report keyed by request.GetRecordId(). Only the first row is used.
        string sqlStr = ResourceStore.ResolveString(-415747018);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415746104), request.GetRecordId());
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
                        return new EditException(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                if (!reader.Read())
                {
                    return new EditException(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                }
                int id = (int)reader[ResourceStore.ResolveString(-415747034)];
                string name = (string)reader[ResourceStore.ResolveString(-415591238)];
                int? folderId;
                if (reader[ResourceStore.ResolveString(-415750045)] == DBNull.Value)
                {
                    folderId = null;
                }
                else
                {
                    folderId = (int?)reader[ResourceStore.ResolveString(-415750045)];
                }
                string folderName = null;
                if (reader[ResourceStore.ResolveString(-415591288)] == DBNull.Value)
                {
                    folderName = null;
                }
                else
                {
                    folderName = (string)reader[ResourceStore.ResolveString(-415591288)];
                }
                string caption = null;
                if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                {
                    caption = null;
                }
                else
                {
                    caption = (string)reader[ResourceStore.ResolveString(-415611360)];
                }
                // Notes, sequence, reference and the locked flag are cast directly, so those
                // columns must be non-null. The payload is passed as null, so this single read
                // never loads the blob.
                string notes = (string)reader[ResourceStore.ResolveString(-415624219)];
                int sequence = (int)reader[ResourceStore.ResolveString(-415513933)];
                string reference = (string)reader[ResourceStore.ResolveString(-415746087)];
                bool isLocked = (bool)reader[ResourceStore.ResolveString(-415746074)];
                EntryData entry = new EntryData(true, (string)null, id, name, folderId, folderName, caption, notes, sequence, reference, (byte[])null, isLocked);
                return new EditException(entry);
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
    /// 全レポートを内容付きで取得します。
    /// </summary>
    public ItemsResult ReadAllItems(ConnectionScope scope)
    {
        // Returns every report with the same columns as ReadCompany plus the payload bytes. All
        // rows are held in memory before the array is returned.
        string sqlStr = ResourceStore.ResolveString(-415746062);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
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
                        return new ItemsResult(DatabaseErrorCode.GetDataReaderError, ex);
                    }
                    throw;
                }
                List<EntryData> items = new List<EntryData>();
                int id;
                string name;
                int? folderId;
                string folderName, caption, notes;
                int sequence;
                string reference;
                bool isLocked;
                byte[] payload;
                while (reader.Read())
                {
                    id = (int)reader[ResourceStore.ResolveString(-415747034)];
                    name = (string)reader[ResourceStore.ResolveString(-415591238)];
                    if (reader[ResourceStore.ResolveString(-415750045)] == DBNull.Value)
                    {
                        folderId = null;
                    }
                    else
                    {
                        folderId = (int?)reader[ResourceStore.ResolveString(-415750045)];
                    }
                    folderName = null;
                    if (reader[ResourceStore.ResolveString(-415591288)] == DBNull.Value)
                    {
                        folderName = null;
                    }
                    else
                    {
                        folderName = (string)reader[ResourceStore.ResolveString(-415591288)];
                    }
                    caption = null;
                    if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                    {
                        caption = null;
                    }
                    else
                    {
                        caption = (string)reader[ResourceStore.ResolveString(-415611360)];
                    }
                    notes = (string)reader[ResourceStore.ResolveString(-415624219)];
                    sequence = (int)reader[ResourceStore.ResolveString(-415513933)];
                    reference = (string)reader[ResourceStore.ResolveString(-415746087)];
                    isLocked = (bool)reader[ResourceStore.ResolveString(-415746074)];
                    // The payload cast has no DBNull check, so each row must carry a blob value.
                    payload = (byte[])reader[ResourceStore.ResolveString(-415746413)];
                    items.Add(new EntryData(true, (string)null, id, name, folderId, folderName, caption, notes, sequence, reference, payload, isLocked));
                }
                EntryData[] returnItems = new EntryData[items.Count];
                items.CopyTo(returnItems);
                return new ItemsResult(returnItems);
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
    /// レポートを更新します。
    /// </summary>
    public EntityErrorResult SaveCompany(ExtendedRecord3 record, ConnectionScope scope)
    {
        // Uses the same placeholder mechanism as SaveCompanyGroup, with the same resolved
        // fragment, chosen here by record.GetIsActive().
        string sqlStr = ResourceStore.ResolveString(-415746380);
        if (record.GetIsActive())
        {
            sqlStr = string.Format(sqlStr, ResourceStore.ResolveString(-415514976));
        }
        else
        {
            sqlStr = string.Format(sqlStr, string.Empty);
        }
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415746104), record.GetCode());
            database.AddParameter(command, ResourceStore.ResolveString(-415747701), record.GetTitle());
            // The rank is bound under the parameter name that the folder methods use for their
            // key, with an empty value sent as DBNull.
            database.AddParameter(command, ResourceStore.ResolveString(-415749364), record.GetRank().HasValue ? (object)record.GetRank() : DBNull.Value);
            object label;
            if (record.GetLabel() == null)
            {
                label = DBNull.Value;
            }
            else
            {
                label = record.GetLabel();
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), label);
            // The description parameter is bound only when the fragment was inserted, so it always
            // matches the chosen SQL text.
            if (record.GetIsActive())
            {
                object description = record.GetDescription();
                if (description == null)
                {
                    description = DBNull.Value;
                }
                database.AddParameter(command, ResourceStore.ResolveString(-415516291), description);
            }
            // These values are bound as returned, with no null-to-DBNull step.
            database.AddParameter(command, ResourceStore.ResolveString(-415747690), record.GetNotes());
            database.AddParameter(command, ResourceStore.ResolveString(-415747677), record.GetSequence());
            database.AddParameter(command, ResourceStore.ResolveString(-415748019), record.GetReference());
            database.AddParameter(command, ResourceStore.ResolveString(-415748005), record.GetPayload2());
            database.AddParameter(command, ResourceStore.ResolveString(-415747971), record.GetIsLocked());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new EntityErrorResult(DatabaseErrorCode.UpdateError, ex);
                }
                throw;
            }
            return new EntityErrorResult(new ItemTarget());
        }
    }

    /// <summary>
    /// レポートを登録し、採番されたIDを返します。
    /// </summary>
    public CreateResult InsertCompany(ContactRecord record, ConnectionScope scope)
    {
        // Like InsertCompanyGroup, this always binds the description parameter, with null sent as
        // DBNull.
        string sqlStr = ResourceStore.ResolveString(-415748086);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415747701), record.GetTitle());
            database.AddParameter(command, ResourceStore.ResolveString(-415749364), record.GetPriority().HasValue ? (object)record.GetPriority() : DBNull.Value);
            object category;
            if (record.GetCategory() == null)
            {
                category = DBNull.Value;
            }
            else
            {
                category = record.GetCategory();
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415529530), category);
            object description = record.GetDescription();
            if (description == null)
            {
                description = DBNull.Value;
            }
            database.AddParameter(command, ResourceStore.ResolveString(-415516291), description);
            database.AddParameter(command, ResourceStore.ResolveString(-415747690), record.GetCode());
            database.AddParameter(command, ResourceStore.ResolveString(-415747677), record.GetSequence());
            database.AddParameter(command, ResourceStore.ResolveString(-415748019), record.GetNotes());
            database.AddParameter(command, ResourceStore.ResolveString(-415748005), record.GetAttachment());
            database.AddParameter(command, ResourceStore.ResolveString(-415747971), record.GetIsActive());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new CreateResult(DatabaseErrorCode.InsertError, ex);
                }
                throw;
            }
            int id = 0;
            string identitySql = ResourceStore.ResolveString(-415516168);
            using (DbCommand identityCommand = database.CreateCommand(scope, identitySql))
            {
                try
                {
                    // The id comes from the same second-command lookup used by the other inserts
                    // and is wrapped in a CreatedReport.
                    id = Convert.ToInt32(identityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                    {
                        return new CreateResult(DatabaseErrorCode.GetIdentityError, ex);
                    }
                    throw;
                }
            }
            return new CreateResult(new CreatedReport(id));
        }
    }

    /// <summary>
    /// レポートを削除します。
    /// </summary>
    public DeleteBlockedException DeleteCompany(CountedRecord2 record, ConnectionScope scope)
    {
        // Unlike DeleteCompanyGroup, this builds no detailed message. Any non-critical failure
        // becomes DeleteError.
        string sqlStr = ResourceStore.ResolveString(-415747228);
        using (DbCommand command = database.CreateCommand(scope, sqlStr))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415746104), record.GetCount());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                {
                    return new DeleteBlockedException(DatabaseErrorCode.DeleteError, ex);
                }
                throw;
            }
            return new DeleteBlockedException(new BasicRecord2());
        }
    }

    /// <summary>
    /// インスタンスを作成します。
    /// </summary>
    /// <param name="database">DBヘルパー</param>
    /// <returns>インスタンス</returns>
    public static RecordRepository Create(DbHelper database)
    {
        // Only calls the constructor with the given helper.
        return new RecordRepository(database);
    }

    /// <summary>
    /// 初期化処理を実行します。
    /// </summary>
    public SourceException CheckSource(SerializedBlob blob)
    {
        // Passes null to SetConnectionString and reports NoError without opening a connection or
        // running any command.
        database.SetConnectionString(null);
        return new SourceException(DatabaseErrorCode.NoError, (Exception)null);
    }

    /// <summary>
    /// エラー原因を文字列で取得
    /// </summary>
    /// <param name="ex">例外</param>
    /// <returns>エラー原因文字列</returns>
    public string FormatError(Exception ex)
    {
        // Turning the exception into text is left entirely to the database helper.
        return database.GetErrorReason(ex);
    }

    /// <summary>
    /// 接続テスト
    /// </summary>
    /// <param name="request">接続情報</param>
    /// <returns>実行結果</returns>
    public SourceException CheckConnection(ConnectionCheckRequest request)
    {
        // The connection string is stored on the shared helper before the open is attempted. It
        // stays in effect for later commands on this repository even if the check fails.
        database.SetConnectionString(request.GetConnectionString());
        using (DbConnection connection = database.CreateConnection())
        {
            try
            {
                database.OpenConnection(connection);
            }
            catch (Exception ex)
            {
                // A missing database is reported separately from other open failures. The result
                // carries DataSource.NotFound, a resolved message, the numbers 3 and 0, and the
                // values from GetDatabaseName and the two required-version getters.
                if (!database.IsCriticalException(ex))
                {
                    if (database.IsDatabaseNotFound(ex))
                    {
                        return new SourceException(DataSource.NotFound, ResourceStore.ResolveString(-415747285), 3, 0, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
                    }
                    return new SourceException(DatabaseErrorCode.OpenConnectionError, ex);
                }
                throw;
            }
            string sqlStr = ResourceStore.ResolveString(-415747267);
            // The command runs on the connection just opened, wrapped in a new ConnectionScope
            // with null as its second argument, rather than on a caller's scope.
            using (DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sqlStr))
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
                            return new SourceException(DatabaseErrorCode.GetDataReaderError, ex);
                        }
                        throw;
                    }
                    // Every row is read and discarded, so the check covers both executing the
                    // query and reading its full result.
                    while (reader.Read())
                    {
                    }
                }
                finally
                {
                    if (reader != null)
                    {
                        reader.Close();
                    }
                }
                // This is reached only after the finally block has closed the reader. The version
                // check runs on the same open connection, and its result becomes the method's
                // result before the connection is disposed.
                return ReadDatabaseVersion(connection);
            }
        }
    }
}
