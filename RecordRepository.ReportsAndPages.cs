/*
 * Reads and writes the records behind IReportingService through a shared `database` helper, with
 * every statement text and column or parameter name looked up from ResourceStore by an integer
 * key. Each method takes the caller's ConnectionScope, creates one command on it, binds the
 * request's values, and then reads rows into model objects or runs a non-query. It returns a
 * result object that holds either the data or a DatabaseErrorCode with the caught exception. Any
 * exception that database.IsCriticalException flags is rethrown instead of being wrapped. The
 * three insert methods run a second command on the same scope right after the insert to fetch the
 * generated id. The two reference-checking deletes first offer the failure to
 * BuildDetailedErrorText.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{

    /// <summary>
    /// Builds one ProfileEntry per returned row and wraps the array in a TableReportResult. Zero
    /// rows give an empty array, not an error code.
    /// </summary>
    public TableReportResult SelectAll(FlaggedRecord2 request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415743776);
        // Declared before the using block so the later finally can close it. If ExecuteReader
        // fails, the catch returns before that finally is reached.
        DbDataReader objDataReader = null;

        // The using disposes the command on every exit path, including the early error returns and
        // the return from inside the read loop's try.
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The request's flag is the only value bound to this statement.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415742768), request.IsFlagged());
            // database.IsCriticalException decides whether a failure propagates. When it returns
            // true, "throw;" rethrows with the original stack. Otherwise the failure becomes an
            // error code in the result.
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                // Only failures that are not critical reach this line. The exception goes back to
                // the caller inside the result rather than being thrown.
                return new TableReportResult(DatabaseErrorCode.GetDataReaderError, ex);
            }
            // The rows are collected in a list because the row count is only known after the
            // reader is exhausted.
            List<ProfileEntry> objEntryList = new List<ProfileEntry>();

            // These locals are declared once and reassigned on every row. Each of them is written
            // on each pass before it is used, so no value carries over from the previous row.
            int intId;
            string strName;
            int? intSortOrder;
            string strDescription;
            string strNote;
            bool blnIsActive;
            // This try has a finally but no catch. A failed cast or a failed Read inside it
            // propagates to the caller instead of becoming an error code, and the reader is still
            // closed.
            try
            {
                while (objDataReader.Read())
                {
                    // The direct casts require the column to be non-null and of exactly that CLR
                    // type. A DBNull or an int64 here throws InvalidCastException.
                    intId = (int)objDataReader[ResourceStore.ResolveString(-415743012)];
                    strName = (string)objDataReader[ResourceStore.ResolveString(-415625483)];
                    // A nullable column is tested against DBNull.Value before casting. For
                    // example, a DBNull cell gives null and a cell holding 7 gives 7.
                    if (objDataReader[ResourceStore.ResolveString(-415742751)] == DBNull.Value) { intSortOrder = null; }
                    else { intSortOrder = (int?)objDataReader[ResourceStore.ResolveString(-415742751)]; }
                    // Description and note follow the same pattern: DBNull becomes a null string,
                    // and any other value is cast to string.
                    if (objDataReader[ResourceStore.ResolveString(-415538183)] == DBNull.Value) { strDescription = null; }
                    else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415538183)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415611360)] == DBNull.Value) { strNote = null; }
                    else { strNote = (string)objDataReader[ResourceStore.ResolveString(-415611360)]; }
                    // The active flag is cast directly, so the column must never hold DBNull.
                    blnIsActive = (bool)objDataReader[ResourceStore.ResolveString(-415514685)];
                    objEntryList.Add(new ProfileEntry(intId, strName, intSortOrder, strDescription, strNote, blnIsActive));
                }
                // Copying into an array of exactly Count elements gives the result a fixed-size
                // snapshot. With no rows, this is a zero-length array.
                ProfileEntry[] aprmEntries = new ProfileEntry[objEntryList.Count];
                objEntryList.CopyTo(aprmEntries);
                // Returning from inside the try still runs the finally, so the reader is closed
                // before the command's using block disposes the command.
                return new TableReportResult(aprmEntries);
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Looks up a single row by the request's sequence value and returns it as a ComplexInfo
    /// wrapped in a ReportEditFailure.
    /// </summary>
    public ReportEditFailure EditReport(SequencedRecord request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415743021);
        DbDataReader objDataReader = null;

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The sequence value is bound under the same parameter key that UpdateRecord and
            // DeleteRecord use for their identifying value.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415743431), request.GetSequence());
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new ReportEditFailure(DatabaseErrorCode.GetDataReaderError, ex);
            }
            try
            {
                // An empty result set is reported as NoDataLoadedError with a null exception. The
                // cast keeps the call on the (code, Exception) constructor. Only the first row is
                // read, and any further rows are ignored.
                if (!objDataReader.Read()) { return new ReportEditFailure(DatabaseErrorCode.NoDataLoadedError, (Exception)null); }

                // The id and name columns are cast directly and must not be DBNull.
                int intId = (int)objDataReader[ResourceStore.ResolveString(-415743012)];
                string strName = (string)objDataReader[ResourceStore.ResolveString(-415625483)];
                int? intSortOrder;
                if (objDataReader[ResourceStore.ResolveString(-415742751)] == DBNull.Value) { intSortOrder = null; }
                else { intSortOrder = (int?)objDataReader[ResourceStore.ResolveString(-415742751)]; }
                string strDescription;
                if (objDataReader[ResourceStore.ResolveString(-415538183)] == DBNull.Value) { strDescription = null; }
                else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415538183)]; }
                string strNote;
                if (objDataReader[ResourceStore.ResolveString(-415611360)] == DBNull.Value) { strNote = null; }
                else { strNote = (string)objDataReader[ResourceStore.ResolveString(-415611360)]; }
                // Every found row is returned with the same leading true and null arguments. Only
                // the column values differ between calls.
                return new ReportEditFailure(new ComplexInfo(true, null, intId, strName, intSortOrder, strDescription, strNote));
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Runs an update bound to the request's report id, name, optional sort order and optional
    /// description.
    /// </summary>
    public ReportError UpdateRecord(TransferRequest3 request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415743287);
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415743431), request.GetReportId());
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740599), request.GetName());
            // A missing sort order is sent as DBNull.Value and a present one as its boxed value.
            // For example, null sends DBNull.Value, and 3 sends 3.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415742080), request.GetSortOrder().HasValue == true ? (object)request.GetSortOrder() : DBNull.Value);
            // The cast to object lets ?? combine a string with DBNull.Value, which otherwise share
            // no common type. A null description becomes DBNull.Value.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415529530), (object)request.GetDescription() ?? DBNull.Value);
            try
            {
                // The affected-row count is discarded, so an update that matches no rows is still
                // reported as success.
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new ReportError(DatabaseErrorCode.UpdateError, ex);
            }
            // Success carries a new Contact instead of an error code.
            return new ReportError(new Contact());
        }
    }

    /// <summary>
    /// Inserts a row from the request and then returns the id the database generated for it.
    /// </summary>
    public ReportInsertError InsertRecord(ConfigRequest2 request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415740581);
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740599), request.GetName());
            // The template id goes to the same parameter key that UpdateRecord uses for sort
            // order. A null template id becomes DBNull.Value.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415742080), request.GetTemplateId().HasValue == true ? (object)request.GetTemplateId() : DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415529530), (object)request.GetDescription() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415742768), request.IsFlagged());

            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                // If the insert fails, the method returns here and the id query never runs.
                return new ReportInsertError(DatabaseErrorCode.InsertError, ex);
            }

            // Stays 0 only until the scalar result overwrites it. Every path that leaves this
            // method after this point either assigns it or returns an error.
            int intResult = 0;
            //  Get id generated by insert.
            string strIdSql = ResourceStore.ResolveString(-415516168);
            // The id query is a separate command created on the same ConnectionScope immediately
            // after the insert. Keeping it adjacent and on that scope is what ties the returned
            // number to this insert.
            using (DbCommand objCommand2 = database.CreateCommand(connectionScope, strIdSql))
            {
                try
                {
                    // Convert.ToInt32 accepts integer and decimal scalars. A null scalar converts
                    // to 0. A DBNull value or an out-of-range number throws, and that exception is
                    // handled by the catch below.
                    intResult = Convert.ToInt32(objCommand2.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex) == true) { throw; }
                    // The insert has already executed when this line runs, so GetIdentityError
                    // does not mean that no row was written.
                    return new ReportInsertError(DatabaseErrorCode.GetIdentityError, ex);
                }
            }
            // On success, the new id is wrapped in a RowIndexTag.
            return new ReportInsertError(new RowIndexTag(intResult));
        }
    }

    /// <summary>
    /// Executes a delete bound to the request's chunk index.
    /// </summary>
    public DeleteResult2 DeleteRecord(ChunkRecord request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415740458);
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415743431), request.GetChunkIndex());
            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new DeleteResult2(DatabaseErrorCode.DeleteError, ex);
            }
            // As with the update methods, success is reported whatever the number of affected
            // rows.
            return new DeleteResult2(new DeleteSuccess2());
        }
    }

    /// <summary>
    /// Reads every row of a parameterless query into ReportNode objects.
    /// </summary>
    public CategoryResult FetchCategory(BaseMessage request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415740519);
        DbDataReader objDataReader = null;

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // No parameters are bound before this query runs.
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new CategoryResult(DatabaseErrorCode.GetDataReaderError, ex);
            }
            // These are the same collection and per-row locals as in SelectAll, but this method
            // reads a different set of column keys. The active-flag key is the only one shared.
            List<ReportNode> objNodeList = new List<ReportNode>();

            int intId;
            string strName;
            int? intSortOrder;
            string strDescription;
            string strNote;
            bool blnIsActive;
            try
            {
                while (objDataReader.Read())
                {
                    // The id and name columns must be non-null, because they are cast directly.
                    intId = (int)objDataReader[ResourceStore.ResolveString(-415740679)];
                    strName = (string)objDataReader[ResourceStore.ResolveString(-415592757)];
                    if (objDataReader[ResourceStore.ResolveString(-415740794)] == DBNull.Value) { intSortOrder = null; }
                    else { intSortOrder = (int?)objDataReader[ResourceStore.ResolveString(-415740794)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415740753)] == DBNull.Value) { strDescription = null; }
                    else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415740753)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415514675)] == DBNull.Value) { strNote = null; }
                    else { strNote = (string)objDataReader[ResourceStore.ResolveString(-415514675)]; }
                    blnIsActive = (bool)objDataReader[ResourceStore.ResolveString(-415514685)];
                    objNodeList.Add(new ReportNode(intId, strName, intSortOrder, strDescription, strNote, blnIsActive));
                }
                // With zero rows, a zero-length array is returned inside a successful
                // CategoryResult.
                ReportNode[] aprmNodes = new ReportNode[objNodeList.Count];
                objNodeList.CopyTo(aprmNodes);
                return new CategoryResult(aprmNodes);
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Fetches one row by id and maps four of its columns into a ColumnSpec.
    /// </summary>
    public ItemResult SelectSingle(ConfigRequest request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415740750);
        DbDataReader objDataReader = null;

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The id is bound under a parameter key that UpdateConditional and DeleteChecked also
            // use.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415739913), request.GetId());
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new ItemResult(DatabaseErrorCode.GetDataReaderError, ex);
            }
            try
            {
                // No matching row gives NoDataLoadedError with a null exception rather than a null
                // ColumnSpec.
                if (!objDataReader.Read()) { return new ItemResult(DatabaseErrorCode.NoDataLoadedError, (Exception)null); }

                int intId = (int)objDataReader[ResourceStore.ResolveString(-415740679)];
                string strName = (string)objDataReader[ResourceStore.ResolveString(-415592757)];
                int? intSortOrder;
                if (objDataReader[ResourceStore.ResolveString(-415740794)] == DBNull.Value) { intSortOrder = null; }
                else { intSortOrder = (int?)objDataReader[ResourceStore.ResolveString(-415740794)]; }
                string strDescription;
                if (objDataReader[ResourceStore.ResolveString(-415740753)] == DBNull.Value) { strDescription = null; }
                else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415740753)]; }
                // Only id, name, sort order and description are read here. The remaining columns
                // of the row, if any, are not touched.
                return new ItemResult(new ColumnSpec(true, null, intId, strName, intSortOrder, strDescription));
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Runs an update whose statement text and parameter set both depend on the request's active
    /// flag.
    /// </summary>
    public AccountGroupFailure UpdateConditional(ConditionalUpdateRequest request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415740003);
        // The resolved text is used as a format string. When the flag is set, its placeholder is
        // filled with another resolved fragment, and otherwise with an empty string. Any literal
        // brace in the text would have to be doubled, or String.Format throws FormatException
        // before the try is reached.
        if (request.GetIsActive() == true) { strSql = String.Format(strSql, ResourceStore.ResolveString(-415514976)); }
        else { strSql = String.Format(strSql, String.Empty); }
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The id, name and sort order are bound on both branches.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415739913), request.GetId());
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740379), request.GetName());
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740211), request.GetSortOrder().HasValue == true ? (object)request.GetSortOrder() : DBNull.Value);
            // The label parameter is added only on the branch that inserted the extra fragment.
            // This check and the one at the top must stay in step, so that the statement and its
            // parameters match.
            if (request.GetIsActive() == true)
            {
                // A null label is still bound, as DBNull.Value, whenever this branch runs.
                database.AddParameter(objCommand, ResourceStore.ResolveString(-415516291), (object)request.GetLabel() ?? DBNull.Value);
            }
            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new AccountGroupFailure(DatabaseErrorCode.UpdateError, ex);
            }
            // Success carries a new EmptyRecord.
            return new AccountGroupFailure(new EmptyRecord());
        }
    }

    /// <summary>
    /// Inserts a row with a name, an optional sort order and an optional label, then reads back the
    /// generated id.
    /// </summary>
    public AccountGroupAddFault InsertItem(InsertKeyRequest request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415740201);
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740379), request.GetName());
            // A missing sort order is sent as DBNull.Value, in the same way as in
            // UpdateConditional.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415740211), request.GetSortOrder().HasValue == true ? (object)request.GetSortOrder() : DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415516291), (object)request.GetLabel() ?? DBNull.Value);

            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                // A failed insert returns here without running the id query.
                return new AccountGroupAddFault(DatabaseErrorCode.InsertError, ex);
            }

            int intResult = 0;
            //  Get id generated by insert.
            string strIdSql = ResourceStore.ResolveString(-415516168);
            // The same id query key that InsertRecord uses, run on the same scope right after this
            // insert.
            using (DbCommand objCommand2 = database.CreateCommand(connectionScope, strIdSql))
            {
                try
                {
                    // The scalar conversion rules are the same as in InsertRecord: null gives 0,
                    // and DBNull or overflow throws into the catch below.
                    intResult = Convert.ToInt32(objCommand2.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex) == true) { throw; }
                    return new AccountGroupAddFault(DatabaseErrorCode.GetIdentityError, ex);
                }
            }
            // The generated id is returned in a RowIndex.
            return new AccountGroupAddFault(new RowIndex(intResult));
        }
    }

    /// <summary>
    /// Deletes by the request's offset. A non-critical failure is turned into a readable message
    /// where possible.
    /// </summary>
    public AccountGroupDeleteResult DeleteChecked(OffsetRecord request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415741585);

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The offset is bound under the same id parameter key that SelectSingle uses.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415739913), request.GetOffset());

            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical exceptions leave at this point, before any message is built.
                if (database.IsCriticalException(ex) == true) { throw; }

                //  Check for DB errors.
                List<TextPair> objs = new List<TextPair>();
                // Each TextPair pairs a resolved title with a resolved description. The list is
                // handed to BuildDetailedErrorText together with the exception.
                TextPair objFirst = new TextPair();
                objFirst.SetTitle(ResourceStore.ResolveString(-415741638));
                objFirst.SetDescription(ResourceStore.ResolveString(-415741456));
                objs.Add(objFirst);
                TextPair objSecond = new TextPair();
                objSecond.SetTitle(ResourceStore.ResolveString(-415741565));
                objSecond.SetDescription(ResourceStore.ResolveString(-415602505));
                objs.Add(objSecond);
                // A non-null return means the helper matched the failure to one of the supplied
                // pairs and produced text for it.
                string strDBErrorMessage = BuildDetailedErrorText(ex, objs);
                // In that case, the result carries the message string instead of an error code.
                if (strDBErrorMessage != null) { return new AccountGroupDeleteResult(strDBErrorMessage, ex); }

                if (database.IsCriticalException(ex) == true) { throw; }
                // When no message was produced, the failure falls back to the generic DeleteError
                // code.
                return new AccountGroupDeleteResult(DatabaseErrorCode.DeleteError, ex);
            }
            return new AccountGroupDeleteResult(new EmptyReply());
        }
    }

    /// <summary>
    /// Reads every row of a parameterless query into ItemDetails, using a wider column set than the
    /// other list methods.
    /// </summary>
    public AccountListException SelectDetailedList(BytePayload request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415741888);
        DbDataReader objDataReader = null;

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new AccountListException(DatabaseErrorCode.GetDataReaderError, ex);
            }
            // The per-row locals are declared outside the loop. The four optional text fields are
            // reset to null on each row further down.
            List<ItemDetails> objDetailsList = new List<ItemDetails>();

            int intId;
            string strNumber;
            int? intGroupId;
            string strName;
            string strDescription;
            string strNote;
            bool blnHasValue;
            string strLabel;
            string strTooltip;
            string strHint;
            string strRemark;
            bool blnIsActive;
            try
            {
                while (objDataReader.Read())
                {
                    // Only the id and number columns are required to be non-null. The group id,
                    // name, description and note go through DBNull checks.
                    intId = (int)objDataReader[ResourceStore.ResolveString(-415531201)];
                    strNumber = (string)objDataReader[ResourceStore.ResolveString(-415602088)];
                    if (objDataReader[ResourceStore.ResolveString(-415740679)] == DBNull.Value) { intGroupId = null; }
                    else { intGroupId = (int?)objDataReader[ResourceStore.ResolveString(-415740679)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415592757)] == DBNull.Value) { strName = null; }
                    else { strName = (string)objDataReader[ResourceStore.ResolveString(-415592757)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415611360)] == DBNull.Value) { strDescription = null; }
                    else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415611360)]; }
                    if (objDataReader[ResourceStore.ResolveString(-415514675)] == DBNull.Value) { strNote = null; }
                    else { strNote = (string)objDataReader[ResourceStore.ResolveString(-415514675)]; }
                    // This flag records only whether that column holds a value. The value itself
                    // is never read, so a non-null cell gives true and a DBNull cell gives false.
                    blnHasValue = objDataReader[ResourceStore.ResolveString(-415741165)] != DBNull.Value;
                    // The reset is needed because the variable lives outside the loop. Without it,
                    // a DBNull cell would keep the previous row's text.
                    strLabel = null;
                    // ToString is used instead of a cast, so a non-null cell of any type is
                    // accepted and turned into text. For example, an integer 12 becomes "12".
                    if (objDataReader[ResourceStore.ResolveString(-415524764)] != DBNull.Value) { strLabel = objDataReader[ResourceStore.ResolveString(-415524764)].ToString(); }
                    strTooltip = null;
                    if (objDataReader[ResourceStore.ResolveString(-415612267)] != DBNull.Value) { strTooltip = objDataReader[ResourceStore.ResolveString(-415612267)].ToString(); }
                    strHint = null;
                    if (objDataReader[ResourceStore.ResolveString(-415600257)] != DBNull.Value) { strHint = objDataReader[ResourceStore.ResolveString(-415600257)].ToString(); }
                    strRemark = null;
                    if (objDataReader[ResourceStore.ResolveString(-415524783)] != DBNull.Value) { strRemark = objDataReader[ResourceStore.ResolveString(-415524783)].ToString(); }
                    // The active flag is cast directly and must be non-null on every row.
                    blnIsActive = (bool)objDataReader[ResourceStore.ResolveString(-415514685)];
                    objDetailsList.Add(new ItemDetails(intId, strNumber, intGroupId, strName, strDescription, strNote, blnHasValue, strLabel, strTooltip, strHint, strRemark, blnIsActive));
                }
                ItemDetails[] aprmDetails = new ItemDetails[objDetailsList.Count];
                objDetailsList.CopyTo(aprmDetails);
                // The array holds one ItemDetails per row, in reader order.
                return new AccountListException(aprmDetails);
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Loads a single detailed row by the request's sequence value into ConnectionOptions.
    /// </summary>
    public AccountEditFault SelectDetailed(SequencedMessage request, ConnectionScope connectionScope)
    {
        //  Get Data Reader
        string strSql = ResourceStore.ResolveString(-415741126);
        DbDataReader objDataReader = null;

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            // The sequence value is bound under the key that SaveAccount and DeleteWithReferences
            // also use for their first parameter.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415741209), request.GetSequence());
            try { objDataReader = objCommand.ExecuteReader(); }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new AccountEditFault(DatabaseErrorCode.GetDataReaderError, ex);
            }
            try
            {
                // A missing row gives NoDataLoadedError. Only the first row is considered.
                if (!objDataReader.Read()) { return new AccountEditFault(DatabaseErrorCode.NoDataLoadedError, (Exception)null); }

                int intId = (int)objDataReader[ResourceStore.ResolveString(-415531201)];
                string strNumber = (string)objDataReader[ResourceStore.ResolveString(-415602088)];
                int? intGroupId;
                if (objDataReader[ResourceStore.ResolveString(-415740679)] == DBNull.Value) { intGroupId = null; }
                else { intGroupId = (int?)objDataReader[ResourceStore.ResolveString(-415740679)]; }
                string strName;
                if (objDataReader[ResourceStore.ResolveString(-415592757)] == DBNull.Value) { strName = null; }
                else { strName = (string)objDataReader[ResourceStore.ResolveString(-415592757)]; }
                string strDescription;
                if (objDataReader[ResourceStore.ResolveString(-415611360)] == DBNull.Value) { strDescription = null; }
                else { strDescription = (string)objDataReader[ResourceStore.ResolveString(-415611360)]; }
                // Here too, only the presence of a value in this column is recorded, not the value
                // itself.
                bool blnHasValue = objDataReader[ResourceStore.ResolveString(-415741165)] != DBNull.Value;
                // These locals are declared per call, so the null initial value is what makes a
                // DBNull cell come back as null.
                string strLabel = null;
                if (objDataReader[ResourceStore.ResolveString(-415524764)] != DBNull.Value) { strLabel = objDataReader[ResourceStore.ResolveString(-415524764)].ToString(); }
                string strTooltip = null;
                if (objDataReader[ResourceStore.ResolveString(-415612267)] != DBNull.Value) { strTooltip = objDataReader[ResourceStore.ResolveString(-415612267)].ToString(); }
                string strHint = null;
                if (objDataReader[ResourceStore.ResolveString(-415600257)] != DBNull.Value) { strHint = objDataReader[ResourceStore.ResolveString(-415600257)].ToString(); }
                string strRemark = null;
                if (objDataReader[ResourceStore.ResolveString(-415524783)] != DBNull.Value) { strRemark = objDataReader[ResourceStore.ResolveString(-415524783)].ToString(); }
                // Unlike SelectDetailedList, this mapping does not read the note or active
                // columns.
                return new AccountEditFault(new ConnectionOptions(true, null, intId, strNumber, intGroupId, strName, strDescription, blnHasValue, strLabel, strTooltip, strHint, strRemark));
            }
            finally
            {
                //  Close Data Reader
                if (objDataReader != null) { objDataReader.Close(); }
            }
        }
    }

    /// <summary>
    /// Saves a detailed row, choosing its statement fragment and label parameter by the request's
    /// active flag.
    /// </summary>
    public AccountSaveException SaveAccount(StoredRecord request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415741200);
        // The same format-string rule as in UpdateConditional applies: the fragment is inserted
        // only when the flag is set, and literal braces in the resolved text must be escaped.
        if (request.GetIsActive() == true) { strSql = String.Format(strSql, ResourceStore.ResolveString(-415514976)); }
        else { strSql = String.Format(strSql, String.Empty); }
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415741209), request.GetNumber());
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415738561), request.GetTitle());
            // A null parent id becomes DBNull.Value. It is bound under the id parameter key that
            // UpdateConditional uses.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415739913), request.GetParentId().HasValue == true ? (object)request.GetParentId() : DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415529530), (object)request.GetDescription() ?? DBNull.Value);
            // Each optional text field is sent as DBNull.Value when it is null.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734448), (object)request.GetTag() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734407), (object)request.GetOwner() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734435), (object)request.GetTarget() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734455), (object)request.GetSource() ?? DBNull.Value);
            // The label parameter exists only when the fragment was added above. The two flag
            // checks must agree.
            if (request.GetIsActive() == true)
            {
                database.AddParameter(objCommand, ResourceStore.ResolveString(-415516291), (object)request.GetLabel() ?? DBNull.Value);
            }
            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                return new AccountSaveException(DatabaseErrorCode.UpdateError, ex);
            }
            // Success carries a new EmptyRecord4, whatever the number of affected rows.
            return new AccountSaveException(new EmptyRecord4());
        }
    }

    /// <summary>
    /// Inserts a detailed row with eight bound values, then reads back its generated id.
    /// </summary>
    public ServiceError InsertDetailed(LabelledRecord request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415738422);
        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415738561), request.GetName());
            // A null rank becomes DBNull.Value. The other optional values below follow the
            // string-or-DBNull pattern.
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415739913), request.GetRank().HasValue == true ? (object)request.GetRank() : DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415529530), (object)request.GetCaption() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415516291), (object)request.GetCode() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734448), (object)request.GetLabel() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734407), (object)request.GetTooltip() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734435), (object)request.GetHint() ?? DBNull.Value);
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415734455), (object)request.GetRemark() ?? DBNull.Value);

            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (database.IsCriticalException(ex) == true) { throw; }
                // A failed insert returns InsertError, and the id query is skipped.
                return new ServiceError(DatabaseErrorCode.InsertError, ex);
            }

            int intResult = 0;
            //  Get id generated by insert.
            string strIdSql = ResourceStore.ResolveString(-415516168);
            // The id query runs on the same scope straight after the insert, as in the other
            // insert methods.
            using (DbCommand objCommand2 = database.CreateCommand(connectionScope, strIdSql))
            {
                try
                {
                    // A null scalar gives 0, while DBNull or an out-of-range value throws into the
                    // catch below.
                    intResult = Convert.ToInt32(objCommand2.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex) == true) { throw; }
                    return new ServiceError(DatabaseErrorCode.GetIdentityError, ex);
                }
            }
            // The new id is returned in a FaultDetail.
            return new ServiceError(new FaultDetail(intResult));
        }
    }

    /// <summary>
    /// Deletes by the request's size value and maps non-critical failures to readable messages
    /// where possible.
    /// </summary>
    public DeleteWithReferencesResult DeleteWithReferences(SizedChunkBlob request, ConnectionScope connectionScope)
    {
        string strSql = ResourceStore.ResolveString(-415738853);

        using (DbCommand objCommand = database.CreateCommand(connectionScope, strSql))
        {
            database.AddParameter(objCommand, ResourceStore.ResolveString(-415741209), request.GetSize());

            try
            {
                objCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Critical failures are rethrown before the message pairs are built.
                if (database.IsCriticalException(ex) == true) { throw; }

                //  Check for DB errors.
                List<TextPair> objs = new List<TextPair>();
                // Four title and description pairs are offered to BuildDetailedErrorText here,
                // compared with two in DeleteChecked. The helper decides which pair, if any, fits
                // the exception.
                TextPair objFirst = new TextPair();
                objFirst.SetTitle(ResourceStore.ResolveString(-415738662));
                objFirst.SetDescription(ResourceStore.ResolveString(-415526334));
                objs.Add(objFirst);
                TextPair objSecond = new TextPair();
                objSecond.SetTitle(ResourceStore.ResolveString(-415738747));
                objSecond.SetDescription(ResourceStore.ResolveString(-415526274));
                objs.Add(objSecond);
                TextPair objThird = new TextPair();
                objThird.SetTitle(ResourceStore.ResolveString(-415738689));
                objThird.SetDescription(ResourceStore.ResolveString(-415517777));
                objs.Add(objThird);
                TextPair objFourth = new TextPair();
                objFourth.SetTitle(ResourceStore.ResolveString(-415738013));
                objFourth.SetDescription(ResourceStore.ResolveString(-415738075));
                objs.Add(objFourth);
                string strDBErrorMessage = BuildDetailedErrorText(ex, objs);
                // A produced message replaces the error code in the result, and the original
                // exception is kept alongside it.
                if (strDBErrorMessage != null) { return new DeleteWithReferencesResult(strDBErrorMessage, ex); }

                if (database.IsCriticalException(ex) == true) { throw; }
                // This line is reached only when no pair produced a message, and it reports the
                // generic DeleteError.
                return new DeleteWithReferencesResult(DatabaseErrorCode.DeleteError, ex);
            }
            // Success carries a new PlainRecord.
            return new DeleteWithReferencesResult(new PlainRecord());
        }
    }
}
