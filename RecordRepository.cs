/*
 * Runs data-access operations for several kinds of record through one DbHelper. Each method builds
 * a command from text resolved through ResourceStore, binds request values as parameters and
 * executes it inside the caller's ConnectionScope. List reads copy every row into an array, and
 * single reads map only the first row or report NoDataLoadedError. Updates and deletes run
 * ExecuteNonQuery, while inserts run a second read-back command on the same scope to get an int
 * identifier. When an execute call fails and IsCriticalException returns false, the exception is
 * wrapped in the method's result type with a DatabaseErrorCode or a composed message; critical
 * ones are rethrown with throw.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Helper that creates every command, binds every parameter and classifies every execute
    /// failure. It is assigned once by the constructor and used by every method, so all operations
    /// go through the same instance.
    /// </summary>
    private DbHelper database;

    /// <summary>
    /// The constructor is private, so instances can only be created from code inside this class.
    /// The helper is stored as given, so a null helper would first fail at CreateCommand with a
    /// NullReferenceException.
    /// </summary>
    private RecordRepository(DbHelper database)
    {
        this.database = database;
    }

    /// <summary>
    /// Reads every row returned by the resolved command into GroupNode objects and returns them as
    /// an array inside ItemsResult2. No parameters are bound before execution.
    /// </summary>
    public ItemsResult2 FetchItemList(PayloadRecord5 request, ConnectionScope tran)
    {
        // The command text is resolved on every call and passed unchanged to CreateCommand.
        string COMMAND_TEXT = ResourceStore.ResolveString(-415515608);

        // Declared outside the try so the finally block can reach it. It stays null when
        // ExecuteReader throws, which the null check in finally covers.
        DbDataReader reader = null;
        try
        {
            // The using block ends before the outer finally. On every exit path, including the
            // early error return, the command is disposed first and the reader is closed
            // afterwards.
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    // A non-critical failure becomes a result carrying GetDataReaderError and the
                    // original exception, so callers check the result instead of catching. A
                    // critical one is rethrown with throw, which keeps the original stack trace.
                    if (this.database.IsCriticalException(executeException) == false)
                        return new ItemsResult2(DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                // Rows are gathered in a list because the count is unknown until the reader is
                // exhausted; they are then copied into an array of exactly that size.
                List<GroupNode> resultSetBuildTemp = new List<GroupNode>();
                // Each row is mapped as soon as it is read. Only ExecuteReader sits inside the
                // catch, so a cast failure here propagates out of the method as an exception
                // rather than an error result, with the reader still closed by the finally.
                while (reader.Read())
                {
                    // The id, name and flag columns are cast directly, so a DBNull in any of them
                    // throws InvalidCastException. The order, description and note columns are
                    // checked against DBNull first.
                    int id = (int)reader[ResourceStore.ResolveString(-415514872)];
                    string name = (string)reader[ResourceStore.ResolveString(-415589363)];
                    // DBNull maps to an empty int?. Any other value is unboxed into int?, which
                    // requires the stored value to be a boxed int.
                    int? order;
                    if (reader[ResourceStore.ResolveString(-415514855)] != DBNull.Value)
                        order = (int?)reader[ResourceStore.ResolveString(-415514855)];
                    else
                        order = default(int?);
                    string description = null;
                    if (reader[ResourceStore.ResolveString(-415514842)] != DBNull.Value)
                        description = (string)reader[ResourceStore.ResolveString(-415514842)];
                    string note = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value)
                        note = (string)reader[ResourceStore.ResolveString(-415514675)];
                    bool flag = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    // Arguments are positional. Name, description and note are all strings, so
                    // swapping two of them would still compile but put values into the wrong
                    // fields.
                    resultSetBuildTemp.Add(new GroupNode(id,
                        name,
                        order,
                        description,
                        note,
                        flag));
                }
                // Example: three rows read give a list with Count 3 and an array of length 3 in
                // reader order. No rows give a zero-length array, never null.
                GroupNode[] resultSetList = new GroupNode[resultSetBuildTemp.Count];
                resultSetBuildTemp.CopyTo(resultSetList);
                return new ItemsResult2(resultSetList);
            }
        }
        finally
        {
            // Close runs whenever the reader was created, including when a row cast throws partway
            // through the loop.
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Looks up one record by the request's amount and maps only the first returned row into an
    /// Item; any further rows are never read.
    /// </summary>
    public GroupEditException FetchItem(AmountRecord3 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415514671);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                // The same resolved parameter name is bound elsewhere to other values: GetNumber
                // in UpdateItem, GetRevision7 in DeleteBinaryRecord, GetLimit in UpdateDetail and
                // GetOrder in InsertDetail.
                this.database.AddParameter(command, ResourceStore.ResolveString(-415515118), request.GetAmount());
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new GroupEditException(
                            DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                // An empty result returns NoDataLoadedError with a null exception, so callers
                // cannot expect an exception on every error result.
                if (reader.Read() == false)
                    return new GroupEditException(
                            DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                // Uses the same resolved column names and null handling as FetchItemList for id,
                // name, order and description; note and flag are not read here.
                int id = (int)reader[ResourceStore.ResolveString(-415514872)];
                string name = (string)reader[ResourceStore.ResolveString(-415589363)];
                int? order;
                if (reader[ResourceStore.ResolveString(-415514855)] != DBNull.Value)
                    order = (int?)reader[ResourceStore.ResolveString(-415514855)];
                else
                    order = default(int?);
                string description = null;
                if (reader[ResourceStore.ResolveString(-415514842)] != DBNull.Value)
                    description = (string)reader[ResourceStore.ResolveString(-415514842)];
                // The leading true and null are constants for every Item built here; only the four
                // column values vary.
                Item data = new Item(true, (string)null,
                    id,
                    name,
                    order,
                    description);
                return new GroupEditException(data);
            }
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Updates a record from number, title, optional rank and, only when GetIsActive is true, a
    /// note. The resolved text is used as a format string whose placeholder receives a resolved
    /// fragment or an empty string.
    /// </summary>
    public ModifyOutcome UpdateItem(RecordEntry3 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415515076);
        // Example: an active request formats in the fragment and binds four parameters. An
        // inactive one formats in String.Empty and binds three. The same GetIsActive value drives
        // both choices.
        if (request.GetIsActive())
            COMMAND_TEXT = String.Format(COMMAND_TEXT, ResourceStore.ResolveString(-415514976));
        else
            COMMAND_TEXT = String.Format(COMMAND_TEXT, String.Empty);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515118), request.GetNumber());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516341), request.GetTitle());
            // A rank without a value is bound as DBNull.Value. With a value, the cast to object
            // boxes the underlying int, so rank 5 is bound as the int 5.
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516329), request.GetRank().HasValue ? (object)request.GetRank() : DBNull.Value);
            if (request.GetIsActive())
                this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetNote() ?? (object)DBNull.Value);
            try
            {
                // The affected-row count is discarded, so an update that matches no row still
                // returns success.
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                // No message is composed here, unlike UpdateDetail; a non-critical failure returns
                // UpdateError directly.
                if (this.database.IsCriticalException(executeException) == false)
                    return new ModifyOutcome(DatabaseErrorCode.UpdateError, executeException);
                else
                    throw;
            }
            return new ModifyOutcome(new EmptyBody());
        }
    }

    /// <summary>
    /// Inserts a record from title, optional rank and optional note. It then runs a separate
    /// read-back command on the same ConnectionScope to get the new identifier and wraps it in
    /// PositionMessage.
    /// </summary>
    public DuplicateKeyException4 ProcessFileRequest(FileRequest request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415516404);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516341), request.GetTitle());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516329), request.GetRank().HasValue ? (object)request.GetRank() : DBNull.Value);
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetNote() ?? (object)DBNull.Value);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                    return new DuplicateKeyException4(DatabaseErrorCode.InsertError, executeException);
                else
                    throw;
            }
        }
        // Reached only after the insert succeeded, because every non-critical insert failure has
        // already returned. The same tran is passed, so the read-back executes in the insert's
        // scope.
        int newId = 0;
        // This resolved text is shared with InsertDetail and InsertOption, so all three inserts
        // read back their identifier the same way.
        string READ_BACK_COMMAND_TEXT = ResourceStore.ResolveString(-415516168);
        using (DbCommand command = this.database.CreateCommand(tran,
                READ_BACK_COMMAND_TEXT))
        {
            try
            {
                // Convert.ToInt32 accepts the provider's numeric type, so a decimal 42 becomes 42,
                // and a null scalar becomes 0. DBNull or a value above int.MaxValue throws
                // instead, and the catch turns that into GetIdentityError when it is non-critical.
                newId = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                    return new DuplicateKeyException4(DatabaseErrorCode.GetIdentityError, executeException);
                else
                    throw;
            }
        }
        return new DuplicateKeyException4(
                            new PositionMessage(newId));
    }

    /// <summary>
    /// Deletes by the value from GetRevision7. When the delete fails non-critically,
    /// BuildDetailedErrorText gets the exception and two title and description pairs built from
    /// resolved strings, and tries to produce a message from them.
    /// </summary>
    public DeleteResult3 DeleteBinaryRecord(BinaryRecord request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415516288);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515118), request.GetRevision7());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                {
                    // The pairs are built only on the failure path and are passed in the order
                    // they are added.
                    List<TextPair> dependantTableList = new List<TextPair>();
                    TextPair firstDependant = new TextPair();
                    firstDependant.SetTitle(ResourceStore.ResolveString(-415516605));
                    firstDependant.SetDescription(ResourceStore.ResolveString(-415516663));
                    dependantTableList.Add(firstDependant);
                    TextPair secondDependant = new TextPair();
                    secondDependant.SetTitle(ResourceStore.ResolveString(-415516648));
                    secondDependant.SetDescription(ResourceStore.ResolveString(-415516467));
                    dependantTableList.Add(secondDependant);
                    string outputMessage = this.BuildDetailedErrorText(executeException, dependantTableList);
                    // A non-null message selects the constructor that carries the text. A null
                    // message falls back to the generic DeleteError code with the same exception.
                    if (outputMessage != null)
                        return new DeleteResult3(outputMessage, executeException);
                    else
                    {
                        if (this.database.IsCriticalException(executeException) == false)
                            return new DeleteResult3(DatabaseErrorCode.DeleteError, executeException);
                        else
                            throw;
                    }
                }
                else
                    throw;
            }
            // Success is reported with a DeleteSuccess3 payload; as with the updates, the
            // affected-row count is not checked.
            return new DeleteResult3(new DeleteSuccess3());
        }
    }

    /// <summary>
    /// Reads every row into a Listing with nine fields. Four of them (parentId, parentName, tag and
    /// note) accept DBNull; the other five must be non-null.
    /// </summary>
    public ItemsResult3 FetchByteItems(ByteArrayRecord request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415516473);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new ItemsResult3(DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                List<Listing> resultSetBuildTemp = new List<Listing>();
                while (reader.Read())
                {
                    // The column name FetchItemList reads as its non-null id is read here as the
                    // nullable parentId. Likewise, its name column is read here as the nullable
                    // parentName.
                    int id = (int)reader[ResourceStore.ResolveString(-415515682)];
                    string label = (string)reader[ResourceStore.ResolveString(-415606668)];
                    int? parentId;
                    if (reader[ResourceStore.ResolveString(-415514872)] != DBNull.Value)
                        parentId = (int?)reader[ResourceStore.ResolveString(-415514872)];
                    else
                        parentId = default(int?);
                    // code and title are cast without DBNull checks, so a null in either throws
                    // InvalidCastException during mapping.
                    string code = (string)reader[ResourceStore.ResolveString(-415589337)];
                    string title = (string)reader[ResourceStore.ResolveString(-415589323)];
                    string parentName = null;
                    if (reader[ResourceStore.ResolveString(-415589363)] != DBNull.Value)
                        parentName = (string)reader[ResourceStore.ResolveString(-415589363)];
                    string tag = null;
                    if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value)
                        tag = (string)reader[ResourceStore.ResolveString(-415611360)];
                    string note = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value)
                        note = (string)reader[ResourceStore.ResolveString(-415514675)];
                    bool flag = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    // Nine positional arguments; several are adjacent strings, so their order must
                    // match Listing's parameter order.
                    resultSetBuildTemp.Add(new Listing(id,
                        label,
                        parentId,
                        code,
                        title,
                        parentName,
                        tag,
                        note,
                        flag));
                }
                // An empty result gives a zero-length Listing array inside ItemsResult3.
                Listing[] resultSetList = new Listing[resultSetBuildTemp.Count];
                resultSetBuildTemp.CopyTo(resultSetList);
                return new ItemsResult3(resultSetList);
            }
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Looks up one record by GetVersion and maps the first row into a ReportFilter. It uses the
    /// same column names and null handling as FetchByteItems but leaves out note and flag.
    /// </summary>
    public DetailResult FetchBlobDetail(BlobRecord2 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415515694);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                // This resolved parameter name is also bound to GetOrder in UpdateDetail and to
                // GetFlags in DeleteDetail.
                this.database.AddParameter(command, ResourceStore.ResolveString(-415515957), request.GetVersion());
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new DetailResult(
                            DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                // No row returns NoDataLoadedError with a null exception instead of throwing.
                if (reader.Read() == false)
                    return new DetailResult(
                            DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                int id = (int)reader[ResourceStore.ResolveString(-415515682)];
                string label = (string)reader[ResourceStore.ResolveString(-415606668)];
                int? parentId;
                if (reader[ResourceStore.ResolveString(-415514872)] != DBNull.Value)
                    parentId = (int?)reader[ResourceStore.ResolveString(-415514872)];
                else
                    parentId = default(int?);
                string code = (string)reader[ResourceStore.ResolveString(-415589337)];
                string title = (string)reader[ResourceStore.ResolveString(-415589323)];
                string parentName = null;
                if (reader[ResourceStore.ResolveString(-415589363)] != DBNull.Value)
                    parentName = (string)reader[ResourceStore.ResolveString(-415589363)];
                string tag = null;
                if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value)
                    tag = (string)reader[ResourceStore.ResolveString(-415611360)];
                // As in FetchItem, true and null are passed as constants ahead of the seven mapped
                // values.
                ReportFilter data = new ReportFilter(true, (string)null,
                    id,
                    label,
                    parentId,
                    code,
                    title,
                    parentName,
                    tag);
                return new DetailResult(data);
            }
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Updates a record from order, label, optional limit, code, title, a note and, only when
    /// GetIsEnabled is true, a reference. It uses the same format fragment as UpdateItem and
    /// UpdateOption.
    /// </summary>
    public DuplicateKeyException2 UpdateDetail(ExtendedRecordPacket request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415515944);
        // Example: an enabled request formats in the fragment and binds seven parameters. A
        // disabled one formats in String.Empty and binds six.
        if (request.GetIsEnabled())
            COMMAND_TEXT = String.Format(COMMAND_TEXT, ResourceStore.ResolveString(-415514976));
        else
            COMMAND_TEXT = String.Format(COMMAND_TEXT, String.Empty);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515957), request.GetOrder());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529727), request.GetLabel());
            // A limit without a value binds DBNull.Value; otherwise the boxed int is bound.
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515118), request.GetLimit().HasValue ? (object)request.GetLimit() : DBNull.Value);
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529712), request.GetCode());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529689), request.GetTitle());
            // The note is bound in every case and the reference only in the enabled case. Both map
            // null to DBNull.Value.
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529530), request.GetNote() ?? (object)DBNull.Value);
            if (request.GetIsEnabled())
                this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetReference() ?? (object)DBNull.Value);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                {
                    // One pair is built, with its description taken from
                    // UiResources.GetDuplicateMessage. It goes to BuildErrorText, not to
                    // BuildDetailedErrorText as the deletes use.
                    List<TextPair> constraintList = new List<TextPair>();
                    TextPair duplicateKey = new TextPair();
                    duplicateKey.SetTitle(ResourceStore.ResolveString(-415529515));
                    duplicateKey.SetDescription(UiResources.GetDuplicateMessage());
                    constraintList.Add(duplicateKey);
                    string outputMessage = this.BuildErrorText(executeException, constraintList);
                    // A non-null text returns a DuplicateKeyException2 carrying it; null falls
                    // back to UpdateError. In every path of this method that type is returned as a
                    // value, never thrown.
                    if (outputMessage != null)
                        return new DuplicateKeyException2(outputMessage, executeException);
                    else
                    {
                        if (this.database.IsCriticalException(executeException) == false)
                            return new DuplicateKeyException2(DatabaseErrorCode.UpdateError, executeException);
                        else
                            throw;
                    }
                }
                else
                    throw;
            }
            // Success wraps an ObjectRef in the same DuplicateKeyException2 result type.
            return new DuplicateKeyException2(new ObjectRef());
        }
    }

    /// <summary>
    /// Inserts a record from six values and reads its identifier back with the shared read-back
    /// text. A non-critical insert failure goes through BuildErrorText with the same duplicate pair
    /// as UpdateDetail.
    /// </summary>
    public DuplicateKeyException InsertDetail(ExtendedBlobRecord request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415529502);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529727), request.GetLabel());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515118), request.GetOrder().HasValue ? (object)request.GetOrder() : DBNull.Value);
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529712), request.GetCategory());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529689), request.GetGroup());
            // Tag and note map null to DBNull.Value; label, category and group are bound exactly
            // as returned.
            this.database.AddParameter(command, ResourceStore.ResolveString(-415529530), request.GetTag() ?? (object)DBNull.Value);
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetNote() ?? (object)DBNull.Value);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                {
                    List<TextPair> constraintList = new List<TextPair>();
                    TextPair duplicateKey = new TextPair();
                    duplicateKey.SetTitle(ResourceStore.ResolveString(-415529515));
                    duplicateKey.SetDescription(UiResources.GetDuplicateMessage());
                    constraintList.Add(duplicateKey);
                    string outputMessage = this.BuildErrorText(executeException, constraintList);
                    // A composed message returns a DuplicateKeyException carrying it; null falls
                    // back to InsertError.
                    if (outputMessage != null)
                        return new DuplicateKeyException(outputMessage, executeException);
                    else
                    {
                        if (this.database.IsCriticalException(executeException) == false)
                            return new DuplicateKeyException(DatabaseErrorCode.InsertError, executeException);
                        else
                            throw;
                    }
                }
                else
                    throw;
            }
        }
        // Reached only when the insert produced no error result. newId stays 0 only until
        // ExecuteScalar succeeds, because any failure there returns or throws.
        int newId = 0;
        string READ_BACK_COMMAND_TEXT = ResourceStore.ResolveString(-415516168);
        using (DbCommand command = this.database.CreateCommand(tran,
                READ_BACK_COMMAND_TEXT))
        {
            try
            {
                newId = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                    return new DuplicateKeyException(DatabaseErrorCode.GetIdentityError, executeException);
                else
                    throw;
            }
        }
        // Success wraps the identifier in ApplyPayload; a read-back of 17 returns a result holding
        // 17.
        return new DuplicateKeyException(
                            new ApplyPayload(newId));
    }

    /// <summary>
    /// Deletes by GetFlags. On a non-critical failure it builds six title and description pairs,
    /// the most of any delete here, before calling BuildDetailedErrorText.
    /// </summary>
    public DeletedReferenceException DeleteDetail(FlaggedPayload2 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415529944);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415515957), request.GetFlags());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                {
                    // The pairs are added first to sixth, and BuildDetailedErrorText receives them
                    // in that order.
                    List<TextPair> dependantTableList = new List<TextPair>();
                    TextPair firstDependant = new TextPair();
                    firstDependant.SetTitle(ResourceStore.ResolveString(-415529761));
                    firstDependant.SetDescription(ResourceStore.ResolveString(-415544649));
                    dependantTableList.Add(firstDependant);
                    TextPair secondDependant = new TextPair();
                    secondDependant.SetTitle(ResourceStore.ResolveString(-415529736));
                    secondDependant.SetDescription(ResourceStore.ResolveString(-415529799));
                    dependantTableList.Add(secondDependant);
                    TextPair thirdDependant = new TextPair();
                    thirdDependant.SetTitle(ResourceStore.ResolveString(-415529149));
                    thirdDependant.SetDescription(ResourceStore.ResolveString(-415529206));
                    dependantTableList.Add(thirdDependant);
                    TextPair fourthDependant = new TextPair();
                    fourthDependant.SetTitle(ResourceStore.ResolveString(-415529193));
                    fourthDependant.SetDescription(ResourceStore.ResolveString(-415528994));
                    dependantTableList.Add(fourthDependant);
                    TextPair fifthDependant = new TextPair();
                    fifthDependant.SetTitle(ResourceStore.ResolveString(-415528967));
                    fifthDependant.SetDescription(ResourceStore.ResolveString(-415529045));
                    dependantTableList.Add(fifthDependant);
                    TextPair sixthDependant = new TextPair();
                    sixthDependant.SetTitle(ResourceStore.ResolveString(-415529399));
                    sixthDependant.SetDescription(ResourceStore.ResolveString(-415502484));
                    dependantTableList.Add(sixthDependant);
                    string outputMessage = this.BuildDetailedErrorText(executeException, dependantTableList);
                    // A null result from the builder falls back to DeleteError with the same
                    // exception.
                    if (outputMessage != null)
                        return new DeletedReferenceException(outputMessage, executeException);
                    else
                    {
                        if (this.database.IsCriticalException(executeException) == false)
                            return new DeletedReferenceException(DatabaseErrorCode.DeleteError, executeException);
                        else
                            throw;
                    }
                }
                else
                    throw;
            }
            // Success wraps EmptyRecord2, and the row count from ExecuteNonQuery is discarded.
            return new DeletedReferenceException(new EmptyRecord2());
        }
    }

    /// <summary>
    /// Reads every row into CategoryNode objects with the same shape as FetchItemList. The id,
    /// name, order and description columns use different resolved names, while note and flag share
    /// FetchItemList's names.
    /// </summary>
    public GroupViewException FetchOptionList(BinaryBlob request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415529373);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new GroupViewException(DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                List<CategoryNode> resultSetBuildTemp = new List<CategoryNode>();
                while (reader.Read())
                {
                    // The id and name columns are cast directly and so must be non-null; order,
                    // description and note are checked against DBNull first.
                    int id = (int)reader[ResourceStore.ResolveString(-415530679)];
                    string name = (string)reader[ResourceStore.ResolveString(-415594476)];
                    int? order;
                    if (reader[ResourceStore.ResolveString(-415530667)] != DBNull.Value)
                        order = (int?)reader[ResourceStore.ResolveString(-415530667)];
                    else
                        order = default(int?);
                    string description = null;
                    if (reader[ResourceStore.ResolveString(-415530627)] != DBNull.Value)
                        description = (string)reader[ResourceStore.ResolveString(-415530627)];
                    string note = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value)
                        note = (string)reader[ResourceStore.ResolveString(-415514675)];
                    bool flag = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    resultSetBuildTemp.Add(new CategoryNode(id,
                        name,
                        order,
                        description,
                        note,
                        flag));
                }
                // Example: five rows give a CategoryNode array of length five, in reader order.
                CategoryNode[] resultSetList = new CategoryNode[resultSetBuildTemp.Count];
                resultSetBuildTemp.CopyTo(resultSetList);
                return new GroupViewException(resultSetList);
            }
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Looks up one record by GetKey and maps the first row into a ConfigMessage. It reads the same
    /// four columns as the CategoryNode rows in FetchOptionList.
    /// </summary>
    public BudgetGroupResponse FetchBudgetGroup(EntryQuery request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415530745);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                // This resolved parameter name is also bound to GetNumber in UpdateOption and to
                // GetIndex in DeleteOption.
                this.database.AddParameter(command, ResourceStore.ResolveString(-415530920), request.GetKey());
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new BudgetGroupResponse(
                            DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                // No row returns NoDataLoadedError with a null exception; rows after the first are
                // ignored.
                if (reader.Read() == false)
                    return new BudgetGroupResponse(
                            DatabaseErrorCode.NoDataLoadedError, (Exception)null);
                int id = (int)reader[ResourceStore.ResolveString(-415530679)];
                string name = (string)reader[ResourceStore.ResolveString(-415594476)];
                int? order;
                if (reader[ResourceStore.ResolveString(-415530667)] != DBNull.Value)
                    order = (int?)reader[ResourceStore.ResolveString(-415530667)];
                else
                    order = default(int?);
                string description = null;
                if (reader[ResourceStore.ResolveString(-415530627)] != DBNull.Value)
                    description = (string)reader[ResourceStore.ResolveString(-415530627)];
                // True and null are passed as constants ahead of the four mapped values, as in
                // FetchItem.
                ConfigMessage data = new ConfigMessage(true, (string)null,
                    id,
                    name,
                    order,
                    description);
                return new BudgetGroupResponse(data);
            }
        }
        finally
        {
            if (reader != null)
                reader.Close();
        }
    }

    /// <summary>
    /// Updates a record from number, label, optional id and, only when GetIsLocked is true, a note.
    /// The same flag picks the format fragment, so a locked request binds four parameters and an
    /// unlocked one binds three.
    /// </summary>
    public BatchUpdate UpdateOption(DetailedBlob request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415530907);
        if (request.GetIsLocked())
            COMMAND_TEXT = String.Format(COMMAND_TEXT, ResourceStore.ResolveString(-415514976));
        else
            COMMAND_TEXT = String.Format(COMMAND_TEXT, String.Empty);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530920), request.GetNumber());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530762), request.GetLabel());
            // An optional id without a value is bound as DBNull.Value.
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530851), request.GetOptionalId().HasValue ? (object)request.GetOptionalId() : DBNull.Value);
            if (request.GetIsLocked())
                this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetNote() ?? (object)DBNull.Value);
            try
            {
                // Any affected-row count, including zero, is treated as success.
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                // A non-critical failure returns UpdateError directly, with no message
                // composition.
                if (this.database.IsCriticalException(executeException) == false)
                    return new BatchUpdate(DatabaseErrorCode.UpdateError, executeException);
                else
                    throw;
            }
            return new BatchUpdate(new DimensionGroup());
        }
    }

    /// <summary>
    /// Inserts label, optional order and optional note, reads back the identifier with the shared
    /// read-back text and returns it in OptionInsertedId.
    /// </summary>
    public ErrorResult5 InsertOption(InsertEntryRequest request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415530842);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530762), request.GetLabel());
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530851), request.GetOrder().HasValue ? (object)request.GetOrder() : DBNull.Value);
            this.database.AddParameter(command, ResourceStore.ResolveString(-415516291), request.GetNote() ?? (object)DBNull.Value);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                // Unlike InsertDetail, insert failures are not passed to BuildErrorText; a
                // non-critical one returns InsertError directly.
                if (this.database.IsCriticalException(executeException) == false)
                    return new ErrorResult5(DatabaseErrorCode.InsertError, executeException);
                else
                    throw;
            }
        }
        int newId = 0;
        string READ_BACK_COMMAND_TEXT = ResourceStore.ResolveString(-415516168);
        using (DbCommand command = this.database.CreateCommand(tran,
                READ_BACK_COMMAND_TEXT))
        {
            try
            {
                // Same conversion as the other read-backs: a value outside the int range throws
                // OverflowException, which becomes GetIdentityError when non-critical.
                newId = Convert.ToInt32(command.ExecuteScalar());
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                    return new ErrorResult5(DatabaseErrorCode.GetIdentityError, executeException);
                else
                    throw;
            }
        }
        return new ErrorResult5(
                            new OptionInsertedId(newId));
    }

    /// <summary>
    /// Deletes by GetIndex. On a non-critical failure two pairs go to BuildDetailedErrorText, and
    /// DeleteError is used when it returns null.
    /// </summary>
    public ReferencedDeleteException DeleteOption(IndexedBlob3 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415530207);

        using (DbCommand command = this.database.CreateCommand(tran,
                COMMAND_TEXT))
        {
            this.database.AddParameter(command, ResourceStore.ResolveString(-415530920), request.GetIndex());
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception executeException)
            {
                if (this.database.IsCriticalException(executeException) == false)
                {
                    // The two pairs are built only on the failure path and passed in the order
                    // they are added.
                    List<TextPair> dependantTableList = new List<TextPair>();
                    TextPair firstDependant = new TextPair();
                    firstDependant.SetTitle(ResourceStore.ResolveString(-415530000));
                    firstDependant.SetDescription(ResourceStore.ResolveString(-415530062));
                    dependantTableList.Add(firstDependant);
                    TextPair secondDependant = new TextPair();
                    secondDependant.SetTitle(ResourceStore.ResolveString(-415530404));
                    secondDependant.SetDescription(ResourceStore.ResolveString(-415530491));
                    dependantTableList.Add(secondDependant);
                    string outputMessage = this.BuildDetailedErrorText(executeException, dependantTableList);
                    if (outputMessage != null)
                        return new ReferencedDeleteException(outputMessage, executeException);
                    else
                    {
                        if (this.database.IsCriticalException(executeException) == false)
                            return new ReferencedDeleteException(DatabaseErrorCode.DeleteError, executeException);
                        else
                            throw;
                    }
                }
                else
                    throw;
            }
            // Success wraps EmptyPageItem; the affected-row count is not checked.
            return new ReferencedDeleteException(new EmptyPageItem());
        }
    }

    /// <summary>
    /// Reads every row into a seven-field PageRecord. FetchOptionList's id and name column names
    /// are read here as the nullable parentId and parentName.
    /// </summary>
    public BudgetViewFault FetchSummaryList(BlobRecord5 request, ConnectionScope tran)
    {
        string COMMAND_TEXT = ResourceStore.ResolveString(-415530470);

        DbDataReader reader = null;
        try
        {
            using (DbCommand command = this.database.CreateCommand(tran,
                    COMMAND_TEXT))
            {
                try
                {
                    reader = command.ExecuteReader();
                }
                catch (Exception executeException)
                {
                    if (this.database.IsCriticalException(executeException) == false)
                        return new BudgetViewFault(DatabaseErrorCode.GetDataReaderError, executeException);
                    else
                        throw;
                }
                List<PageRecord> resultSetBuildTemp = new List<PageRecord>();
                while (reader.Read())
                {
                    // id and name are cast without DBNull checks. parentId, parentName, tag and
                    // note accept nulls, and flag shares its column name with the other list
                    // reads.
                    int id = (int)reader[ResourceStore.ResolveString(-415527568)];
                    string name = (string)reader[ResourceStore.ResolveString(-415593758)];
                    int? parentId;
                    if (reader[ResourceStore.ResolveString(-415530679)] != DBNull.Value)
                        parentId = (int?)reader[ResourceStore.ResolveString(-415530679)];
                    else
                        parentId = default(int?);
                    string parentName = null;
                    if (reader[ResourceStore.ResolveString(-415594476)] != DBNull.Value)
                        parentName = (string)reader[ResourceStore.ResolveString(-415594476)];
                    string tag = null;
                    if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value)
                        tag = (string)reader[ResourceStore.ResolveString(-415611360)];
                    string note = null;
                    if (reader[ResourceStore.ResolveString(-415514675)] != DBNull.Value)
                        note = (string)reader[ResourceStore.ResolveString(-415514675)];
                    bool flag = (bool)reader[ResourceStore.ResolveString(-415514685)];
                    resultSetBuildTemp.Add(new PageRecord(id,
                        name,
                        parentId,
                        parentName,
                        tag,
                        note,
                        flag));
                }
                // An empty result gives a zero-length PageRecord array inside BudgetViewFault,
                // which is returned here as the success value, not thrown.
                PageRecord[] resultSetList = new PageRecord[resultSetBuildTemp.Count];
                resultSetBuildTemp.CopyTo(resultSetList);
                return new BudgetViewFault(resultSetList);
            }
        }
        finally
        {
            // Closes the reader on every exit, including when a cast fails during row mapping.
            if (reader != null)
                reader.Close();
        }
    }
}
