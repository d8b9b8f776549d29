internal sealed partial class RecordRepository : IReportingService {
    /// <summary>
    /// Builds the schema and its built-in report set in a fixed order: fourteen statements, then
    /// four locked group entries each followed by its reports, then one final statement. Every step
    /// returns at the first error, and work done by earlier steps stays in the database. Errors
    /// from ExecuteSqlStatement are returned as they are. Errors from the insert and report calls
    /// are copied into a new InternalError with the same code and exception.
    /// </summary>
    private InternalError CreateSchema(System.Data.Common.DbConnection connection) {
        InternalError result = null;
        // Each statement runs only if all earlier ones succeeded, so a new statement has to be
        // given its place in this chain.
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415690374));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415690640));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415689835));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415690087));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415687560));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415687476));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415687543));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415686848));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415686888));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415686676));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415686968));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415688432));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415688223));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415688260));
        if (result.HasError()) {
            return result;
        }
        // One scope over the same connection is shared by every group insert and report call
        // below.
        ConnectionScope scope = new ConnectionScope(connection, null);
        // A group entry with id 0, no data and a localized title, marked locked before it is
        // inserted.
        NamedBlobEntry entry = new NamedBlobEntry(0, (byte[])null, UiResources.PlanReportsTitle(), default(int?));
        entry.SetLocked(true);
        // This insert result is passed to each following report call, so the next six reports go
        // with this entry. Reassigning insertResult later sends the next reports to the next
        // group.
        ExecutionResult insertResult = InsertTagChecked(entry, scope);
        if (insertResult.HasError()) {
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());
        }
        // The arguments after the two resource strings are: period type, selection mode, a flag,
        // two DataTier values, column type and column segmentation. In this group the period
        // decides the segmentation and column type. Year and MonthRange use
        // ByMonthsWithTotalColumn with YearPlan. Month and DateRange use ByDaysWithTotalColumn
        // with MonthPlan.
        InternalError reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415688606), ResourceStore.ResolveString(-415688647), TortaRo.Common.PeriodType.Year, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.YearPlan, TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415687953), ResourceStore.ResolveString(-415688030), TortaRo.Common.PeriodType.Month, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.MonthPlan, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        // The three DateRange reports differ only in selection mode, the flag and the first tier:
        // SelectInHolding with false and tier 3, SelectAll with false and tier 3, and SelectAll
        // with true and tier 5.
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415635632), ResourceStore.ResolveString(-415635669), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectInHolding, false, (DataTier)3, (DataTier)7, TortaRo.Common.ReportColumnType.MonthPlan, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415635954), ResourceStore.ResolveString(-415635753), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectAll, false, (DataTier)3, (DataTier)7, TortaRo.Common.ReportColumnType.MonthPlan, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415637030), ResourceStore.ResolveString(-415637057), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.MonthPlan, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415637338), ResourceStore.ResolveString(-415636735), TortaRo.Common.PeriodType.MonthRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.YearPlan, TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        // The fact group reuses entry and insertResult. Its six reports match the plan group's
        // period, selection, flag, tier and segmentation arguments one for one, with Fact as the
        // column type.
        entry = new NamedBlobEntry(0, (byte[])null, UiResources.FactReportsTitle(), default(int?));
        entry.SetLocked(true);
        insertResult = InsertTagChecked(entry, scope);
        if (insertResult.HasError()) {
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415636987), ResourceStore.ResolveString(-415636774), TortaRo.Common.PeriodType.Year, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415634289), ResourceStore.ResolveString(-415633576), TortaRo.Common.PeriodType.Month, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415635085), ResourceStore.ResolveString(-415634980), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectInHolding, false, (DataTier)3, (DataTier)7, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415635395), ResourceStore.ResolveString(-415635300), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectAll, false, (DataTier)3, (DataTier)7, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415634531), ResourceStore.ResolveString(-415634824), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByDaysWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415632007), ResourceStore.ResolveString(-415631918), TortaRo.Common.PeriodType.MonthRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.Fact, TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        // The forecast group has four reports and no DateRange variant with SelectInHolding or a
        // false flag. Only its Year report keeps a total column; Month and DateRange use ByDays,
        // and MonthRange uses ByMonths.
        entry = new NamedBlobEntry(0, (byte[])null, UiResources.ForecastReportsTitle(), default(int?));
        entry.SetLocked(true);
        insertResult = InsertTagChecked(entry, scope);
        if (insertResult.HasError()) {
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415632152), ResourceStore.ResolveString(-415632241), TortaRo.Common.PeriodType.Year, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.YearPrediction, TortaRo.Common.ReportColumnSegmentationType.ByMonthsWithTotalColumn);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415633150), ResourceStore.ResolveString(-415633091), TortaRo.Common.PeriodType.Month, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)2, TortaRo.Common.ReportColumnType.MonthPrediction, TortaRo.Common.ReportColumnSegmentationType.ByDays);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415632464), ResourceStore.ResolveString(-415632879), TortaRo.Common.PeriodType.DateRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.MonthPrediction, TortaRo.Common.ReportColumnSegmentationType.ByDays);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildTypedReport(scope, insertResult, ResourceStore.ResolveString(-415630053), ResourceStore.ResolveString(-415629838), TortaRo.Common.PeriodType.MonthRange, SelectionMode.SelectAll, true, (DataTier)5, (DataTier)7, TortaRo.Common.ReportColumnType.YearPrediction, TortaRo.Common.ReportColumnSegmentationType.ByMonths);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        // The date group uses BuildDateRangeReport, which takes only a selection mode and one
        // DataTier. Tier 3 appears twice, each time with a different selection mode.
        entry = new NamedBlobEntry(0, (byte[])null, UiResources.DateReportsTitle(), default(int?));
        entry.SetLocked(true);
        insertResult = InsertTagChecked(entry, scope);
        if (insertResult.HasError()) {
            return new InternalError(insertResult.GetErrorCode(), insertResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415630095), ResourceStore.ResolveString(-415629450), SelectionMode.SelectAll, (DataTier)1);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415629701), ResourceStore.ResolveString(-415629696), SelectionMode.SelectNotInHoldingOrEmpty, (DataTier)3);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415630915), ResourceStore.ResolveString(-415631326), SelectionMode.SelectAll, (DataTier)4);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415630585), ResourceStore.ResolveString(-415630462), SelectionMode.SelectAll, (DataTier)2);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415630597), ResourceStore.ResolveString(-415644292), SelectionMode.SelectAll, (DataTier)5);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415644571), ResourceStore.ResolveString(-415644464), SelectionMode.SelectAll, (DataTier)0);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        reportResult = BuildDateRangeReport(scope, insertResult, ResourceStore.ResolveString(-415643651), ResourceStore.ResolveString(-415644090), SelectionMode.SelectInHolding, (DataTier)3);
        if (reportResult.HasError()) {
            return new InternalError(reportResult.GetErrorCode(), reportResult.GetException());
        }
        // Runs only after all four groups and their 23 reports exist.
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415643925));
        if (result.HasError()) {
            return result;
        }
        // Success is an InternalError with NoError rather than null, unlike InsertPair,
        // InsertPairs, InsertBlob and ImportBlobs, which return null on success.
        return new InternalError(DatabaseErrorCode.NoError, null);
    }
    /// <summary>
    /// Reads one int per row into Ids. The SQL format receives columnName as {0} and tableName as
    /// {1}, but each row's value is read from a fixed resource column name, not from columnName. On
    /// a non-critical error from ExecuteReader, Error is set and Ids stays null; critical
    /// exceptions are rethrown. The reader is closed in finally and the command is disposed by
    /// using on every path.
    /// </summary>
    private IdReadResult ReadIdList(string tableName, string columnName, System.Data.Common.DbConnection connection) {
        string sql = string.Format(ResourceStore.ResolveString(-415643972), columnName, tableName);
        IdReadResult result = new IdReadResult();
        // Each call creates its own ConnectionScope on the given connection.
        using (System.Data.Common.DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sql)) {
            // reader starts as null, so the finally block closes it only if ExecuteReader returned
            // one.
            System.Data.Common.DbDataReader reader = null;
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        result.Error = new InternalError(DatabaseErrorCode.GetDataReaderError, ex);
                        return result;
                    }
                    throw;
                }
                System.Collections.Generic.List<int> ids = new System.Collections.Generic.List<int>();
                while (reader.Read()) {
                    // The (int) cast throws InvalidCastException for DBNull or another type.
                    // Exceptions from Read or from the cast are not turned into Error and leave
                    // the method.
                    int id = (int)reader[ResourceStore.ResolveString(-415588661)];
                    ids.Add(id);
                }
                // An empty result gives an empty array, not null.
                result.Ids = ids.ToArray();
                return result;
            } finally {
                if (reader != null) {
                    reader.Close();
                }
            }
        }
    }
    /// <summary>
    /// Inserts one row with firstId and secondId as parameters. Unlike ReadIdList, the format
    /// receives tableName as {0} and columnName as {1}. A non-critical failure is returned as
    /// GetDataReaderError, critical ones are rethrown, and success returns null.
    /// </summary>
    private InternalError InsertPair(int firstId, int secondId, string tableName, string columnName, System.Data.Common.DbConnection connection) {
        string sql = string.Format(ResourceStore.ResolveString(-415645348), tableName, columnName);
        using (System.Data.Common.DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415707749), firstId);
            database.AddParameter(command, ResourceStore.ResolveString(-415645416), secondId);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception ex) {
                if (!database.IsCriticalException(ex)) {
                    return new InternalError(DatabaseErrorCode.GetDataReaderError, ex);
                }
                throw;
            }
        }
        return null;
    }
    /// <summary>
    /// Inserts every pairing of the two arrays, with the outer loop over firstIds. For example, {1,
    /// 2} and {7, 8, 9} give six inserts in the order (1,7), (1,8), (1,9), (2,7), (2,8), (2,9). It
    /// stops at the first error and keeps the rows already written. An empty array on either side
    /// inserts nothing and returns null.
    /// </summary>
    private InternalError InsertPairs(int[] firstIds, int[] secondIds, string tableName, string columnName, System.Data.Common.DbConnection connection) {
        foreach (int firstId in firstIds) {
            foreach (int secondId in secondIds) {
                InternalError error = InsertPair(firstId, secondId, tableName, columnName, connection);
                if (error != null) {
                    return error;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Runs eight statements, then links each owner id to the ids of six other tables through six
    /// link tables, then runs one final statement. Each phase returns at the first error and leaves
    /// earlier changes in place. ReadIdList results are checked through Error, InsertPairs through
    /// null and statements through HasError, because each reports failure in its own way.
    /// </summary>
    private InternalError CreateLinks(System.Data.Common.DbConnection connection) {
        InternalError result = null;
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415645400));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415645577));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415644835));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415644761));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415645025));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415642120));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415642408));
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415642452));
        if (result.HasError()) {
            return result;
        }
        // Owner ids are read once and paired with each of the six id lists below. Each link insert
        // passes the same column name that its id list was read with.
        IdReadResult ownerIds = ReadIdList(ResourceStore.ResolveString(-415641754), ResourceStore.ResolveString(-415709652), connection);
        if (ownerIds.Error != null) {
            return ownerIds.Error;
        }
        IdReadResult firstIds = ReadIdList(ResourceStore.ResolveString(-415628450), ResourceStore.ResolveString(-415531057), connection);
        if (firstIds.Error != null) {
            return firstIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, firstIds.Ids, ResourceStore.ResolveString(-415675092), ResourceStore.ResolveString(-415531057), connection);
        if (result != null) {
            return result;
        }
        IdReadResult secondIds = ReadIdList(ResourceStore.ResolveString(-415735641), ResourceStore.ResolveString(-415733848), connection);
        if (secondIds.Error != null) {
            return secondIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, secondIds.Ids, ResourceStore.ResolveString(-415674911), ResourceStore.ResolveString(-415733848), connection);
        if (result != null) {
            return result;
        }
        IdReadResult thirdIds = ReadIdList(ResourceStore.ResolveString(-415602505), ResourceStore.ResolveString(-415531201), connection);
        if (thirdIds.Error != null) {
            return thirdIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, thirdIds.Ids, ResourceStore.ResolveString(-415675131), ResourceStore.ResolveString(-415531201), connection);
        if (result != null) {
            return result;
        }
        IdReadResult fourthIds = ReadIdList(ResourceStore.ResolveString(-415741456), ResourceStore.ResolveString(-415740679), connection);
        if (fourthIds.Error != null) {
            return fourthIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, fourthIds.Ids, ResourceStore.ResolveString(-415674915), ResourceStore.ResolveString(-415740679), connection);
        if (result != null) {
            return result;
        }
        IdReadResult fifthIds = ReadIdList(ResourceStore.ResolveString(-415612778), ResourceStore.ResolveString(-415531220), connection);
        if (fifthIds.Error != null) {
            return fifthIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, fifthIds.Ids, ResourceStore.ResolveString(-415675077), ResourceStore.ResolveString(-415531220), connection);
        if (result != null) {
            return result;
        }
        IdReadResult sixthIds = ReadIdList(ResourceStore.ResolveString(-415523298), ResourceStore.ResolveString(-415523497), connection);
        if (sixthIds.Error != null) {
            return sixthIds.Error;
        }
        result = InsertPairs(ownerIds.Ids, sixthIds.Ids, ResourceStore.ResolveString(-415675003), ResourceStore.ResolveString(-415523497), connection);
        if (result != null) {
            return result;
        }
        // Runs only after all six link sets are written.
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415641739));
        if (result.HasError()) {
            return result;
        }
        // As in CreateSchema, success is a non-null NoError result.
        return new InternalError(DatabaseErrorCode.NoError, null);
    }
    /// <summary>
    /// Reads every row of the blob query into IdBlobRow objects, taking the id and the byte array
    /// from two fixed columns. Error is set only when ExecuteReader fails non-critically, and in
    /// that case Rows stays empty. On success Error is set to null explicitly.
    /// </summary>
    private RowReadResult ReadBlobRows(System.Data.Common.DbConnection connection) {
        RowReadResult result = new RowReadResult();
        string sql = ResourceStore.ResolveString(-415641650);
        using (System.Data.Common.DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sql)) {
            System.Data.Common.DbDataReader reader = null;
            try {
                try {
                    reader = command.ExecuteReader();
                } catch (System.Exception ex) {
                    if (!database.IsCriticalException(ex)) {
                        result.SetError(new InternalError(DatabaseErrorCode.GetDataReaderError, ex));
                        return result;
                    }
                    throw;
                }
                // All rows are buffered in memory, so reading is finished before ImportBlobs
                // starts its inserts on the same connection.
                while (reader.Read()) {
                    int id = (int)reader[ResourceStore.ResolveString(-415709652)];
                    // The byte[] cast throws for a DBNull value, and such exceptions leave the
                    // method instead of becoming an Error.
                    byte[] data = (byte[])reader[ResourceStore.ResolveString(-415613038)];
                    result.Rows().Add(new IdBlobRow(id, data));
                }
                result.SetError(null);
                return result;
            } finally {
                if (reader != null) {
                    reader.Close();
                }
            }
        }
    }
    /// <summary>
    /// Binds the two parts and the id as the three parameters of one fixed statement. Non-critical
    /// failures become GetDataReaderError, critical ones are rethrown, and success returns null.
    /// </summary>
    private InternalError InsertBlob(System.Data.Common.DbConnection connection, byte[] firstPart, byte[] secondPart, int id) {
        string sql = ResourceStore.ResolveString(-415641630);
        using (System.Data.Common.DbCommand command = database.CreateCommand(new ConnectionScope(connection, null), sql)) {
            database.AddParameter(command, ResourceStore.ResolveString(-415705494), firstPart);
            database.AddParameter(command, ResourceStore.ResolveString(-415705478), secondPart);
            database.AddParameter(command, ResourceStore.ResolveString(-415677788), id);
            try {
                command.ExecuteNonQuery();
            } catch (System.Exception ex) {
                if (!database.IsCriticalException(ex)) {
                    return new InternalError(DatabaseErrorCode.GetDataReaderError, ex);
                }
                throw;
            }
        }
        return null;
    }
    /// <summary>
    /// Each stored blob is split into two parts by RecordLocks.Split and written back under its
    /// own id. The first failure stops the import, and rows already written stay written.
    /// </summary>
    private InternalError ImportBlobs(System.Data.Common.DbConnection connection) {
        // A read failure returns before any blob is split or written.
        RowReadResult rows = ReadBlobRows(connection);
        if (rows.Error() != null) {
            return rows.Error();
        }
        foreach (IdBlobRow row in rows.Rows()) {
            LockRelease parts = RecordLocks.Split(row.GetData());
            InternalError error = InsertBlob(connection, parts.GetFirstPart(), parts.GetSecondPart(), row.GetId());
            if (error != null) {
                return error;
            }
        }
        return null;
    }
    /// <summary>
    /// Wraps ImportBlobs between two statements, and the second runs only if every blob was
    /// written. ImportBlobs signals success with null, so its result is tested against null instead
    /// of with HasError.
    /// </summary>
    private InternalError ImportBlobsWithMarkers(System.Data.Common.DbConnection connection) {
        InternalError result = null;
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415642042));
        if (result.HasError()) {
            return result;
        }
        result = ImportBlobs(connection);
        if (result != null) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415642101));
        if (result.HasError()) {
            return result;
        }
        return new InternalError(DatabaseErrorCode.NoError, null);
    }
    /// <summary>
    /// Runs the scripts in array order and stops at the first error, returning it. Otherwise it
    /// returns the last script's result, or null for an empty array.
    /// </summary>
    private InternalError RunScripts(System.Data.Common.DbConnection connection, string[] scripts) {
        InternalError result = null;
        foreach (string script in scripts) {
            result = ExecuteSqlStatement(connection, script);
            if (result.HasError()) {
                return result;
            }
        }
        return result;
    }
    /// <summary>
    /// Runs a fixed list of scripts through RunScripts, then one more statement only if all of them
    /// succeed. target is the same connection object as connection.
    /// </summary>
    private InternalError RunCleanupScripts(System.Data.Common.DbConnection connection) {
        InternalError result = null;
        System.Data.Common.DbConnection target = connection;
        // The size of 22 matches the 22 assignments below, so adding a script means growing the
        // array.
        string[] scripts = new string[22];
        scripts[0] = ResourceStore.ResolveString(-415641892);
        scripts[1] = ResourceStore.ResolveString(-415641983);
        scripts[2] = ResourceStore.ResolveString(-415643325);
        scripts[3] = ResourceStore.ResolveString(-415643385);
        scripts[4] = ResourceStore.ResolveString(-415643200);
        scripts[5] = ResourceStore.ResolveString(-415643264);
        scripts[6] = ResourceStore.ResolveString(-415643555);
        scripts[7] = ResourceStore.ResolveString(-415643642);
        scripts[8] = ResourceStore.ResolveString(-415643452);
        scripts[9] = ResourceStore.ResolveString(-415643507);
        scripts[10] = ResourceStore.ResolveString(-415643469);
        scripts[11] = ResourceStore.ResolveString(-415642768);
        scripts[12] = ResourceStore.ResolveString(-415642830);
        scripts[13] = ResourceStore.ResolveString(-415642738);
        scripts[14] = ResourceStore.ResolveString(-415643065);
        scripts[15] = ResourceStore.ResolveString(-415643116);
        scripts[16] = ResourceStore.ResolveString(-415642906);
        scripts[17] = ResourceStore.ResolveString(-415642975);
        scripts[18] = ResourceStore.ResolveString(-415640199);
        scripts[19] = ResourceStore.ResolveString(-415640272);
        scripts[20] = ResourceStore.ResolveString(-415640188);
        scripts[21] = ResourceStore.ResolveString(-415640504);
        result = RunScripts(target, scripts);
        if (result.HasError()) {
            return result;
        }
        result = ExecuteSqlStatement(connection, ResourceStore.ResolveString(-415640567));
        if (result.HasError()) {
            return result;
        }
        return new InternalError(DatabaseErrorCode.NoError, null);
    }
    /// <summary>
    /// A string key with a value of any type.
    /// </summary>
    private sealed class KeyValueEntry {
        public string Key;
        public object Value;
        public KeyValueEntry() {
        }
    }
    /// <summary>
    /// A named list of key/value entries. Entries starts as an empty list, so entries can be added
    /// without a null check.
    /// </summary>
    private sealed class NamedEntryGroup {
        public string Name;
        public System.Collections.Generic.List<KeyValueEntry> Entries = new System.Collections.Generic.List<KeyValueEntry>();
        public NamedEntryGroup() {
        }
    }
    /// <summary>
    /// Result of ReadBlobRows. Rows is created in the constructor and never replaced, and a null
    /// Error means the read succeeded.
    /// </summary>
    private sealed class RowReadResult {
        private System.Collections.Generic.List<IdBlobRow> rows;
        private InternalError error;
        public RowReadResult() {
            SetRows(new System.Collections.Generic.List<IdBlobRow>());
        }
        public System.Collections.Generic.List<IdBlobRow> Rows() {
            return rows;
        }
        private void SetRows(System.Collections.Generic.List<IdBlobRow> value) {
            rows = value;
        }
        public InternalError Error() {
            return error;
        }
        public void SetError(InternalError value) {
            error = value;
        }
    }
    /// <summary>
    /// One id with its blob as read; both are set only by the constructor.
    /// </summary>
    private sealed class IdBlobRow {
        private int Id;
        private byte[] Data;
        public IdBlobRow(int id, byte[] data) {
            SetId(id);
            SetData(data);
        }
        public int GetId() {
            return Id;
        }
        private void SetId(int value) {
            Id = value;
        }
        public byte[] GetData() {
            return Data;
        }
        private void SetData(byte[] value) {
            Data = value;
        }
    }
    /// <summary>
    /// Result of ReadIdList; Ids is filled only when Error is null.
    /// </summary>
    private sealed class IdReadResult {
        public InternalError Error;
        public int[] Ids;
        public IdReadResult() {
        }
    }
}
