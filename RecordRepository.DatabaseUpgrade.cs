/*
 * Opens and upgrades the database, reads and compares its stored version, and runs the SQL that
 * creates schema objects, reads payment records, updates record status and removes segmented
 * records. Every SQL text, parameter name and column name is taken from ResourceStore by numeric
 * id. CheckAndUpgradeDatabase is the main path: it opens a connection, upgrades the engine when
 * opening asks for it, reads the version through ReadDatabaseVersion, and runs a cumulative chain
 * of upgrade steps chosen from that version before it closes the connection. The Build*Report
 * helpers each insert a ReportDefinition, then a period row tied to the report's row index, then
 * one or more columns tied to the period id, and stop at the first failure. Database calls rethrow
 * exceptions that database.IsCriticalException accepts and turn all others into a result object
 * that carries a DatabaseErrorCode.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using TortaRo.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Reads budget items in the id range from GetItemIdFrom to GetItemIdTo for one payment
    /// direction. Expenditure maps to 1 and Receipts to 0; any other direction is rejected with
    /// RequestError before any query runs.
    /// </summary>
    public CollectionFailure GetPaymentRecords(CatalogRequest2 request, ConnectionScope scope)
    {
        // The statement is used as a format string with one argument below, so any literal braces
        // in its text must be doubled or string.Format throws FormatException.
        string sqlStatement = ResourceStore.ResolveString(-415674972);

        int direction = 0;

        // The direction reaches the query as the integer parameter, not as the enum value, so the
        // stored column is compared against 1 or 0.
        if (request.GetPaymentDirection() == FMAPayDirection.Expenditure)
            direction = 1;
        else if (request.GetPaymentDirection() == FMAPayDirection.Receipts)
            direction = 0;
        else
            return new CollectionFailure(DatabaseErrorCode.RequestError, null);

        string fieldName = string.Empty;

        // Budget passes an empty format argument, while Financial and Transit each supply their
        // own resource fragment; any other kind returns RequestError before a command is created.
        if (request.GetAccountKind() == PaymentKind.Budget)
            fieldName = string.Empty;
        else if (request.GetAccountKind() == PaymentKind.Financial)
            fieldName = ResourceStore.ResolveString(-415674508);
        else if (request.GetAccountKind() == PaymentKind.Transit)
            fieldName = ResourceStore.ResolveString(-415674591);
        else
            return new CollectionFailure(DatabaseErrorCode.RequestError, null);

        sqlStatement = string.Format(sqlStatement, fieldName);

        // The using block disposes the command on every exit, including the early
        // GetDataReaderError return from the catch below.
        using (DbCommand command = database.CreateCommand(scope, sqlStatement))
        {
            // Both range bounds are bound as given, with no check that from is at most to, so a
            // reversed range reaches the query unchanged.
            database.AddParameter(command, ResourceStore.ResolveString(-415674386), request.GetItemIdFrom());
            database.AddParameter(command, ResourceStore.ResolveString(-415674369), request.GetItemIdTo());
            database.AddParameter(command, ResourceStore.ResolveString(-415674482), direction);

            DbDataReader reader = null;

            try
            {
                try
                {
                    // Only opening the reader is guarded. A non-critical failure here returns
                    // GetDataReaderError, while failures during Read or the column casts propagate
                    // to the caller after the finally block closes the reader.
                    reader = command.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (!database.IsCriticalException(ex))
                        return new CollectionFailure(DatabaseErrorCode.GetDataReaderError, ex);
                    else
                        throw;
                }

                List<AppointmentRecord> items = new List<AppointmentRecord>();

                int itemId;
                string itemName;
                DateTime itemDate;
                bool hasChildren;
                int itemLevel;
                string paymentDirection;
                string parentCode;

                // Each column is cast directly, so every column except the parent code must be
                // non-null and of exactly the CLR type used (int, string, DateTime, bool); a
                // DBNull or a different numeric type throws InvalidCastException.
                while (reader.Read())
                {
                    itemId = (int)reader[ResourceStore.ResolveString(-415699304)];
                    itemName = (string)reader[ResourceStore.ResolveString(-415537289)];
                    itemDate = (DateTime)reader[ResourceStore.ResolveString(-415537299)];
                    hasChildren = (bool)reader[ResourceStore.ResolveString(-415699296)];
                    itemLevel = (int)reader[ResourceStore.ResolveString(-415700661)];
                    paymentDirection = (string)reader[ResourceStore.ResolveString(-415591833)];
                    parentCode = null;

                    // The parent code is the only column checked for DBNull, so a NULL there
                    // becomes a null parentCode instead of failing the string cast.
                    if (reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                        parentCode = null;
                    else
                        parentCode = (string)reader[ResourceStore.ResolveString(-415611360)];

                    // This query fills only the first seven constructor arguments; the last five
                    // are null for every record built here.
                    items.Add(new AppointmentRecord(
                        itemId,
                        itemName,
                        itemDate,
                        hasChildren,
                        itemLevel,
                        paymentDirection,
                        parentCode,
                        null,
                        null,
                        null,
                        null,
                        null));
                }

                // The list is copied into an exactly sized array, so a query that returns no rows
                // gives an empty array inside a success result, not an error.
                AppointmentRecord[] resultItems = new AppointmentRecord[items.Count];

                items.CopyTo(resultItems);

                return new CollectionFailure(resultItems);
            }
            finally
            {
                // reader is still null when ExecuteReader failed, so this check keeps the finally
                // block from throwing on that path.
                if (reader != null)
                    reader.Close();
            }
        }
    }

    /// <summary>
    /// Runs one parameterized update with the record id and the status. The affected-row count from
    /// ExecuteNonQuery is ignored, so an id that matches no row still returns the success result.
    /// </summary>
    public InternalFailure UpdateRecordStatus(int recordId, int status, ConnectionScope scope)
    {
        string sqlStatement = ResourceStore.ResolveString(-415674465);

        using (DbCommand command = database.CreateCommand(scope, sqlStatement))
        {
            database.AddParameter(command, ResourceStore.ResolveString(-415756154), recordId);
            database.AddParameter(command, ResourceStore.ResolveString(-415696060), status);

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Non-critical failures become UpdateError together with the exception, while
                // critical ones are rethrown unchanged.
                if (!database.IsCriticalException(ex))
                    return new InternalFailure(DatabaseErrorCode.UpdateError, ex);
                else
                    throw;
            }

            return new InternalFailure();
        }
    }

    /// <summary>
    /// Runs one SQL text that has no parameters and returns no rows. Non-critical failures come
    /// back as UpdateError inside a ReleaseResult, which lets CreateSchema stop at the first script
    /// that fails.
    /// </summary>
    private ReleaseResult ExecuteScript(string sqlStatement, ConnectionScope scope)
    {
        using (DbCommand command = database.CreateCommand(scope, sqlStatement))
        {
            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                    return new ReleaseResult(DatabaseErrorCode.UpdateError, ex);
                else
                    throw;
            }

            return new ReleaseResult();
        }
    }

    public ReleaseResult CreateSchema(ConnectionScope scope)
    {
        // The fourteen script ids run in array order, so a script that needs objects made by an
        // earlier one must stay after it in this list.
        int[] scriptIds = new int[]
        {
            -415674798,
            -415674873,
            -415674817,
            -415674661,
            -415674740,
            -415674709,
            -415676065,
            -415676037,
            -415676116,
            -415675961,
            -415675913,
            -415675985,
            -415676324,
            -415676303
        };

        // The first failing result is returned as is, so the scripts after it do not run and the
        // caller sees that script's UpdateError and exception.
        foreach (int scriptId in scriptIds)
        {
            ReleaseResult res = ExecuteScript(ResourceStore.ResolveString(scriptId), scope);

            if (res.HasError())
                return res;
        }

        return new ReleaseResult();
    }

    /// <summary>
    /// Picks one SQL fragment for each ActionKind, from one set when enabled is true and from
    /// another when it is false. Both sets cover the same eleven kinds, and any other kind returns
    /// null, which DeleteRecord turns into an error.
    /// </summary>
    private string GetSegmentLabelSql(ActionKind kind, bool enabled)
    {
        if (enabled)
        {
            switch (kind)
            {
                case ActionKind.Account:
                    return ResourceStore.ResolveString(-415741456);
                case ActionKind.Contractor:
                    return ResourceStore.ResolveString(-415530062);
                case ActionKind.Department:
                    return ResourceStore.ResolveString(-415523298);
                case ActionKind.Project:
                    return ResourceStore.ResolveString(-415525835);
                case ActionKind.Item:
                    return ResourceStore.ResolveString(-415516663);
                case ActionKind.Manager:
                    return ResourceStore.ResolveString(-415735641);
                case ActionKind.Deal:
                    return ResourceStore.ResolveString(-415529799);
                case ActionKind.Currency:
                    return ResourceStore.ResolveString(-415528994);
                case ActionKind.Region:
                    return ResourceStore.ResolveString(-415751228);
                case ActionKind.Employee:
                    return ResourceStore.ResolveString(-415739286);
                case ActionKind.Group:
                    return ResourceStore.ResolveString(-415625512);
                default:
                    return null;
            }
        }

        // Reached only when enabled is false. The same eleven kinds map here to the second
        // fragment set.
        switch (kind)
        {
            case ActionKind.Account:
                return ResourceStore.ResolveString(-415602505);
            case ActionKind.Contractor:
                return ResourceStore.ResolveString(-415530491);
            case ActionKind.Department:
                return ResourceStore.ResolveString(-415612778);
            case ActionKind.Project:
                return ResourceStore.ResolveString(-415544649);
            case ActionKind.Item:
                return ResourceStore.ResolveString(-415516467);
            case ActionKind.Manager:
                return ResourceStore.ResolveString(-415628450);
            case ActionKind.Deal:
                return ResourceStore.ResolveString(-415529206);
            case ActionKind.Currency:
                return ResourceStore.ResolveString(-415529045);
            case ActionKind.Region:
                return ResourceStore.ResolveString(-415751258);
            case ActionKind.Employee:
                return ResourceStore.ResolveString(-415739184);
            case ActionKind.Group:
                return ResourceStore.ResolveString(-415625352);
        }

        return null;
    }

    /// <summary>
    /// Follows the same kind and flag selection as GetSegmentLabelSql but yields the second format
    /// argument for DeleteRecord. The two methods must support the same kinds, or DeleteRecord
    /// fails on whichever of them returns null.
    /// </summary>
    private string GetSegmentCodeSql(ActionKind kind, bool enabled)
    {
        if (enabled)
        {
            switch (kind)
            {
                case ActionKind.Account:
                    return ResourceStore.ResolveString(-415740679);
                case ActionKind.Contractor:
                    return ResourceStore.ResolveString(-415530679);
                case ActionKind.Department:
                    return ResourceStore.ResolveString(-415523497);
                case ActionKind.Project:
                    return ResourceStore.ResolveString(-415528033);
                case ActionKind.Item:
                    return ResourceStore.ResolveString(-415514872);
                case ActionKind.Manager:
                    return ResourceStore.ResolveString(-415733848);
                case ActionKind.Deal:
                    return ResourceStore.ResolveString(-415732031);
                case ActionKind.Currency:
                    return ResourceStore.ResolveString(-415731661);
                case ActionKind.Region:
                    return ResourceStore.ResolveString(-415750220);
                case ActionKind.Employee:
                    return ResourceStore.ResolveString(-415738332);
                case ActionKind.Group:
                    return ResourceStore.ResolveString(-415742751);
                default:
                    return null;
            }
        }

        switch (kind)
        {
            case ActionKind.Account:
                return ResourceStore.ResolveString(-415531201);
            case ActionKind.Contractor:
                return ResourceStore.ResolveString(-415527568);
            case ActionKind.Department:
                return ResourceStore.ResolveString(-415531220);
            case ActionKind.Project:
                return ResourceStore.ResolveString(-415525259);
            case ActionKind.Item:
                return ResourceStore.ResolveString(-415515682);
            case ActionKind.Manager:
                return ResourceStore.ResolveString(-415531057);
            case ActionKind.Deal:
                return ResourceStore.ResolveString(-415730274);
            case ActionKind.Currency:
                return ResourceStore.ResolveString(-415729265);
            case ActionKind.Region:
                return ResourceStore.ResolveString(-415751498);
            case ActionKind.Employee:
                return ResourceStore.ResolveString(-415736358);
            case ActionKind.Group:
                return ResourceStore.ResolveString(-415743012);
        }

        return null;
    }

    public ResultException DeleteRecord(SegmentedPayload payload, ConnectionScope scope)
    {
        // labelSql becomes format argument 0 and codeSql becomes argument 1 of the resource
        // template, so the template must refer to them by those indexes.
        string labelSql = GetSegmentLabelSql(payload.GetKind(), payload.IsEnabled());

        // An unsupported kind returns UpdateError, not DeleteError, and no command is created.
        if (labelSql == null)
            return new ResultException(DatabaseErrorCode.UpdateError, null);

        string codeSql = GetSegmentCodeSql(payload.GetKind(), payload.IsEnabled());

        if (codeSql == null)
            return new ResultException(DatabaseErrorCode.UpdateError, null);

        string sqlStatement = ResourceStore.ResolveString(-415676375);

        sqlStatement = string.Format(sqlStatement, labelSql, codeSql);

        using (DbCommand command = database.CreateCommand(scope, sqlStatement))
        {
            // Only the number and the active flag are bound as parameters; the kind and the
            // enabled flag act on the statement only through the formatted fragments.
            database.AddParameter(command, ResourceStore.ResolveString(-415676207), payload.GetNumber());
            database.AddParameter(command, ResourceStore.ResolveString(-415676181), payload.IsActive());

            try
            {
                command.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Execution failures are reported as DeleteError, which keeps them apart from the
                // UpdateError used for an unsupported kind.
                if (!database.IsCriticalException(ex))
                    return new ResultException(DatabaseErrorCode.DeleteError, ex);
                else
                    throw;
            }

            // A success result is a ResultException built around an empty ErrorInfo.
            return new ResultException(new ErrorInfo());
        }
    }

    /// <summary>
    /// Static so that ReadDatabaseVersion can put the name into each comparison result it returns.
    /// </summary>
    public static string GetDatabaseName()
    {
        return SystemDefaults.GetShortKey();
    }

    /// <summary>
    /// ReadDatabaseVersion compares the stored major version against this value, which comes from
    /// SystemDefaults.GetMaxRetries; the minor version comes from GetMinRetries below.
    /// </summary>
    public static int GetRequiredMajorVersion()
    {
        return SystemDefaults.GetMaxRetries();
    }

    public static int GetRequiredMinorVersion()
    {
        return SystemDefaults.GetMinRetries();
    }

    /// <summary>
    /// Reads the stored version with a scalar query on the given connection, wrapped in a new
    /// ConnectionScope whose second argument is null. It then parses the text as major.minor and
    /// compares it with the required version. Format problems return VersionDefinitionError.
    /// Otherwise the result states whether the stored version is older, newer or equal, and carries
    /// the trimmed text, both parsed numbers, the database name and both required numbers.
    /// </summary>
    private SourceException ReadDatabaseVersion(DbConnection connection)
    {
        string dbVersion = ResourceStore.ResolveString(-415676166);
        // dbMajor and dbMinor start at 2 and 0, but every path that reaches the comparison has
        // overwritten them through TryParse.
        int dbMajor = 2;
        int dbMinor = 0;
        string val = null;

        string sqlStatement = ResourceStore.ResolveString(-415676276);

        using (DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sqlStatement))
        {
            try
            {
                object value = command.ExecuteScalar();

                // A null scalar, meaning no row, falls back to the resource default text. A NULL
                // column value is DBNull rather than null, so it takes the ToString branch, gives
                // an empty string and fails the two-part check below.
                if (value != null)
                    val = value.ToString();
                else
                    val = ResourceStore.ResolveString(-415676166);
            }
            catch (Exception ex)
            {
                // A non-critical query failure is not reported. The default resource text is
                // parsed in its place, so a failed read is handled the same way as a missing row.
                if (database.IsCriticalException(ex))
                    throw;

                val = ResourceStore.ResolveString(-415676166);
            }

            // dbVersion keeps the trimmed text for the result, while the split below works on the
            // untrimmed value and trims each part separately instead.
            dbVersion = val.Trim();

            // RemoveEmptyEntries drops empty segments, so "4..6" still parses as 4 and 6, while
            // "4.6.1" has three parts and "4" has one, and both are rejected.
            string[] items = val.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);

            if (items.Length != 2)
                return new SourceException(DatabaseErrorCode.VersionDefinitionError, null);

            if (!int.TryParse(items[0].Trim(), out dbMajor))
                return new SourceException(DatabaseErrorCode.VersionDefinitionError, null);

            if (!int.TryParse(items[1].Trim(), out dbMinor))
                return new SourceException(DatabaseErrorCode.VersionDefinitionError, null);

            // Major versions below 2 and negative minors, such as "1.9" or "4.-1", are rejected as
            // definition errors even though they parse as integers.
            if (dbMajor < 2 || dbMinor < 0)
                return new SourceException(DatabaseErrorCode.VersionDefinitionError, null);
        }

        // The major number decides first, and the minor is compared only when the majors match. If
        // the required version were 4.7, a stored 4.6 would be older, 5.0 newer, 3.9 older and 4.7
        // equal.
        if (dbMajor < GetRequiredMajorVersion())
            return new SourceException(DataSource.DocumentOlderThanProgram, dbVersion, dbMajor, dbMinor, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
        else if (dbMajor > GetRequiredMajorVersion())
            return new SourceException(DataSource.DocumentNewerThanProgram, dbVersion, dbMajor, dbMinor, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
        else
        {
            if (dbMinor < GetRequiredMinorVersion())
                return new SourceException(DataSource.DocumentOlderThanProgram, dbVersion, dbMajor, dbMinor, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
            else if (dbMinor > GetRequiredMinorVersion())
                return new SourceException(DataSource.DocumentNewerThanProgram, dbVersion, dbMajor, dbMinor, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
            else
                return new SourceException(DataSource.DocumentEqualToProgram, dbVersion, dbMajor, dbMinor, GetDatabaseName(), GetRequiredMajorVersion(), GetRequiredMinorVersion());
        }
    }

    /// <summary>
    /// Runs the check and upgrade first and calls database.FinishInitialization only when that
    /// result reports no error, so a failed check leaves initialization unfinished and returns the
    /// check's result to the caller.
    /// </summary>
    public InternalError InitializeDatabase()
    {
        InternalError res = CheckAndUpgradeDatabase();

        if (res.HasError())
            return res;

        database.FinishInitialization();

        return res;
    }

    /// <summary>
    /// Opens its own connection instead of taking a scope, so it can upgrade the engine before
    /// anything else. The upgrade steps then share that one connection, which the finally block
    /// closes on every exit once the holder exists.
    /// </summary>
    public InternalError CheckAndUpgradeDatabase()
    {
        DbConnection connection = null;
        bool engineUpgradeRequired = false;

        try
        {
            connection = database.CreateConnection();
            database.OpenConnection(connection);
        }
        catch (Exception ex)
        {
            if (database.IsCriticalException(ex))
                throw;

            // A non-critical open failure is retried only when database.IsEngineUpgradeRequired
            // recognizes it; any other failure returns OpenConnectionError straight away.
            if (!database.IsEngineUpgradeRequired(ex))
                return new InternalError(DatabaseErrorCode.OpenConnectionError, ex);

            engineUpgradeRequired = true;
        }

        if (engineUpgradeRequired)
        {
            try
            {
                // The engine upgrade works from the connection string, not from the failed
                // connection object, and a fresh connection is created and opened afterwards.
                database.UpgradeEngine(database.GetConnectionString());
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                    return new InternalError(DatabaseErrorCode.UpdateDBEngineError, ex);
                else
                    throw;
            }

            try
            {
                // A failure on this second open is not retried again and returns
                // OpenConnectionError.
                connection = database.CreateConnection();
                database.OpenConnection(connection);
            }
            catch (Exception ex)
            {
                if (!database.IsCriticalException(ex))
                    return new InternalError(DatabaseErrorCode.OpenConnectionError, ex);
                else
                    throw;
            }
        }

        // The holder wraps the connection so that the finally block can close it through
        // CloseConnection, including on the early returns below.
        PayloadFault holder = new PayloadFault(new ConnectionScope(connection, null));

        try
        {
            SourceException version = ReadDatabaseVersion(holder.GetPayload().GetConnection());

            if (version.HasError())
                return new InternalError(version.GetErrorCode(), version.GetException());

            // An equal version needs no work and returns NoError. A newer database returns
            // DBNewerThanProgram without any change, so only older versions reach the step
            // selection.
            if (version.GetSource() == DataSource.DocumentEqualToProgram)
                return new InternalError(DatabaseErrorCode.NoError, null);

            if (version.GetSource() == DataSource.DocumentNewerThanProgram)
                return new InternalError(DatabaseErrorCode.DBNewerThanProgram, null);

            // The parsed major and minor numbers come back through GetLine and GetColumn of the
            // version result.
            int dbMajor = version.GetLine();
            int dbMinor = version.GetColumn();
            int firstStep;

            // Only five older versions can be upgraded: 3.0, 4.0, 4.5, 4.6 and 4.7. Any other
            // older version, such as 4.1 or 2.9, returns VersionDefinitionError before anything is
            // changed.
            if (dbMajor == 3 && dbMinor == 0)
                firstStep = 0;
            else if (dbMajor == 4 && dbMinor == 0)
                firstStep = 1;
            else if (dbMajor == 4 && dbMinor == 5)
                firstStep = 2;
            else if (dbMajor == 4 && dbMinor == 6)
                firstStep = 3;
            else if (dbMajor == 4 && dbMinor == 7)
                firstStep = 4;
            else
                return new InternalError(DatabaseErrorCode.VersionDefinitionError, null);

            InternalError stepResult;

            // The steps are cumulative, and each one runs when firstStep is at or below its index.
            // So 3.0 (step 0) runs all four steps and then cleanup, 4.5 (step 2) runs CreateLinks,
            // ImportBlobsWithMarkers and cleanup, and 4.7 (step 4) runs only cleanup. The first
            // step that fails ends the chain with its own result.
            if (firstStep <= 0)
            {
                stepResult = InstallReportSchema(holder.GetPayload().GetConnection());

                if (stepResult.HasError())
                    return stepResult;
            }

            if (firstStep <= 1)
            {
                stepResult = CreateSchema(holder.GetPayload().GetConnection());

                if (stepResult.HasError())
                    return stepResult;
            }

            if (firstStep <= 2)
            {
                stepResult = CreateLinks(holder.GetPayload().GetConnection());

                if (stepResult.HasError())
                    return stepResult;
            }

            if (firstStep <= 3)
            {
                stepResult = ImportBlobsWithMarkers(holder.GetPayload().GetConnection());

                if (stepResult.HasError())
                    return stepResult;
            }

            // Cleanup runs for every version that can be upgraded, and its result becomes the
            // method's result.
            return RunCleanupScripts(holder.GetPayload().GetConnection());
        }
        finally
        {
            CloseConnection(holder.GetPayload());
        }
    }

    /// <summary>
    /// Same as BuildPeriodReportCore with insertAsReport set to false, so the report is stored
    /// through InsertDetailed rather than InsertReportAndGetId.
    /// </summary>
    private InternalError BuildPeriodReport(ConnectionScope scope, ExecutionResult execution, string name, string description, DataTier tier, bool planMode, PeriodType periodType)
    {
        return BuildPeriodReportCore(scope, execution, name, description, tier, planMode, periodType, false);
    }

    /// <summary>
    /// Builds a report grouped by one fixed column plus the requested tier and inserts it. It then
    /// adds one period row for periodType, followed by plan and fact columns, with a year-plan
    /// column only for month, month-range and year periods. Each insert needs the id from the one
    /// before it, so the first failure returns its error and nothing after it is inserted.
    /// </summary>
    private InternalError BuildPeriodReportCore(ConnectionScope scope, ExecutionResult execution, string name, string description, DataTier tier, bool planMode, PeriodType periodType, bool insertAsReport)
    {
        // All six column settings start at -1 and unselected; only the fixed column and the tier's
        // column change below.
        bool itemSelected = false;
        bool contractorSelected = false;
        bool projectSelected = false;
        bool departmentSelected = false;
        bool managerSelected = false;
        bool regionSelected = false;
        int itemValue = -1;
        int contractorValue = -1;
        int projectValue = -1;
        int departmentValue = -1;
        int managerValue = -1;
        int regionValue = -1;

        // Plan mode fixes department at 1 and gives the tier's column 0 and selected. Department
        // is not a case here, so a Department tier leaves only the fixed department setting.
        // Example: planMode true with tier Region gives department 1, region 0 and selected, and
        // -1 for all the others.
        if (planMode)
        {
            departmentValue = 1;

            switch (tier)
            {
                case DataTier.Item:
                    itemValue = 0;
                    itemSelected = true;
                    break;
                case DataTier.Contractor:
                    contractorValue = 0;
                    contractorSelected = true;
                    break;
                case DataTier.Project:
                    projectValue = 0;
                    projectSelected = true;
                    break;
                case DataTier.Manager:
                    managerValue = 0;
                    managerSelected = true;
                    break;
                case DataTier.Region:
                    regionValue = 0;
                    regionSelected = true;
                    break;
            }
        }
        else
        {
            // Outside plan mode, project is fixed at 1. A Project tier only marks it selected and
            // keeps the value 1, while Department is handled as an ordinary tier here.
            projectValue = 1;

            switch (tier)
            {
                case DataTier.Item:
                    itemValue = 0;
                    itemSelected = true;
                    break;
                case DataTier.Contractor:
                    contractorValue = 0;
                    contractorSelected = true;
                    break;
                case DataTier.Project:
                    projectSelected = true;
                    break;
                case DataTier.Department:
                    departmentValue = 0;
                    departmentSelected = true;
                    break;
                case DataTier.Manager:
                    managerValue = 0;
                    managerSelected = true;
                    break;
                case DataTier.Region:
                    regionValue = 0;
                    regionSelected = true;
                    break;
            }
        }

        // The new report gets the id -1. The positional nulls leave the unused column options
        // unset, and the final column option uses 0 with selection on.
        ReportDefinition report = new ReportDefinition(-1, name, execution.GetOwner().GetId(), null, description,
            new ColumnOptions(true, itemValue, itemSelected),
            new ColumnOptions(true, contractorValue, contractorSelected),
            new ColumnOptions(true, projectValue, projectSelected),
            new ColumnOptions(true, departmentValue, departmentSelected),
            new ColumnOptions(true, managerValue, managerSelected),
            null, null, null, null, null, null, null, null, null, null, null, null,
            new ColumnOptions(true, regionValue, regionSelected),
            null, null,
            SelectionMode2.SelectAll, SelectionMode2.SelectAll, SelectionMode.SelectAll, TotalMode.None,
            new int[0], new int[0], new ColumnOptions(true, 0, true), false);

        ReportInsertError insertResult = null;

        // insertAsReport picks between the two insert paths; both return a ReportInsertError whose
        // record supplies the row index used next.
        if (insertAsReport)
            insertResult = InsertReportAndGetId(report, scope);
        else
            insertResult = InsertDetailed(report, scope);

        // The period row below needs the inserted record's row index, so the report insert has to
        // succeed before anything else is added.
        if (insertResult.HasError())
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());

        string periodCaption = string.Empty;
        bool addYearPlan = false;

        // A period type outside these five leaves an empty caption and adds no year-plan column,
        // and the period row is still inserted.
        switch (periodType)
        {
            case PeriodType.Date:
                periodCaption = UiResources.GetDateCaption();
                addYearPlan = false;
                break;
            case PeriodType.DateRange:
                periodCaption = UiResources.GetDateRangeCaption();
                addYearPlan = false;
                break;
            case PeriodType.Month:
                periodCaption = UiResources.GetMonthCaption();
                addYearPlan = true;
                break;
            case PeriodType.MonthRange:
                periodCaption = UiResources.GetMonthRangeCaption();
                addYearPlan = true;
                break;
            case PeriodType.Year:
                periodCaption = UiResources.GetYearCaption();
                addYearPlan = true;
                break;
        }

        // The period row links to the report by row index and stores periodType as converted by
        // ColumnInfo.ToPeriodValue. Its id is what the columns inserted next attach to.
        ErrorCodeException periodResult = InsertPairAndGetId(periodCaption, insertResult.GetRecord().GetRowIndex(), ColumnInfo.ToPeriodValue(periodType), scope);

        if (periodResult.HasError())
            return new InternalError(periodResult.GetErrorCode(), periodResult.GetException());

        // The month-plan column passes false for both flags, while the fact and year-plan columns
        // pass true for both.
        ErrorCodeException planResult = InsertReportColumnAndGetId(UiResources.GetMonthPlanCaption(), periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.MonthPlan), false, false, ReportColumnSegmentationType.NoSegmentation, scope);

        if (planResult.HasError())
            return new InternalError(planResult.GetErrorCode(), planResult.GetException());

        ErrorCodeException factResult = InsertReportColumnAndGetId(UiResources.GetFactCaption(), periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.Fact), true, true, ReportColumnSegmentationType.NoSegmentation, scope);

        if (factResult.HasError())
            return new InternalError(factResult.GetErrorCode(), factResult.GetException());

        if (addYearPlan)
        {
            ErrorCodeException yearPlanResult = InsertReportColumnAndGetId(UiResources.GetYearPlanCaption(), periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.YearPlan), true, true, ReportColumnSegmentationType.NoSegmentation, scope);

            if (yearPlanResult.HasError())
                return new InternalError(yearPlanResult.GetErrorCode(), yearPlanResult.GetException());
        }

        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Creates a yearly report with one column segmented by months with a total, whose type is
    /// month plan in plan mode and fact otherwise. Unlike the period builder, every column option
    /// is marked selected and the tier's column gets 0. Project is not among the cases, so a
    /// Project tier leaves all six values at -1.
    /// </summary>
    private InternalError BuildYearReport(ConnectionScope scope, ExecutionResult execution, string name, string description, DataTier tier, bool planMode)
    {
        int itemValue = -1;
        int contractorValue = -1;
        int projectValue = -1;
        int departmentValue = -1;
        int managerValue = -1;
        int regionValue = -1;

        switch (tier)
        {
            case DataTier.Item:
                itemValue = 0;
                break;
            case DataTier.Contractor:
                contractorValue = 0;
                break;
            case DataTier.Department:
                departmentValue = 0;
                break;
            case DataTier.Manager:
                managerValue = 0;
                break;
            case DataTier.Region:
                regionValue = 0;
                break;
        }

        // The last column option here uses -1 where the other builders use 0.
        ReportDefinition report = new ReportDefinition(-1, name, execution.GetOwner().GetId(), null, description,
            new ColumnOptions(true, itemValue, true),
            new ColumnOptions(true, contractorValue, true),
            new ColumnOptions(true, projectValue, true),
            new ColumnOptions(true, departmentValue, true),
            new ColumnOptions(true, managerValue, true),
            null, null, null, null, null, null, null, null, null, null, null, null,
            new ColumnOptions(true, regionValue, true),
            null, null,
            SelectionMode2.SelectAll, SelectionMode2.SelectAll, SelectionMode.SelectAll, TotalMode.None,
            new int[0], new int[0], new ColumnOptions(true, -1, true), false);

        ReportInsertError insertResult = null;

        // This builder always stores the report through InsertReportAndGetId and has no
        // InsertDetailed path.
        insertResult = InsertReportAndGetId(report, scope);

        if (insertResult.HasError())
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());

        ErrorCodeException periodResult = InsertPairAndGetId(UiResources.GetYearPeriodName(), insertResult.GetRecord().GetRowIndex(), ColumnInfo.ToPeriodValue(PeriodType.Year), scope);

        if (periodResult.HasError())
            return new InternalError(periodResult.GetErrorCode(), periodResult.GetException());

        ReportColumnType columnType = ReportColumnType.Fact;

        if (planMode)
            columnType = ReportColumnType.MonthPlan;
        else
            columnType = ReportColumnType.Fact;

        ErrorCodeException columnResult = InsertReportColumnAndGetId(UiResources.GetMonthPlanCaption(), periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(columnType), false, false, ReportColumnSegmentationType.ByMonthsWithTotalColumn, scope);

        if (columnResult.HasError())
            return new InternalError(columnResult.GetErrorCode(), columnResult.GetException());

        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Creates a report grouped by the tier's column at level 1, with one period and one segmented
    /// column. When monthly is true it uses a month period split by days, otherwise a year period
    /// split by months, each with a total column.
    /// </summary>
    private InternalError BuildMonthlyReport(ConnectionScope scope, ExecutionResult execution, string name, string description, ColumnSource source, bool monthly, bool excludeHolding, bool progressiveTotal, DataTier tier)
    {
        int itemValue = -1;
        int contractorValue = -1;
        int projectValue = -1;
        int departmentValue = -1;
        int managerValue = -1;
        int regionValue = -1;

        // Every tier, Project included, sets its own column to 1; any other tier value leaves all
        // six settings at -1.
        switch (tier)
        {
            case DataTier.Item:
                itemValue = 1;
                break;
            case DataTier.Contractor:
                contractorValue = 1;
                break;
            case DataTier.Department:
                departmentValue = 1;
                break;
            case DataTier.Manager:
                managerValue = 1;
                break;
            case DataTier.Region:
                regionValue = 1;
                break;
            case DataTier.Project:
                projectValue = 1;
                break;
        }

        SelectionMode selection = SelectionMode.SelectAll;

        // excludeHolding narrows the row selection, and progressiveTotal below switches to a
        // progressive total with a start sum; the defaults are select all and no total.
        if (excludeHolding)
            selection = SelectionMode.SelectNotInHoldingOrEmpty;

        TotalMode totalMode = TotalMode.None;

        if (progressiveTotal)
            totalMode = TotalMode.ProgressiveTotalWithStartSum;

        // This builder passes null where BuildYearReport passes empty arrays, and true as the
        // final argument.
        ReportDefinition report = new ReportDefinition(-1, name, execution.GetOwner().GetId(), null, description,
            new ColumnOptions(true, itemValue, true),
            new ColumnOptions(true, contractorValue, true),
            new ColumnOptions(true, projectValue, true),
            new ColumnOptions(true, departmentValue, true),
            new ColumnOptions(true, managerValue, true),
            null, null, null, null, null, null, null, null, null, null, null, null,
            new ColumnOptions(true, regionValue, true),
            null, null,
            SelectionMode2.SelectAll, SelectionMode2.SelectAll, selection, totalMode,
            null, null, new ColumnOptions(true, 0, true), true);

        ReportInsertError insertResult = null;

        insertResult = InsertReportAndGetId(report, scope);

        if (insertResult.HasError())
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());

        PeriodType periodType = PeriodType.Year;
        string periodCaption = UiResources.GetYearPeriodName();

        if (monthly)
        {
            periodType = PeriodType.Month;
            periodCaption = UiResources.GetMonthPeriodName();
        }

        ErrorCodeException periodResult = InsertPairAndGetId(periodCaption, insertResult.GetRecord().GetRowIndex(), ColumnInfo.ToPeriodValue(periodType), scope);

        if (periodResult.HasError())
            return new InternalError(periodResult.GetErrorCode(), periodResult.GetException());

        string columnCaption = UiResources.GetMonthPlanCaption();
        ReportColumnType columnType = ReportColumnType.Fact;
        ReportColumnSegmentationType segmentation = ReportColumnSegmentationType.ByDaysWithTotalColumn;

        // Segmentation follows the period: days for a month period and months for a year period.
        if (!monthly)
            segmentation = ReportColumnSegmentationType.ByMonthsWithTotalColumn;

        // The column type depends on both source and period. Plan and prediction pick the month or
        // year variant to match monthly, while fact is the same either way. Example: source
        // Prediction with monthly false gives a YearPrediction column with month segmentation in a
        // year period.
        switch (source)
        {
            case ColumnSource.Fact:
                columnType = ReportColumnType.Fact;
                columnCaption = UiResources.GetFactCaption();
                break;
            case ColumnSource.Plan:
                if (monthly)
                {
                    columnType = ReportColumnType.MonthPlan;
                    columnCaption = UiResources.GetMonthPlanCaption();
                }
                else
                {
                    columnType = ReportColumnType.YearPlan;
                    columnCaption = UiResources.GetYearPlanCaption();
                }
                break;
            case ColumnSource.Prediction:
                if (monthly)
                {
                    columnType = ReportColumnType.MonthPrediction;
                    columnCaption = UiResources.GetMonthPredictionCaption();
                }
                else
                {
                    columnType = ReportColumnType.YearPrediction;
                    columnCaption = UiResources.GetYearPredictionCaption();
                }
                break;
        }

        ErrorCodeException columnResult = InsertReportColumnAndGetId(columnCaption, periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(columnType), false, false, segmentation, scope);

        if (columnResult.HasError())
            return new InternalError(columnResult.GetErrorCode(), columnResult.GetException());

        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Two-tier builder shared by the date-range and typed wrappers. The first tier's column gets
    /// level 1 and the second tier's column level 2, then one period and one or two columns are
    /// inserted in that order.
    /// </summary>
    private InternalError BuildReportSet(ConnectionScope scope, ExecutionResult execution, string name, string description, PeriodType periodType, string periodCaption, SelectionMode selection, bool progressiveTotal, DataTier firstTier, DataTier secondTier, string firstColumnCaption, ReportColumnType firstColumnType, ReportColumnSegmentationType firstSegmentation, string secondColumnCaption, ReportColumnType secondColumnType, ReportColumnSegmentationType secondSegmentation)
    {
        int itemValue = -1;
        int contractorValue = -1;
        int projectValue = -1;
        int departmentValue = -1;
        int managerValue = -1;
        int regionValue = -1;

        switch (firstTier)
        {
            case DataTier.Item:
                itemValue = 1;
                break;
            case DataTier.Contractor:
                contractorValue = 1;
                break;
            case DataTier.Department:
                departmentValue = 1;
                break;
            case DataTier.Manager:
                managerValue = 1;
                break;
            case DataTier.Region:
                regionValue = 1;
                break;
            case DataTier.Project:
                projectValue = 1;
                break;
        }

        // The second switch runs after the first, so passing the same tier twice leaves that
        // column at 2. DataTier.None matches no case and adds no second level.
        switch (secondTier)
        {
            case DataTier.Item:
                itemValue = 2;
                break;
            case DataTier.Contractor:
                contractorValue = 2;
                break;
            case DataTier.Department:
                departmentValue = 2;
                break;
            case DataTier.Manager:
                managerValue = 2;
                break;
            case DataTier.Region:
                regionValue = 2;
                break;
            case DataTier.Project:
                projectValue = 2;
                break;
        }

        TotalMode totalMode = TotalMode.None;

        if (progressiveTotal)
            totalMode = TotalMode.ProgressiveTotalWithStartSum;

        ReportDefinition report = new ReportDefinition(-1, name, execution.GetOwner().GetId(), null, description,
            new ColumnOptions(true, itemValue, false),
            new ColumnOptions(true, contractorValue, false),
            new ColumnOptions(true, projectValue, false),
            new ColumnOptions(true, departmentValue, false),
            new ColumnOptions(true, managerValue, false),
            null, null, null, null, null, null, null, null, null, null, null, null,
            new ColumnOptions(true, regionValue, true),
            null, null,
            SelectionMode2.SelectAll, SelectionMode2.SelectAll, selection, totalMode,
            null, null, new ColumnOptions(true, 0, true), true);

        ReportInsertError insertResult = null;

        insertResult = InsertReportAndGetId(report, scope);

        if (insertResult.HasError())
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());

        // The period caption and type come from the caller, so the wrappers decide how the period
        // is named.
        ErrorCodeException periodResult = InsertPairAndGetId(periodCaption, insertResult.GetRecord().GetRowIndex(), ColumnInfo.ToPeriodValue(periodType), scope);

        if (periodResult.HasError())
            return new InternalError(periodResult.GetErrorCode(), periodResult.GetException());

        ErrorCodeException firstResult = InsertReportColumnAndGetId(firstColumnCaption, periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(firstColumnType), false, false, firstSegmentation, scope);

        if (firstResult.HasError())
            return new InternalError(firstResult.GetErrorCode(), firstResult.GetException());

        // A null second caption skips the second column entirely, so secondColumnType and
        // secondSegmentation are not read in that case.
        if (secondColumnCaption != null)
        {
            ErrorCodeException secondResult = InsertReportColumnAndGetId(secondColumnCaption, periodResult.GetId(), ReportColumnInfo.ToColumnTypeValue(secondColumnType), true, true, secondSegmentation, scope);

            if (secondResult.HasError())
                return new InternalError(secondResult.GetErrorCode(), secondResult.GetException());
        }

        return new InternalError(DatabaseErrorCode.NoError, null);
    }

    /// <summary>
    /// Builds a date-range report with one tier level, the given selection and no progressive
    /// total. It adds two unsegmented columns: month plan first, then a fact column under the
    /// actual-value caption.
    /// </summary>
    private InternalError BuildDateRangeReport(ConnectionScope scope, ExecutionResult execution, string name, string description, SelectionMode selection, DataTier tier)
    {
        return BuildReportSet(scope, execution, name, description, PeriodType.DateRange, UiResources.GetDateRangePeriodName(), selection, false, tier, DataTier.None,
            UiResources.GetMonthPlanCaption(), ReportColumnType.MonthPlan, ReportColumnSegmentationType.NoSegmentation,
            UiResources.GetActualCaption(), ReportColumnType.Fact, ReportColumnSegmentationType.NoSegmentation);
    }

    /// <summary>
    /// Maps the period type and column type to their resource captions and builds a single-column
    /// report through BuildReportSet. An unknown period or column type leaves an empty caption, and
    /// that caption is still inserted.
    /// </summary>
    private InternalError BuildTypedReport(ConnectionScope scope, ExecutionResult execution, string name, string description, PeriodType periodType, SelectionMode selection, bool progressiveTotal, DataTier firstTier, DataTier secondTier, ReportColumnType columnType, ReportColumnSegmentationType segmentation)
    {
        string periodCaption = string.Empty;

        switch (periodType)
        {
            case PeriodType.Date:
                periodCaption = UiResources.GetDatePeriodName();
                break;
            case PeriodType.DateRange:
                periodCaption = UiResources.GetDateRangePeriodName();
                break;
            case PeriodType.Month:
                periodCaption = UiResources.GetMonthPeriodName();
                break;
            case PeriodType.MonthRange:
                periodCaption = UiResources.GetMonthRangePeriodName();
                break;
            case PeriodType.Year:
                periodCaption = UiResources.GetYearPeriodName();
                break;
        }

        string columnCaption = string.Empty;

        switch (columnType)
        {
            case ReportColumnType.Fact:
                columnCaption = UiResources.GetFactCaption();
                break;
            case ReportColumnType.MonthPlan:
                columnCaption = UiResources.GetMonthPlanCaption();
                break;
            case ReportColumnType.MonthPrediction:
                columnCaption = UiResources.GetMonthPredictionCaption();
                break;
            case ReportColumnType.YearPlan:
                columnCaption = UiResources.GetYearPlanCaption();
                break;
            case ReportColumnType.YearPrediction:
                columnCaption = UiResources.GetYearPredictionCaption();
                break;
        }

        // The null second caption makes BuildReportSet insert only the first column, so the
        // trailing Fact and NoSegmentation arguments are never read.
        return BuildReportSet(scope, execution, name, description, periodType, periodCaption, selection, progressiveTotal, firstTier, secondTier,
            columnCaption, columnType, segmentation,
            null, ReportColumnType.Fact, ReportColumnSegmentationType.NoSegmentation);
    }
}
