/*
 * Reads and writes rows through the shared `database` helper. Most methods resolve their query
 * text from ResourceStore, create a command bound to the caller's ConnectionScope, add parameters
 * and execute it. Failures take two routes: exceptions that `database.IsCriticalException` accepts
 * are rethrown, and all others are wrapped in the method's result type with a DatabaseErrorCode,
 * so callers inspect the result instead of catching. Readers are closed in a `finally` block and
 * commands are disposed by `using`, so early returns also release them. SaveOrUpdate chains a
 * lookup with an update or insert, and the closing group of small methods sends six table/column
 * pairs through three shared helpers that splice the table name into the query text.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
  /// <summary>
  /// Picks one of three query texts. With `listAll`, `active` chooses between two texts and no
  /// parameters are bound; without it, a third text is filtered by the active flag and `ownerId`. A
  /// non-critical execution failure returns EntryResult2 with UpdateError instead of items.
  /// </summary>
  public EntryResult2 SearchEntries(bool active, bool listAll, int ownerId, ConnectionScope scope)
  {
    string query = null;

    if (listAll)
    {
      if (active)
      {
        query = ResourceStore.ResolveString(-415664293);
      }
      else
      {
        query = ResourceStore.ResolveString(-415664146);
      }
    }
    else
    {
      query = ResourceStore.ResolveString(-415664559);
    }

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      if (!listAll)
      {
        // `active` is bound as the integer 1 or 0 here, not as a bool, so the query must compare
        // it against a numeric value.
        database.AddParameter(command, ResourceStore.ResolveString(-415664309), active ? 1 : 0);
        database.AddParameter(command, ResourceStore.ResolveString(-415667316), ownerId);
      }

      DbDataReader reader = null;
      try
      {
        // Stays -1 unless `listAll` is set and at least one row is read. It then holds the id of
        // the last row read, whether or not that row was visible. Example: rows with ids 4, 7 and
        // 9 leave `lastId` at 9 even if row 9 is skipped.
        int lastId = -1;
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new EntryResult2(DatabaseErrorCode.UpdateError, ex);
        }

        List<NamedItem> items = new List<NamedItem>();
        while (reader.Read())
        {
          string name = reader[ResourceStore.ResolveString(-415552823)].ToString();
          int id = (int)reader[ResourceStore.ResolveString(-415588661)];

          // In listAll mode, rows whose visibility column is false are skipped, and kept items get
          // NamedItem.None() as their id. In the filtered mode every row is kept with its own id.
          if (listAll)
          {
            lastId = id;
            bool visible = (bool)reader[ResourceStore.ResolveString(-415664466)];
            if (visible)
            {
              items.Add(new NamedItem(NamedItem.None(), name));
            }
          }
          else
          {
            items.Add(new NamedItem(id, name));
          }
        }

        // An empty result set returns an empty array and `lastId` -1, not an error code.
        return new EntryResult2(items.ToArray(), lastId);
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
  /// Runs one non-query bound only to `entryId`. A parameterless AccountSaveException2 marks
  /// success and the error-code constructor marks a non-critical failure, so the returned object is
  /// a status and is not meant to be thrown.
  /// </summary>
  public AccountSaveException2 RemoveEntry(int entryId, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415664477);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415665800), entryId);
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
        return new AccountSaveException2(DatabaseErrorCode.UpdateError, ex);
      }
      return new AccountSaveException2();
    }
  }

  /// <summary>
  /// Only the first row is used and any further rows are ignored. If the query returns no row at
  /// all, the result carries NoDataLoadedError with a null exception, which callers can tell apart
  /// from a reader failure (GetDataReaderError with the caught exception).
  /// </summary>
  public CodeErrorResult LoadSettings(ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415665920);

    using (DbCommand command = database.CreateCommand(scope, query))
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
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new CodeErrorResult(DatabaseErrorCode.GetDataReaderError, ex);
        }

        if (!reader.Read())
        {
          return new CodeErrorResult(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
        }

        // The integer column is cast directly, so DBNull there throws InvalidCastException rather
        // than producing a result code. Only the text column is checked for DBNull and becomes
        // null.
        int value = (int)reader[ResourceStore.ResolveString(-415741165)];
        string text = null;
        if (reader[ResourceStore.ResolveString(-415602088)] != DBNull.Value)
        {
          text = reader[ResourceStore.ResolveString(-415602088)].ToString();
        }

        return new CodeErrorResult(value, text);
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
  /// Binds the entry's flag as the single parameter and maps every row to a StatusRecord in reader
  /// order. The label becomes null when its column is DBNull, while code, severity and both boolean
  /// columns must be non-null for the casts to succeed.
  /// </summary>
  public ItemsResult4 FetchItemsByAccount(FlaggedBlobEntry entry, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415665735);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), entry.GetFlag());

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new ItemsResult4(DatabaseErrorCode.UpdateError, ex);
        }

        List<StatusRecord> records = new List<StatusRecord>();
        while (reader.Read())
        {
          int recordId = (int)reader[ResourceStore.ResolveString(-415725385)];
          int code = (int)reader[ResourceStore.ResolveString(-415665290)];
          string label = null;
          if (reader[ResourceStore.ResolveString(-415622648)] != DBNull.Value)
          {
            label = reader[ResourceStore.ResolveString(-415622648)].ToString();
          }
          int severity = (int)reader[ResourceStore.ResolveString(-415612621)];
          bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415505310)];
          bool isHidden = (bool)reader[ResourceStore.ResolveString(-415505399)];

          records.Add(new StatusRecord(code, label, severity, isEnabled, isHidden));
        }

        return new ItemsResult4(records.ToArray());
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
  /// Runs one non-query keyed by `flag`. Success returns InternalErrorException with NoError and a
  /// null exception, so the returned object is a status value and is not meant to be thrown.
  /// </summary>
  public InternalErrorException DeleteByKey(bool flag, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415665401);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), flag);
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
        return new InternalErrorException(DatabaseErrorCode.DeleteError, ex);
      }
      return new InternalErrorException(DatabaseErrorCode.NoError, null);
    }
  }

  /// <summary>
  /// Binds the record's code, severity, enabled and hidden values plus `flag` as five parameters. A
  /// non-critical failure comes back as InsertError and success as NoError with a null exception.
  /// </summary>
  public GenericFailure InsertRecord(StatusRecord record, bool flag, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415665265);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415706484), record.GetCode());
      database.AddParameter(command, ResourceStore.ResolveString(-415665433), record.GetSeverity());
      database.AddParameter(command, ResourceStore.ResolveString(-415665528), record.GetIsEnabled());
      database.AddParameter(command, ResourceStore.ResolveString(-415665520), record.GetIsHidden());
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), flag);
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
        return new GenericFailure(DatabaseErrorCode.InsertError, ex);
      }
      return new GenericFailure(DatabaseErrorCode.NoError, null);
    }
  }

  /// <summary>
  /// Looks up one row by `code` and `counterId`. A missing row is reported as state false, the same
  /// as a stored false, so a caller cannot tell from the result whether a row exists; use
  /// GetFlagState together with a row check when that matters.
  /// </summary>
  public FlagResultException GetFlagState(int code, int counterId, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415665477);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415706484), code);
      database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new FlagResultException(DatabaseErrorCode.UpdateError, ex);
        }

        if (!reader.Read())
        {
          return new FlagResultException(false);
        }

        // Only the first row is read. Unlike ListRecordsByFlag and AnyEnabled, this read has no
        // DBNull check, so a null state column throws on the cast.
        bool state = (bool)reader[ResourceStore.ResolveString(-415662643)];
        return new FlagResultException(state);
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
  /// Returns one CodedLabel per row for `counterId` and `flag`. The label and state columns may be
  /// DBNull and fall back to null and false, while code, severity and the enabled column must be
  /// present.
  /// </summary>
  public RowsResult ListRecordsByFlag(int counterId, bool flag, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415662627);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), flag);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new RowsResult(DatabaseErrorCode.UpdateError, ex);
        }

        List<CodedLabel> labels = new List<CodedLabel>();
        while (reader.Read())
        {
          int code = (int)reader[ResourceStore.ResolveString(-415665290)];
          string label = null;
          if (reader[ResourceStore.ResolveString(-415605927)] != DBNull.Value)
          {
            label = reader[ResourceStore.ResolveString(-415605927)].ToString();
          }
          int severity = (int)reader[ResourceStore.ResolveString(-415612621)];
          // This is the fallback when the state column is DBNull, so a row without a stored state
          // reads as false.
          bool state = false;
          if (reader[ResourceStore.ResolveString(-415662643)] != DBNull.Value)
          {
            state = (bool)reader[ResourceStore.ResolveString(-415662643)];
          }
          bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415505310)];

          labels.Add(new CodedLabel(code, label, severity, state, isEnabled));
        }

        return new RowsResult(labels.ToArray());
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
  /// Runs as two separate commands. A lookup decides whether a row for `code` and `counterId`
  /// exists, then either an update or an insert writes `state`. Every non-critical failure,
  /// including failures of the write, is reported as GetDataReaderError, and NoError is returned
  /// only after the write succeeds.
  /// </summary>
  public InternalFault2 SaveOrUpdate(int code, int counterId, bool state, ConnectionScope scope)
  {
    bool exists = false;
    string query = ResourceStore.ResolveString(-415662267);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415707749), code);
      database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new InternalFault2(DatabaseErrorCode.GetDataReaderError, ex);
        }

        // Only whether at least one row comes back matters; no column is read. The reader is
        // closed in the `finally` below before the second command is created, so no reader is
        // still open on the scope while the write executes.
        exists = reader.Read();
      }
      finally
      {
        if (reader != null)
        {
          reader.Close();
        }
      }
    }

    if (exists)
    {
      query = ResourceStore.ResolveString(-415662099);
      using (DbCommand command = database.CreateCommand(scope, query))
      {
        // The update binds `code` under the same parameter name as the lookup. The insert below
        // uses the name that InsertRecord uses. Each name must match its own query text, so do not
        // unify them without changing the resolved queries.
        database.AddParameter(command, ResourceStore.ResolveString(-415707749), code);
        database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);
        database.AddParameter(command, ResourceStore.ResolveString(-415662479), state);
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
          return new InternalFault2(DatabaseErrorCode.GetDataReaderError, ex);
        }
      }
    }
    else
    {
      query = ResourceStore.ResolveString(-415662590);
      using (DbCommand command = database.CreateCommand(scope, query))
      {
        database.AddParameter(command, ResourceStore.ResolveString(-415706484), code);
        database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);
        database.AddParameter(command, ResourceStore.ResolveString(-415662479), state);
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
          return new InternalFault2(DatabaseErrorCode.GetDataReaderError, ex);
        }
      }
    }

    return new InternalFault2(DatabaseErrorCode.NoError, null);
  }

  /// <summary>
  /// Reports only whether the query returns at least one row for `code` and `flag`; no column
  /// values are read. Reader failures are tagged UpdateError.
  /// </summary>
  public FlagResult Exists(int code, bool flag, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415662441);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415706484), code);
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), flag);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new FlagResult(DatabaseErrorCode.UpdateError, ex);
        }

        return new FlagResult(reader.Read());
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
  /// Returns true as soon as any row has a non-null true state, and also true when the query
  /// returns no rows at all. It returns false only when rows exist and each has state false or
  /// DBNull. Example: states [DBNull, false] give false, [false, true] give true, and no rows gives
  /// true.
  /// </summary>
  public BoolResult AnyEnabled(int counterId, bool flag, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415663823);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), flag);
      database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new BoolResult(DatabaseErrorCode.UpdateError, ex);
        }

        // Records whether the loop saw any row, so an empty result can be told apart from rows
        // that are all false.
        bool noRows = true;
        while (reader.Read())
        {
          noRows = false;
          bool state = false;
          if (reader[ResourceStore.ResolveString(-415662643)] != DBNull.Value)
          {
            state = (bool)reader[ResourceStore.ResolveString(-415662643)];
          }
          if (state)
          {
            // Returning from inside the loop still closes the reader through the `finally` block.
            return new BoolResult(true);
          }
        }

        if (noRows)
        {
          return new BoolResult(true);
        }

        return new BoolResult(false);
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
  /// Runs one non-query bound only to `counterId`. As in SaveOrUpdate, a non-critical failure is
  /// tagged GetDataReaderError.
  /// </summary>
  public InternalFault2 ClearCounter(int counterId, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415663977);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415700966), counterId);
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
        return new InternalFault2(DatabaseErrorCode.GetDataReaderError, ex);
      }
    }

    return new InternalFault2(DatabaseErrorCode.NoError, null);
  }

  /// <summary>
  /// Uses the same parameter and row shape as FetchItemsByAccount, but with another query and no
  /// label column, so every StatusRecord gets a null label.
  /// </summary>
  public ItemsResult4 FetchItemsByCode(FlaggedBlobEntry entry, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415663319);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415665306), entry.GetFlag());

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new ItemsResult4(DatabaseErrorCode.UpdateError, ex);
        }

        List<StatusRecord> records = new List<StatusRecord>();
        while (reader.Read())
        {
          int recordId = (int)reader[ResourceStore.ResolveString(-415725385)];
          int code = (int)reader[ResourceStore.ResolveString(-415665290)];
          int severity = (int)reader[ResourceStore.ResolveString(-415612621)];
          bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415505310)];
          bool isHidden = (bool)reader[ResourceStore.ResolveString(-415505399)];

          records.Add(new StatusRecord(code, (string)null, severity, isEnabled, isHidden));
        }

        return new ItemsResult4(records.ToArray());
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
  /// Builds the query text with string.Format. The resolved template must contain {0} for the done
  /// filter and {1} for the category filter, and each is filled from one of two fixed resolved
  /// fragments. The caller's values are bound as parameters rather than formatted into the text.
  /// </summary>
  public CollectionFailure SearchPages(bool done, int start, int count, int? categoryId, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415663596);

    string doneFilter = string.Empty;
    if (done)
    {
      doneFilter = ResourceStore.ResolveString(-415677029);
    }
    else
    {
      doneFilter = ResourceStore.ResolveString(-415677367);
    }

    string categoryFilter = string.Empty;
    // When `categoryId` is null, the category parameter is never added below, so the fragment
    // chosen for that case must not reference it.
    if (categoryId.HasValue)
    {
      categoryFilter = ResourceStore.ResolveString(-415677313);
    }
    else
    {
      categoryFilter = ResourceStore.ResolveString(-415676623);
    }

    query = string.Format(query, doneFilter, categoryFilter);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      // `start` and `count` are bound as given, with no range checks. How they limit or offset the
      // rows is decided entirely by the query text.
      database.AddParameter(command, ResourceStore.ResolveString(-415756701), start);
      database.AddParameter(command, ResourceStore.ResolveString(-415756686), count);
      // `done` is bound as a parameter even though it also chose the filter fragment, so either
      // fragment may refer to it.
      database.AddParameter(command, ResourceStore.ResolveString(-415676890), done);
      if (categoryId.HasValue)
      {
        database.AddParameter(command, ResourceStore.ResolveString(-415676875), categoryId.Value);
      }

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new CollectionFailure(DatabaseErrorCode.GetDataReaderError, ex);
        }

        List<AppointmentRecord> appointments = new List<AppointmentRecord>();
        while (reader.Read())
        {
          int id = (int)reader[ResourceStore.ResolveString(-415699304)];
          // `title`, `text`, the date, the done flag and the number are cast without DBNull
          // checks, so those columns must be non-null. Only `note` may be null.
          string title = (string)reader[ResourceStore.ResolveString(-415537289)];
          DateTime date = (DateTime)reader[ResourceStore.ResolveString(-415537299)];
          bool isDone = (bool)reader[ResourceStore.ResolveString(-415699296)];
          int number = (int)reader[ResourceStore.ResolveString(-415700661)];
          string text = (string)reader[ResourceStore.ResolveString(-415591833)];
          string note = null;
          if (reader[ResourceStore.ResolveString(-415611360)] != DBNull.Value)
          {
            note = (string)reader[ResourceStore.ResolveString(-415611360)];
          }

          // The final five constructor arguments are passed as null because this query supplies no
          // values for them.
          appointments.Add(new AppointmentRecord(id, title, date, isDone, number, text, note,
            (int?)null, (string)null, (DateTime?)null, (int?)null, (string)null));
        }

        return new CollectionFailure(appointments.ToArray());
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
  /// Works like Exists but is keyed only by `code`: the result is true when at least one row is
  /// returned.
  /// </summary>
  public FlagResult HasRecord(int code, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415676705);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415706484), code);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new FlagResult(DatabaseErrorCode.UpdateError, ex);
        }

        return new FlagResult(reader.Read());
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
  /// Binds only the date parts of `to` and `from`, so times of day are dropped: a `to` late in the
  /// evening and one at midnight bind the same value. Each row becomes a RecordSummary in reader
  /// order.
  /// </summary>
  public EntryListResult FetchDailyTotals(DateTime from, DateTime to, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415678194);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415678218), to.Date);
      database.AddParameter(command, ResourceStore.ResolveString(-415678332), from.Date);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new EntryListResult(DatabaseErrorCode.GetDataReaderError, ex);
        }

        List<RecordSummary> summaries = new List<RecordSummary>();
        while (reader.Read())
        {
          // `label` and `note` accept DBNull and become null. The date and count columns are cast
          // directly and must be present.
          string label = reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value
            ? null
            : (string)reader[ResourceStore.ResolveString(-415611920)];
          // The amount and balance columns are read as byte arrays and converted by DecodeDecimal.
          // A DBNull in either column throws InvalidCastException instead of returning an error
          // result.
          decimal amount = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415609518)]);
          decimal balance = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415628831)]);
          string note = null;
          if (reader[ResourceStore.ResolveString(-415602742)] != DBNull.Value)
          {
            note = (string)reader[ResourceStore.ResolveString(-415602742)];
          }
          DateTime date = (DateTime)reader[ResourceStore.ResolveString(-415756778)];
          int count = (int)reader[ResourceStore.ResolveString(-415544705)];

          summaries.Add(new RecordSummary(date, note, label, amount, balance, count));
        }

        return new EntryListResult(summaries.ToArray());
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
  /// Maps rows exactly as FetchDailyTotals does, but the query also receives `from`'s year and
  /// month as separate integers, alongside the date parts of both bounds.
  /// </summary>
  public EntryListResult FetchMonthlyTotals(DateTime from, DateTime to, ConnectionScope scope)
  {
    string query = ResourceStore.ResolveString(-415678316);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      // Year and month come from `from` only; `to` contributes just its date part.
      database.AddParameter(command, ResourceStore.ResolveString(-415747416), from.Year);
      database.AddParameter(command, ResourceStore.ResolveString(-415747429), from.Month);
      database.AddParameter(command, ResourceStore.ResolveString(-415678218), to.Date);
      database.AddParameter(command, ResourceStore.ResolveString(-415678332), from.Date);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new EntryListResult(DatabaseErrorCode.GetDataReaderError, ex);
        }

        List<RecordSummary> summaries = new List<RecordSummary>();
        while (reader.Read())
        {
          string label = reader[ResourceStore.ResolveString(-415611920)] == DBNull.Value
            ? null
            : (string)reader[ResourceStore.ResolveString(-415611920)];
          decimal amount = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415609518)]);
          decimal balance = DecodeDecimal((byte[])reader[ResourceStore.ResolveString(-415628831)]);
          string note = null;
          if (reader[ResourceStore.ResolveString(-415602742)] != DBNull.Value)
          {
            note = (string)reader[ResourceStore.ResolveString(-415602742)];
          }
          DateTime date = (DateTime)reader[ResourceStore.ResolveString(-415756778)];
          int count = (int)reader[ResourceStore.ResolveString(-415544705)];

          summaries.Add(new RecordSummary(date, note, label, amount, balance, count));
        }

        return new EntryListResult(summaries.ToArray());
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
  /// Formats `table` into the resolved template as {0}, binds `id`, and collects the integer value
  /// of `column` from every row in reader order. `column` is used only as a reader field name and
  /// is never sent to the database, so it must name a column the query returns. No rows gives an
  /// empty array.
  /// </summary>
  private IdListFailure GetIdsByColumn(int id, ConnectionScope scope, string table, string column)
  {
    string query = string.Format(ResourceStore.ResolveString(-415677748), table);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415707749), id);

      DbDataReader reader = null;
      try
      {
        try
        {
          reader = command.ExecuteReader();
        }
        catch (Exception ex)
        {
          if (database.IsCriticalException(ex))
          {
            throw;
          }
          return new IdListFailure(DatabaseErrorCode.GetDataReaderError, ex);
        }

        List<int> ids = new List<int>();
        while (reader.Read())
        {
          ids.Add((int)reader[column]);
        }

        return new IdListFailure(ids.ToArray());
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
  /// Formats `table` into the delete template as {0} and binds `id`. Being public, it accepts any
  /// table name from a caller, whereas the Remove wrappers below pass fixed resolved names. A
  /// non-critical failure returns DeleteError, and success returns a parameterless ChangeResult.
  /// </summary>
  public ChangeResult DeleteByColumn(int id, ConnectionScope scope, string table)
  {
    string query = string.Format(ResourceStore.ResolveString(-415677697), table);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415677788), id);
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
        return new ChangeResult(DatabaseErrorCode.DeleteError, ex);
      }
      return new ChangeResult();
    }
  }

  /// <summary>
  /// The template takes `table` as {0} and `column` as {1}. `id` and `linkedId` are bound as two
  /// parameters, so each call runs one insert. A non-critical failure returns InsertError.
  /// </summary>
  private ChangeResult InsertByColumn(int id, int linkedId, ConnectionScope scope, string table, string column)
  {
    string query = string.Format(ResourceStore.ResolveString(-415677766), table, column);

    using (DbCommand command = database.CreateCommand(scope, query))
    {
      database.AddParameter(command, ResourceStore.ResolveString(-415677788), id);
      database.AddParameter(command, ResourceStore.ResolveString(-415675019), linkedId);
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
        return new ChangeResult(DatabaseErrorCode.InsertError, ex);
      }
      return new ChangeResult();
    }
  }

  /// <summary>
  /// Each Find/Remove/Add triple from here on passes one fixed table name to all three helpers, and
  /// one fixed column name to the lookup and the insert; the delete needs only the table.
  /// </summary>
  public IdListFailure FindIdsByName(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415675131), ResourceStore.ResolveString(-415531201));
  }

  public ChangeResult RemoveByName(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415675131));
  }

  public ChangeResult AddByName(int id, int linkedId, ConnectionScope scope)
  {
    // Add must resolve the same table and column as FindIdsByName, so that ids written here are
    // the ones read back there.
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415675131), ResourceStore.ResolveString(-415531201));
  }

  public IdListFailure FindIdsByCode(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415675092), ResourceStore.ResolveString(-415531057));
  }

  public ChangeResult RemoveByCode(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415675092));
  }

  public ChangeResult AddByCode(int id, int linkedId, ConnectionScope scope)
  {
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415675092), ResourceStore.ResolveString(-415531057));
  }

  public IdListFailure FindIdsByTitle(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415675077), ResourceStore.ResolveString(-415531220));
  }

  public ChangeResult RemoveByTitle(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415675077));
  }

  public ChangeResult AddByTitle(int id, int linkedId, ConnectionScope scope)
  {
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415675077), ResourceStore.ResolveString(-415531220));
  }

  /// <summary>
  /// Same triple pattern for another table and column. The column here is also the reader field
  /// name GetIdsByColumn reads, so it must match the query's result.
  /// </summary>
  public IdListFailure FindIdsByOwner(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415674915), ResourceStore.ResolveString(-415740679));
  }

  public ChangeResult RemoveByOwner(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415674915));
  }

  public ChangeResult AddByOwner(int id, int linkedId, ConnectionScope scope)
  {
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415674915), ResourceStore.ResolveString(-415740679));
  }

  public IdListFailure FindIdsByType(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415674911), ResourceStore.ResolveString(-415733848));
  }

  public ChangeResult RemoveByType(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415674911));
  }

  public ChangeResult AddByType(int id, int linkedId, ConnectionScope scope)
  {
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415674911), ResourceStore.ResolveString(-415733848));
  }

  public IdListFailure FindIdsByGroup(int id, ConnectionScope scope)
  {
    return GetIdsByColumn(id, scope, ResourceStore.ResolveString(-415675003), ResourceStore.ResolveString(-415523497));
  }

  public ChangeResult RemoveByGroup(int id, ConnectionScope scope)
  {
    return DeleteByColumn(id, scope, ResourceStore.ResolveString(-415675003));
  }

  /// <summary>
  /// In each triple the column id passed to the lookup and to the insert must stay identical, or
  /// rows added through Add would not be returned by Find.
  /// </summary>
  public ChangeResult AddByGroup(int id, int linkedId, ConnectionScope scope)
  {
    return InsertByColumn(id, linkedId, scope, ResourceStore.ResolveString(-415675003), ResourceStore.ResolveString(-415523497));
  }
}
