/*
 * Loads reporting data with one query per method, runs it through the shared `database` helper and
 * turns each reader row into a result object. Each SQL text, parameter name and column name comes
 * from `ResourceStore.ResolveString` with a numeric key. The period-based loaders change their SQL
 * and their parameters depending on whether the period is closed. All methods handle errors the
 * same way: a critical exception from `ExecuteReader` is rethrown, any other is wrapped with
 * `GetDataReaderError`, and the reader is closed in a `finally` block. List loaders return an
 * array that may be empty, while single-row loaders report `NoDataLoadedError` when no row comes
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using TortaRo.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Returns an `FmaViewFault` that holds either an error code with its exception or an array of
    /// `ItemRecord2` rows for the period. The period's closed flag decides both the SQL text and
    /// which parameters get bound.
    /// </summary>
    public FmaViewFault LoadMonthlyEntries(DateRecord period, ConnectionScope scope)
    {
        // The resolved text is used as a composite format string, so it must contain a `{0}`
        // placeholder, and any literal braces in it must be doubled or `string.Format` throws a
        // `FormatException`.
        string sql = ResourceStore.ResolveString(-415756899);

        // A closed period fills the placeholder with an empty string, while an open period fills
        // it with another resolved fragment. The month parameter below is bound only in that same
        // open case.
        if (period.GetIsClosed())
        {
            sql = string.Format(sql, string.Empty);
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415756370));
        }

        // The `using` block disposes the command after the reader has been closed in the inner
        // `finally`, because that `finally` runs first as the block exits.
        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            // Year is always bound, and month is bound only for an open period. For a timestamp in
            // March 2024 that is still open, both 2024 and 3 are bound. For the same timestamp
            // when closed, only 2024 is bound.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756701), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415756686), period.GetTimestamp().Month);

            // The full timestamp is bound as a third parameter in this loader. The two `ByYear`
            // loaders do not bind it.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756914), period.GetTimestamp());

            // `dr` starts as null so that the `finally` block can tell whether `ExecuteReader`
            // ever returned a reader.
            System.Data.Common.DbDataReader dr = null;
            try
            {
                // Only the `ExecuteReader` call is guarded. An exception thrown later by `Read` or
                // by a cast in the loop is not wrapped into an error result; it propagates once
                // the reader has been closed.
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    // Exceptions that the helper marks as critical are rethrown unchanged. Every
                    // other exception becomes an error result with `GetDataReaderError`, and the
                    // original exception is kept in that result.
                    if (database.IsCriticalException(ex))
                        throw;
                    return new FmaViewFault(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // Rows are collected in a list because their count is not known until the reader
                // is exhausted.
                List<ItemRecord2> list = new List<ItemRecord2>();

                while (dr.Read())
                {
                    // An unboxing cast such as `(int)` succeeds only when the column holds a boxed
                    // `int`. A `DBNull` or any other numeric type throws `InvalidCastException`,
                    // so these columns are treated as required.
                    int rec_id = (int)dr[ResourceStore.ResolveString(-415756798)];
                    int type_id = (int)dr[ResourceStore.ResolveString(-415525259)];

                    int? acct_id = null;
                    // Nullable columns are checked against `DBNull.Value` before conversion, and a
                    // null column leaves `null` in the record. `Convert.ToInt32` also accepts
                    // other numeric column types, unlike the plain cast used for the id columns.
                    if (dr[ResourceStore.ResolveString(-415531220)] != DBNull.Value)
                        acct_id = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531220)]);

                    string code = dr[ResourceStore.ResolveString(-415611920)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611920)];

                    // Both amount columns are cast to `byte[]` and decoded by `DecodeDecimal`. A
                    // `DBNull` in either column makes the cast throw, so these two columns are
                    // treated as required.
                    decimal amount = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal value = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);

                    string category = null;
                    // `category` is taken with `ToString()` instead of a string cast, so a
                    // non-null value of any column type is accepted.
                    if (dr[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                        category = null;
                    else
                        category = dr[ResourceStore.ResolveString(-415611360)].ToString();

                    string agent = null;
                    if (dr[ResourceStore.ResolveString(-415602742)] == DBNull.Value)
                        agent = null;
                    else
                        agent = (string)dr[ResourceStore.ResolveString(-415602742)];

                    string descr = null;
                    if (dr[ResourceStore.ResolveString(-415612793)] == DBNull.Value)
                        descr = null;
                    else
                        descr = (string)dr[ResourceStore.ResolveString(-415612793)];

                    // The row date is required: an unboxing cast to `DateTime` fails on `DBNull`.
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415756778)];

                    int? linked_acct_id = null;
                    if (dr[ResourceStore.ResolveString(-415531057)] != DBNull.Value)
                        linked_acct_id = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531057)]);

                    string linked_descr = dr[ResourceStore.ResolveString(-415539141)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415539141)];

                    // `state` goes through `Convert.ToInt32`, so a `DBNull` here still throws, but
                    // any numeric column type is converted.
                    int state = Convert.ToInt32(dr[ResourceStore.ResolveString(-415531201)]);

                    string linked_acct = dr[ResourceStore.ResolveString(-415602088)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415602088)];

                    list.Add(new ItemRecord2(rec_id, type_id, date, acct_id, code, amount, value,
                                        category, agent, descr, linked_acct_id, linked_descr, state, linked_acct));
                }

                // Copying the list into an exactly sized array gives a zero-length array when no
                // rows matched, so an empty period is a success, not an error.
                ItemRecord2[] coll = new ItemRecord2[list.Count];
                list.CopyTo(coll);
                return new FmaViewFault(coll);
            }
            finally
            {
                // When `ExecuteReader` threw, `dr` is still null while this `finally` runs after
                // the `catch` returns. The null check avoids a `NullReferenceException` that would
                // replace the error result.
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Loads `PaymentSummary` rows for a period and returns them, or an error, in an
    /// `ItemsErrorException`. The SQL is built by appending one of two suffixes and then formatting
    /// the result.
    /// </summary>
    public ItemsErrorException LoadPaymentsByPeriod(DateRecord period, ConnectionScope scope)
    {
        // The suffix is appended before `string.Format` runs, so a `{0}` placeholder may sit in
        // either the base text or the appended suffix. Braces in both parts follow
        // composite-format rules.
        string sql = ResourceStore.ResolveString(-415756766);

        if (period.GetIsClosed())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415759331);
        }

        // This repeats the closed-period test to choose the fragment for the placeholder. Closed
        // periods get one resolved fragment and open periods another; neither branch inserts an
        // empty string here.
        if (period.GetIsClosed())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            // Year and month use parameter-name keys that differ from those in
            // `LoadMonthlyEntries`. The timestamp parameter reuses that loader's key.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415747416), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415747429), period.GetTimestamp().Month);

            database.AddParameter(cmd, ResourceStore.ResolveString(-415756914), period.GetTimestamp());

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ItemsErrorException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<PaymentSummary> list = new List<PaymentSummary>();

                while (dr.Read())
                {
                    // This loader reads its id and date from columns whose keys differ from the
                    // ones `LoadPaymentSummaries` uses for the same `PaymentSummary` fields.
                    int id = (int)dr[ResourceStore.ResolveString(-415745468)];
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415745455)];
                    decimal compound_amt = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal compound_val = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    // The raw transaction-type integer is mapped to an `FMAPayDirection` by
                    // `PayDirectionConverter`, and the record stores only the mapped direction.
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    FMAPayDirection direction = PayDirectionConverter.ToPayDirection(trn_type);
                    int state = (int)dr[ResourceStore.ResolveString(-415531201)];
                    list.Add(new PaymentSummary(id, compound_amt, compound_val, date, direction, state));
                }

                PaymentSummary[] coll = new PaymentSummary[list.Count];
                list.CopyTo(coll);
                // An empty result set produces a zero-length array inside a successful result.
                return new ItemsErrorException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Builds its SQL, binds its parameters and reads its rows exactly like `LoadPaymentsByPeriod`,
    /// differing only in the key of the base SQL text.
    /// </summary>
    public ItemsErrorException LoadPaymentTotals(DateRecord period, ConnectionScope scope)
    {
        // The closed or open suffix is appended first, and the placeholder is filled afterwards,
        // so the same two-step rule applies.
        string sql = ResourceStore.ResolveString(-415757891);

        if (period.GetIsClosed())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415759331);
        }

        if (period.GetIsClosed())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415747416), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415747429), period.GetTimestamp().Month);

            database.AddParameter(cmd, ResourceStore.ResolveString(-415756914), period.GetTimestamp());

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ItemsErrorException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<PaymentSummary> list = new List<PaymentSummary>();

                while (dr.Read())
                {
                    int id = (int)dr[ResourceStore.ResolveString(-415745468)];
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415745455)];
                    decimal compound_amt = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal compound_val = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    FMAPayDirection direction = PayDirectionConverter.ToPayDirection(trn_type);
                    int state = (int)dr[ResourceStore.ResolveString(-415531201)];
                    list.Add(new PaymentSummary(id, compound_amt, compound_val, date, direction, state));
                }

                PaymentSummary[] coll = new PaymentSummary[list.Count];
                list.CopyTo(coll);
                return new ItemsErrorException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Works like `LoadPaymentsByPeriod` with its own base SQL, but binds only year, and month for
    /// an open period, with no timestamp parameter.
    /// </summary>
    public ItemsErrorException LoadPaymentsByYear(DateRecord period, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415757511);

        if (period.GetIsClosed())
        {
            sql += ResourceStore.ResolveString(-415759236);
        }
        else
        {
            sql += ResourceStore.ResolveString(-415759331);
        }

        if (period.GetIsClosed())
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759232));
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415759177));
        }

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            // Only year, plus month for an open period, is bound here. Whatever query the resolved
            // text holds must need no timestamp parameter.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415747416), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415747429), period.GetTimestamp().Month);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ItemsErrorException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<PaymentSummary> list = new List<PaymentSummary>();

                while (dr.Read())
                {
                    int id = (int)dr[ResourceStore.ResolveString(-415745468)];
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415745455)];
                    decimal compound_amt = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal compound_val = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    FMAPayDirection direction = PayDirectionConverter.ToPayDirection(trn_type);
                    int state = (int)dr[ResourceStore.ResolveString(-415531201)];
                    list.Add(new PaymentSummary(id, compound_amt, compound_val, date, direction, state));
                }

                PaymentSummary[] coll = new PaymentSummary[list.Count];
                list.CopyTo(coll);
                return new ItemsErrorException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Loads `PaymentSummary` rows with the single-format pattern of `LoadMonthlyEntries`: an empty
    /// string for a closed period, a resolved fragment for an open one. It binds year, month when
    /// open, and timestamp.
    /// </summary>
    public ItemsErrorException LoadPaymentSummaries(DateRecord period, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415757659);

        if (period.GetIsClosed())
        {
            sql = string.Format(sql, string.Empty);
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415756370));
        }

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756701), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415756686), period.GetTimestamp().Month);

            // Parameter-name keys match those in `LoadMonthlyEntries`, not those in the
            // appended-suffix loaders.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756914), period.GetTimestamp());

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ItemsErrorException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<PaymentSummary> list = new List<PaymentSummary>();

                while (dr.Read())
                {
                    // Id and date come from the same column keys `LoadMonthlyEntries` uses for its
                    // record id and date.
                    int id = (int)dr[ResourceStore.ResolveString(-415756798)];
                    decimal compound_amt = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal compound_val = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    FMAPayDirection direction = PayDirectionConverter.ToPayDirection(trn_type);
                    int state = (int)dr[ResourceStore.ResolveString(-415531201)];
                    list.Add(new PaymentSummary(id, compound_amt, compound_val, date, direction, state));
                }

                PaymentSummary[] coll = new PaymentSummary[list.Count];
                list.CopyTo(coll);
                return new ItemsErrorException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// The same as `LoadPaymentSummaries` with a different base SQL key, except that no timestamp
    /// parameter is bound.
    /// </summary>
    public ItemsErrorException LoadPaymentSummariesByYear(DateRecord period, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415755202);

        if (period.GetIsClosed())
        {
            sql = string.Format(sql, string.Empty);
        }
        else
        {
            sql = string.Format(sql, ResourceStore.ResolveString(-415756370));
        }

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            // Year, and month only for an open period, are the only parameters. For a closed
            // period just the year is bound.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756701), period.GetTimestamp().Year);

            if (!period.GetIsClosed())
                database.AddParameter(cmd, ResourceStore.ResolveString(-415756686), period.GetTimestamp().Month);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ItemsErrorException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<PaymentSummary> list = new List<PaymentSummary>();

                while (dr.Read())
                {
                    int id = (int)dr[ResourceStore.ResolveString(-415756798)];
                    decimal compound_amt = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415609518)]);
                    decimal compound_val = DecodeDecimal((byte[])dr[ResourceStore.ResolveString(-415628831)]);
                    DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415756778)];
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    FMAPayDirection direction = PayDirectionConverter.ToPayDirection(trn_type);
                    int state = (int)dr[ResourceStore.ResolveString(-415531201)];
                    list.Add(new PaymentSummary(id, compound_amt, compound_val, date, direction, state));
                }

                PaymentSummary[] coll = new PaymentSummary[list.Count];
                list.CopyTo(coll);
                return new ItemsErrorException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Loads `TableDefinition3` rows keyed by the value returned from `parent.GetCount()`, wrapping
    /// the rows or an error in a `ProductsException`.
    /// </summary>
    public ProductsException LoadItemsByParent(ScheduleRecord parent, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415754329);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            // The value of `parent.GetCount()` is bound under the same resolved parameter-name key
            // that `LoadIdsForPair` uses for its `year` argument.
            database.AddParameter(cmd, ResourceStore.ResolveString(-415527848), parent.GetCount());

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ProductsException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                List<TableDefinition3> list = new List<TableDefinition3>();

                while (dr.Read())
                {
                    int typ = (int)dr[ResourceStore.ResolveString(-415525259)];
                    string state = (string)dr[ResourceStore.ResolveString(-415591805)];
                    // The ternary casts to `int?` so that both branches share a type. A non-null
                    // value must still be a boxed `int` for the cast to succeed.
                    int? id = dr[ResourceStore.ResolveString(-415528033)] == DBNull.Value ? null : (int?)dr[ResourceStore.ResolveString(-415528033)];
                    string category = (string)dr[ResourceStore.ResolveString(-415591791)];
                    int first = (int)dr[ResourceStore.ResolveString(-415525367)];
                    int second = (int)dr[ResourceStore.ResolveString(-415525352)];
                    int trn_type = (int)dr[ResourceStore.ResolveString(-415544705)];
                    string note = dr[ResourceStore.ResolveString(-415591703)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415591703)];
                    // `agent`, `code` and `name` are cast straight to `string` with no `DBNull`
                    // check, so a null in any of these columns throws `InvalidCastException`
                    // during the read loop.
                    string agent = (string)dr[ResourceStore.ResolveString(-415606668)];
                    string code = (string)dr[ResourceStore.ResolveString(-415593758)];
                    string name = (string)dr[ResourceStore.ResolveString(-415591833)];
                    string descr = dr[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415611360)];
                    string tuple = dr[ResourceStore.ResolveString(-415514675)] == DBNull.Value ? null : (string)dr[ResourceStore.ResolveString(-415514675)];
                    // `visible` is unboxed straight to `bool` with no null check, unlike the
                    // defaulted flag in `LoadFlagsByKey`.
                    bool visible = (bool)dr[ResourceStore.ResolveString(-415514685)];

                    list.Add(new TableDefinition3(typ, state, id, category, first, second, trn_type, note, agent, code, name, descr, tuple, visible));
                }

                TableDefinition3[] coll = new TableDefinition3[list.Count];
                list.CopyTo(coll);
                return new ProductsException(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Returns the integer ids matching a `parent` and `year` pair in a `CodeError`. Only a single
    /// column of each row is read.
    /// </summary>
    public CodeError LoadIdsForPair(int parent, int year, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415755978);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415732162), parent);
            database.AddParameter(cmd, ResourceStore.ResolveString(-415527848), year);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new CodeError(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // Ids are added in the order the reader returns them, with no deduplication or
                // sorting. No match gives an empty array.
                List<int> list = new List<int>();

                while (dr.Read())
                {
                    int id = (int)dr[ResourceStore.ResolveString(-415525259)];

                    list.Add(id);
                }

                int[] coll = new int[list.Count];
                list.CopyTo(coll);
                return new CodeError(coll);
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads two required integers from the first result row for `child` and returns them in an
    /// `ErrorCodeResponse`.
    /// </summary>
    public ErrorCodeResponse LoadRangeBounds(int child, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415755863);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415526521), child);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new ErrorCodeResponse(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // An empty result becomes `NoDataLoadedError` with a null exception, which sets it
                // apart from a failure in `ExecuteReader`. Rows after the first are never read.
                if (!dr.Read())
                    return new ErrorCodeResponse(DatabaseErrorCode.NoDataLoadedError, null);

                // Both columns are unboxed as `int` with no null check, so a `DBNull` in either
                // one throws instead of producing an error result.
                int c1 = (int)dr[ResourceStore.ResolveString(-415747177)];
                int c2 = (int)dr[ResourceStore.ResolveString(-415527568)];

                ErrorCodeResponse coll = new ErrorCodeResponse(c1, c2);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads two nullable integers from the first row for `category` and returns them in a
    /// `LineRecordResult`.
    /// </summary>
    public LineRecordResult LoadNullableRange(int category, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415756283);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415756154), category);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new LineRecordResult(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // A missing row is reported as `NoDataLoadedError`, while a present row with both
                // columns null succeeds with two null values. Callers can therefore tell "no row"
                // apart from "row without values".
                if (!dr.Read())
                    return new LineRecordResult(DatabaseErrorCode.NoDataLoadedError, null);

                // Each value stays null for `DBNull`, and a present value must be a boxed `int`.
                int? p1 = null;
                if (dr[ResourceStore.ResolveString(-415756133)] != DBNull.Value)
                    p1 = (int)dr[ResourceStore.ResolveString(-415756133)];

                int? p2 = null;
                if (dr[ResourceStore.ResolveString(-415756121)] != DBNull.Value)
                    p2 = (int)dr[ResourceStore.ResolveString(-415756121)];

                LineRecordResult coll = new LineRecordResult(p1, p2);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads an id, a date, an optional order value and a flag from the first row for `category`,
    /// and returns them in a `RetryableException`.
    /// </summary>
    public RetryableException LoadFlagsByKey(int category, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415756112);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415755293), category);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new RetryableException(DatabaseErrorCode.GetDataReaderError, ex);
                }

                if (!dr.Read())
                    return new RetryableException(DatabaseErrorCode.NoDataLoadedError, null);

                // The id and the date are required. Only `schema_order` and the flag are checked
                // for `DBNull`.
                int c1 = (int)dr[ResourceStore.ResolveString(-415525259)];
                DateTime date = (DateTime)dr[ResourceStore.ResolveString(-415745455)];
                int? schema_order = null;
                if (dr[ResourceStore.ResolveString(-415730274)] != DBNull.Value)
                    schema_order = (int)dr[ResourceStore.ResolveString(-415730274)];

                // A `DBNull` flag is read as `false` rather than kept as unknown, so a null column
                // and a stored false give the same result.
                bool visible = false;
                if (dr[ResourceStore.ResolveString(-415755383)] != DBNull.Value)
                    visible = (bool)dr[ResourceStore.ResolveString(-415755383)];

                RetryableException coll = new RetryableException(c1, schema_order, date, visible);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads two required integers and a required flag from the first row for `category`, and
    /// returns them in a `RowPositionFault`.
    /// </summary>
    public RowPositionFault LoadFlagRecord(int category, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415755362);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415733251), category);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new RowPositionFault(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // Only the first row is used. No row gives `NoDataLoadedError` with no exception
                // attached.
                if (!dr.Read())
                    return new RowPositionFault(DatabaseErrorCode.NoDataLoadedError, null);

                int c1 = (int)dr[ResourceStore.ResolveString(-415747177)];
                int c2 = (int)dr[ResourceStore.ResolveString(-415527568)];
                bool visible = (bool)dr[ResourceStore.ResolveString(-415755383)];

                RowPositionFault coll = new RowPositionFault(c1, c2, visible);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads the same three columns into a `RowPositionFault` as `LoadFlagRecord`, but with its own
    /// SQL and parameter-name keys.
    /// </summary>
    public RowPositionFault LoadFlagRecordById(int category, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415755717);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415730560), category);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new RowPositionFault(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // No row gives `NoDataLoadedError`, and any extra rows are ignored.
                if (!dr.Read())
                    return new RowPositionFault(DatabaseErrorCode.NoDataLoadedError, null);

                int c1 = (int)dr[ResourceStore.ResolveString(-415747177)];
                int c2 = (int)dr[ResourceStore.ResolveString(-415527568)];
                bool visible = (bool)dr[ResourceStore.ResolveString(-415755383)];

                RowPositionFault coll = new RowPositionFault(c1, c2, visible);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads one nullable integer from the first row for `category` and returns it in a
    /// `TableException2`.
    /// </summary>
    public TableException2 LoadNullableValue(int category, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415752874);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415730798), category);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new TableException2(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // No row is an error, while a row whose column is null succeeds with a null value
                // inside a `TableException2`.
                if (!dr.Read())
                    return new TableException2(DatabaseErrorCode.NoDataLoadedError, null);

                // The column is read with the same key used as the first required integer in
                // `LoadRangeBounds` and `LoadFlagRecord`, but here `DBNull` is allowed.
                int? c1 = null;
                if (dr[ResourceStore.ResolveString(-415747177)] != DBNull.Value)
                    c1 = (int)dr[ResourceStore.ResolveString(-415747177)];

                TableException2 coll = new TableException2(c1);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }

    /// <summary>
    /// Reads an optional integer and a required integer from the first row for `child`, and returns
    /// them in a `PayDirectionResult3`.
    /// </summary>
    public PayDirectionResult3 LoadCountAndLimit(int child, ConnectionScope scope)
    {
        string sql = ResourceStore.ResolveString(-415752719);

        using (System.Data.Common.DbCommand cmd = database.CreateCommand(scope, sql))
        {
            database.AddParameter(cmd, ResourceStore.ResolveString(-415728853), child);

            System.Data.Common.DbDataReader dr = null;
            try
            {
                try
                {
                    dr = cmd.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (database.IsCriticalException(ex))
                        throw;
                    return new PayDirectionResult3(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // An empty result becomes `NoDataLoadedError` before any column is read.
                if (!dr.Read())
                    return new PayDirectionResult3(DatabaseErrorCode.NoDataLoadedError, null);

                // `y` stays null when its column is `DBNull`. Otherwise the column must hold a
                // boxed `int`.
                int? y = null;
                if (dr[ResourceStore.ResolveString(-415747177)] != DBNull.Value)
                    y = (int)dr[ResourceStore.ResolveString(-415747177)];

                // `c` is unboxed with no null check, so a `DBNull` here throws
                // `InvalidCastException` even though `y` may be null.
                int c = (int)dr[ResourceStore.ResolveString(-415729233)];

                PayDirectionResult3 coll = new PayDirectionResult3(y, c);

                return coll;
            }
            finally
            {
                if (dr != null)
                    dr.Close();
            }
        }
    }
}
