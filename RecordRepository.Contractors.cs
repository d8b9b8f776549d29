using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
  /// <summary>
  /// Inserts a file record and returns the new identity, or a typed failure. Failures from
  /// IsCriticalException are rethrown; every other execution failure becomes a returned result,
  /// so callers must check the result and cannot rely on catching.
  /// </summary>
  public UniqueKeyViolationException InsertFileRecord(FileRecord record, ConnectionScope scope)
  {
    string createSql = ResourceStore.ResolveString(-415526727);

    // The command is created on the caller's scope. The using block disposes it on every exit,
    // including the early returns from the catch below.
    using (DbCommand createCommand = this.database.CreateCommand(scope, createSql))
    {
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415526713), record.GetTitle());
      // Version, tag and comment may be null. ADO.NET does not send a null parameter value as SQL
      // NULL, so coalescing to DBNull.Value is what stores an empty column. Title, path and the
      // three dimensions are passed unchanged.
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415528296), (object)record.GetVersion() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415526698), record.GetPath());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415526683), record.GetWidth());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415526667), record.GetHeight());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415526784), record.GetDepth());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415529530), (object)record.GetTag() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415516291), (object)record.GetComment() ?? DBNull.Value);

      try
      {
        createCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        // Exceptions that the database helper classes as critical leave through throw;, which
        // keeps the original stack trace. Every other execution failure is turned into a returned
        // result below.
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        // One title/description pair about the failing data is handed to BuildErrorText as extra
        // context for building message text from the exception.
        List<TextPair> moreInfo = new List<TextPair>();
        TextPair info = new TextPair();
        info.SetTitle(ResourceStore.ResolveString(-415526740));
        info.SetDescription(UiResources.GetFailingDataText());
        moreInfo.Add(info);
        string error = BuildErrorText(ex, moreInfo);
        // If BuildErrorText returns null, the result falls back to the generic InsertError code.
        // The caller then gets a code with the exception attached instead of a message.
        if (error != null)
        {
          return new UniqueKeyViolationException(error, ex);
        }

        return new UniqueKeyViolationException(DatabaseErrorCode.InsertError, ex);
      }

      // get the new identity
      int identity = 0;
      // The identity is fetched by a second command on the same scope, and only after the insert
      // has succeeded. If this lookup fails, the method does not undo the insert, so
      // GetIdentityError does not mean the row is absent.
      string getIdentitySql = ResourceStore.ResolveString(-415516168);
      using (DbCommand identityCommand = this.database.CreateCommand(scope, getIdentitySql))
      {
        try
        {
          // Convert.ToInt32 accepts whatever numeric type the provider returns. A boxed decimal 42
          // becomes 42 and a null result becomes 0. A DBNull result throws InvalidCastException,
          // which is caught below and becomes GetIdentityError unless it is classed as critical.
          identity = Convert.ToInt32(identityCommand.ExecuteScalar());
        }
        catch (Exception ex)
        {
          if (this.database.IsCriticalException(ex))
          {
            throw;
          }

          return new UniqueKeyViolationException(DatabaseErrorCode.GetIdentityError, ex);
        }
      }

      // On success the result wraps the identity read above: a lookup returning 42 yields a
      // LimitMessage built from 42.
      return new UniqueKeyViolationException(new LimitMessage(identity));
    }
  }

  /// <summary>
  /// Deletes by the single value from request.GetCount() and reports the outcome through a
  /// DeleteFailure result. That one type carries both the success case and the failure case, and
  /// only critical exceptions escape.
  /// </summary>
  public DeleteFailure DeleteEntity(SerializedChunk request, ConnectionScope scope)
  {
    string deleteSql = ResourceStore.ResolveString(-415526007);

    using (DbCommand deleteCommand = this.database.CreateCommand(scope, deleteSql))
    {
      this.database.AddParameter(deleteCommand, ResourceStore.ResolveString(-415526521), request.GetCount());

      try
      {
        deleteCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        // Unlike the insert path, this delete builds two context pairs and passes them in this
        // order to BuildDetailedErrorText. RemoveEntity has the same shape, and RemoveEntityDetail
        // adds a third pair.
        List<TextPair> moreInfo = new List<TextPair>();
        TextPair step = new TextPair();
        step.SetTitle(ResourceStore.ResolveString(-415525960));
        step.SetDescription(ResourceStore.ResolveString(-415526334));
        moreInfo.Add(step);
        TextPair detail = new TextPair();
        detail.SetTitle(ResourceStore.ResolveString(-415526291));
        detail.SetDescription(ResourceStore.ResolveString(-415526274));
        moreInfo.Add(detail);
        // A null text from the helper falls back to the generic DeleteError code, with the
        // original exception attached either way.
        string error = BuildDetailedErrorText(ex, moreInfo);
        if (error != null)
        {
          return new DeleteFailure(error, ex);
        }

        return new DeleteFailure(DatabaseErrorCode.DeleteError, ex);
      }

      // The value returned by ExecuteNonQuery is not inspected. A delete that matched no rows is
      // therefore still reported as success, carrying a new DefaultWrapper.
      return new DeleteFailure(new DefaultWrapper());
    }
  }

  /// <summary>
  /// Reads every row of the resolved query into navigation nodes. No parameters are bound, so the
  /// rows returned depend only on the query text.
  /// </summary>
  public ContractorGroupResponse SelectEntityList(PayloadRecord3 request, ConnectionScope scope)
  {
    string selectSql = ResourceStore.ResolveString(-415526288);

    using (DbCommand selectCommand = this.database.CreateCommand(scope, selectSql))
    {
      // The reader is declared outside the try so that the try guards only the opening of the
      // reader. Once opened, it is handed to the using below and disposed after the loop or on an
      // early return.
      DbDataReader reader = null;
      try
      {
        reader = selectCommand.ExecuteReader();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ContractorGroupResponse(DatabaseErrorCode.GetDataReaderError, ex);
      }

      // Exceptions thrown while rows are being read are outside the try, for example an
      // InvalidCastException from the casts below. They reach the caller instead of becoming a
      // GetDataReaderError result.
      using (reader)
      {
        List<NavigationNode> items = new List<NavigationNode>();
        while (reader.Read())
        {
          // Plain casts unbox the column value, so this column must hold exactly an int, the name
          // a string and the flag a bool. A DBNull in any of these three columns throws.
          int id = (int)reader[ResourceStore.ResolveString(-415523497)];
          string name = (string)reader[ResourceStore.ResolveString(-415590778)];
          // Nullable columns are first compared with DBNull.Value and cast only when a value is
          // present. A database NULL therefore becomes a C# null instead of failing the cast.
          int? parentId = reader[ResourceStore.ResolveString(-415523457)] == DBNull.Value ? null : (int?)reader[ResourceStore.ResolveString(-415523457)];
          string groupName = reader[ResourceStore.ResolveString(-415523581)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415523581)];
          string marker = reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415514675)];
          bool isSelected = (bool)reader[ResourceStore.ResolveString(-415514685)];
          items.Add(new NavigationNode(id, name, parentId, groupName, marker, isSelected));
        }

        // The list is copied into an array of exactly its size. With no rows, the response holds a
        // zero-length array, not null.
        NavigationNode[] retVal = new NavigationNode[items.Count];
        items.CopyTo(retVal);
        return new ContractorGroupResponse(retVal);
      }
    }
  }

  /// <summary>
  /// Loads one group by the value from request.GetOrdinal(). Only the first row is read; any
  /// further rows are ignored.
  /// </summary>
  public ContractorGroupFault SelectEntity(BinaryBlobItem request, ConnectionScope scope)
  {
    string selectSql = ResourceStore.ResolveString(-415523551);

    using (DbCommand selectCommand = this.database.CreateCommand(scope, selectSql))
    {
      this.database.AddParameter(selectCommand, ResourceStore.ResolveString(-415523717), request.GetOrdinal());

      DbDataReader reader = null;
      try
      {
        reader = selectCommand.ExecuteReader();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ContractorGroupFault(DatabaseErrorCode.GetDataReaderError, ex);
      }

      using (reader)
      {
        // An empty result set is not treated as an exception. It returns NoDataLoadedError with a
        // null exception, so callers must not expect the exception to be set on every failure.
        if (!reader.Read())
        {
          return new ContractorGroupFault(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
        }

        int id = (int)reader[ResourceStore.ResolveString(-415523497)];
        string name = (string)reader[ResourceStore.ResolveString(-415590778)];
        int? parentId = reader[ResourceStore.ResolveString(-415523457)] == DBNull.Value ? null : (int?)reader[ResourceStore.ResolveString(-415523457)];
        string groupName = reader[ResourceStore.ResolveString(-415523581)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415523581)];

        // The record is built from the four columns read here, which use the same column keys as
        // SelectEntityList. The marker and selection columns are not read.
        NoteRecord record = new NoteRecord(true, null, id, name, parentId, groupName);
        return new ContractorGroupFault(record);
      }
    }
  }

  /// <summary>
  /// Updates a group. The SQL text is a composite format template whose {0} slot receives either an
  /// extra fragment or nothing, depending on HasMarker.
  /// </summary>
  public UpdateResult3 UpdateEntity(ReadRequest request, ConnectionScope scope)
  {
    string updateSql = ResourceStore.ResolveString(-415523812);
    // Because the text passes through string.Format, any literal brace in the resolved SQL must be
    // doubled. If the template has no {0}, the fragment is dropped silently.
    if (request.HasMarker())
    {
      updateSql = string.Format(updateSql, ResourceStore.ResolveString(-415514976));
    }
    else
    {
      // The empty-string branch lets the same template run without the marker clause. The marker
      // parameter below must therefore be added under exactly the same condition.
      updateSql = string.Format(updateSql, string.Empty);
    }

    using (DbCommand updateCommand = this.database.CreateCommand(scope, updateSql))
    {
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415523717), request.GetId());
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415523682), request.GetName());
      // A null parent id is stored as database NULL through DBNull.Value.
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415523679), (object)request.GetParentId() ?? DBNull.Value);
      // HasMarker is called a second time here. Both calls must give the same answer, or the SQL
      // fragment and the bound parameter fall out of step.
      if (request.HasMarker())
      {
        this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415516291), (object)request.GetMarker() ?? DBNull.Value);
      }

      try
      {
        updateCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new UpdateResult3(DatabaseErrorCode.UpdateError, ex);
      }

      // As in the delete paths, the affected-row count is not inspected. Success returns a new
      // ItemData.
      return new UpdateResult3(new ItemData());
    }
  }

  /// <summary>
  /// Inserts a group and then reads back its identity on the same scope, following the same
  /// two-step flow as InsertFileRecord.
  /// </summary>
  public ContractorGroupException InsertEntityWithIdentity(IdentityInsertRequest request, ConnectionScope scope)
  {
    string createSql = ResourceStore.ResolveString(-415523002);

    using (DbCommand createCommand = this.database.CreateCommand(scope, createSql))
    {
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415523682), request.GetName());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415523679), (object)request.GetParentId() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415516291), (object)request.GetMarker() ?? DBNull.Value);

      try
      {
        createCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        // Insert failures here return only the InsertError code with the exception. No error text
        // is built, unlike in InsertFileRecord.
        return new ContractorGroupException(DatabaseErrorCode.InsertError, ex);
      }

      // get the new identity
      int identity = 0;
      string getIdentitySql = ResourceStore.ResolveString(-415516168);
      using (DbCommand identityCommand = this.database.CreateCommand(scope, getIdentitySql))
      {
        try
        {
          // The identity conversion behaves as in InsertFileRecord: a null result gives 0, while
          // DBNull throws and is turned into GetIdentityError.
          identity = Convert.ToInt32(identityCommand.ExecuteScalar());
        }
        catch (Exception ex)
        {
          if (this.database.IsCriticalException(ex))
          {
            throw;
          }

          return new ContractorGroupException(DatabaseErrorCode.GetIdentityError, ex);
        }
      }

      // The new identity is wrapped in a CodeMessage: an identity of 7 yields a CodeMessage built
      // from 7.
      return new ContractorGroupException(new CodeMessage(identity));
    }
  }

  /// <summary>
  /// Deletes one group by request.GetId(). Failures are enriched with two context pairs through
  /// BuildDetailedErrorText, falling back to DeleteError when that returns null.
  /// </summary>
  public ContractorGroupDeleteResult RemoveEntity(ListRequest request, ConnectionScope scope)
  {
    string deleteSql = ResourceStore.ResolveString(-415522835);

    using (DbCommand deleteCommand = this.database.CreateCommand(scope, deleteSql))
    {
      this.database.AddParameter(deleteCommand, ResourceStore.ResolveString(-415523717), request.GetId());

      try
      {
        deleteCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        List<TextPair> moreInfo = new List<TextPair>();
        TextPair step = new TextPair();
        step.SetTitle(ResourceStore.ResolveString(-415523252));
        step.SetDescription(ResourceStore.ResolveString(-415523298));
        moreInfo.Add(step);
        TextPair detail = new TextPair();
        detail.SetTitle(ResourceStore.ResolveString(-415523292));
        detail.SetDescription(ResourceStore.ResolveString(-415612778));
        moreInfo.Add(detail);
        string error = BuildDetailedErrorText(ex, moreInfo);
        if (error != null)
        {
          return new ContractorGroupDeleteResult(error, ex);
        }

        return new ContractorGroupDeleteResult(DatabaseErrorCode.DeleteError, ex);
      }

      // Success returns a new PayloadData whether or not any row was removed.
      return new ContractorGroupDeleteResult(new PayloadData());
    }
  }

  /// <summary>
  /// Lists every row of the resolved query as AccountChoice values. The id and name must be
  /// present, twelve columns map NULL to null, and the two flags must be non-null booleans.
  /// </summary>
  public ItemsResult6 SelectEntityRows(ByteBlobRecord request, ConnectionScope scope)
  {
    string selectSql = ResourceStore.ResolveString(-415523075);

    using (DbCommand selectCommand = this.database.CreateCommand(scope, selectSql))
    {
      DbDataReader reader = null;
      try
      {
        reader = selectCommand.ExecuteReader();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ItemsResult6(DatabaseErrorCode.GetDataReaderError, ex);
      }

      using (reader)
      {
        List<AccountChoice> items = new List<AccountChoice>();
        while (reader.Read())
        {
          // Several column keys here resolve from the same ResourceStore entries used by other
          // methods in this class. Changing one entry changes the column read by every method that
          // shares it.
          int id = (int)reader[ResourceStore.ResolveString(-415531220)];
          string name = (string)reader[ResourceStore.ResolveString(-415611920)];
          int? groupId = reader[ResourceStore.ResolveString(-415523497)] == DBNull.Value ? null : (int?)reader[ResourceStore.ResolveString(-415523497)];
          string groupName = reader[ResourceStore.ResolveString(-415590778)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415590778)];
          string prefix = reader[ResourceStore.ResolveString(-415605927)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415605927)];
          string suffix = reader[ResourceStore.ResolveString(-415602723)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415602723)];
          string region = reader[ResourceStore.ResolveString(-415524769)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524769)];
          string categoryName = reader[ResourceStore.ResolveString(-415602729)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415602729)];
          string owner = reader[ResourceStore.ResolveString(-415524783)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524783)];
          string description = reader[ResourceStore.ResolveString(-415600257)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415600257)];
          string note = reader[ResourceStore.ResolveString(-415524764)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524764)];
          string referenceName = reader[ResourceStore.ResolveString(-415612267)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415612267)];
          string label = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
          string marker = reader[ResourceStore.ResolveString(-415514675)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415514675)];
          // Both flags are unboxed directly. A NULL in either column throws InvalidCastException,
          // and this exception is not converted into a result.
          bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415524852)];
          bool isSelected = (bool)reader[ResourceStore.ResolveString(-415514685)];
          items.Add(new AccountChoice(id, name, groupId, groupName, prefix, suffix, region, categoryName, owner, description, note, referenceName, label, marker, isEnabled, isSelected));
        }

        // Uses the same array copy as the group list, so zero rows produce an empty array.
        AccountChoice[] retVal = new AccountChoice[items.Count];
        items.CopyTo(retVal);
        return new ItemsResult6(retVal);
      }
    }
  }

  /// <summary>
  /// Loads the detail of one entry by request.GetIndex(), reading only the first row. It reads the
  /// same columns as SelectEntityRows except the marker and the selection flag.
  /// </summary>
  public ContractorEditFault SelectEntityDetail(IndexedChunkBlob request, ConnectionScope scope)
  {
    string selectSql = ResourceStore.ResolveString(-415524836);

    using (DbCommand selectCommand = this.database.CreateCommand(scope, selectSql))
    {
      this.database.AddParameter(selectCommand, ResourceStore.ResolveString(-415523858), request.GetIndex());

      DbDataReader reader = null;
      try
      {
        reader = selectCommand.ExecuteReader();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ContractorEditFault(DatabaseErrorCode.GetDataReaderError, ex);
      }

      using (reader)
      {
        if (!reader.Read())
        {
          // A missing row yields NoDataLoadedError with a null exception instead of an empty
          // criteria object.
          return new ContractorEditFault(DatabaseErrorCode.NoDataLoadedError, (Exception)null);
        }

        int id = (int)reader[ResourceStore.ResolveString(-415531220)];
        string name = (string)reader[ResourceStore.ResolveString(-415611920)];
        int? groupId = reader[ResourceStore.ResolveString(-415523497)] == DBNull.Value ? null : (int?)reader[ResourceStore.ResolveString(-415523497)];
        string groupName = reader[ResourceStore.ResolveString(-415590778)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415590778)];
        string prefix = reader[ResourceStore.ResolveString(-415605927)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415605927)];
        string suffix = reader[ResourceStore.ResolveString(-415602723)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415602723)];
        string region = reader[ResourceStore.ResolveString(-415524769)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524769)];
        string categoryName = reader[ResourceStore.ResolveString(-415602729)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415602729)];
        string owner = reader[ResourceStore.ResolveString(-415524783)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524783)];
        string description = reader[ResourceStore.ResolveString(-415600257)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415600257)];
        string note = reader[ResourceStore.ResolveString(-415524764)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415524764)];
        string referenceName = reader[ResourceStore.ResolveString(-415612267)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415612267)];
        string label = reader[ResourceStore.ResolveString(-415611360)] == DBNull.Value ? null : (string)reader[ResourceStore.ResolveString(-415611360)];
        bool isEnabled = (bool)reader[ResourceStore.ResolveString(-415524852)];

        // The criteria object is built positionally from two leading literals followed by the
        // fourteen values read above. The argument order must follow the constructor exactly.
        FilterCriteria criteria = new FilterCriteria(true, (string)null, id, name, groupId, groupName, prefix, suffix, region, categoryName, owner, description, note, referenceName, label, isEnabled);
        return new ContractorEditFault(criteria);
      }
    }
  }

  /// <summary>
  /// Updates the detail under the same format-template rule as UpdateEntity. The marker fragment
  /// and the marker parameter are both tied to HasMarker, and literal braces in the SQL must be
  /// doubled.
  /// </summary>
  public ContractorFault UpdateEntityDetail(LogRequest request, ConnectionScope scope)
  {
    string updateSql = ResourceStore.ResolveString(-415523846);
    if (request.HasMarker())
    {
      updateSql = string.Format(updateSql, ResourceStore.ResolveString(-415514976));
    }
    else
    {
      updateSql = string.Format(updateSql, string.Empty);
    }

    using (DbCommand updateCommand = this.database.CreateCommand(scope, updateSql))
    {
      // The key comes from GetFileContainerId and the code is passed as it is. Most descriptive
      // fields map null to DBNull.Value, while GetIsEnabled is bound directly.
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415523858), request.GetFileContainerId());
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415524106), request.GetCode());
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415523717), (object)request.GetRank() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415524196), (object)request.GetPrefix() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415524180), (object)request.GetSuffix() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415524185), (object)request.GetRegion() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415524166), (object)request.GetCategoryName() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415734455), (object)request.GetOwner() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415734435), (object)request.GetDescription() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415734448), (object)request.GetNote() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415734407), (object)request.GetReferenceName() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415529530), (object)request.GetLabel() ?? DBNull.Value);
      this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415734499), request.GetIsEnabled());
      // InsertEntityDetail always binds the marker, but this update binds it only when HasMarker
      // is true. This keeps the parameter matched to the fragment placed in the SQL.
      if (request.HasMarker())
      {
        this.database.AddParameter(updateCommand, ResourceStore.ResolveString(-415516291), (object)request.GetMarker() ?? DBNull.Value);
      }

      try
      {
        updateCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ContractorFault(DatabaseErrorCode.UpdateError, ex);
      }

      // Success returns a new ContractorModel; the affected-row count is not checked.
      return new ContractorFault(new ContractorModel());
    }
  }

  /// <summary>
  /// Inserts a detail record and then reads its identity back on the same scope. The marker is
  /// always bound here, with null stored as database NULL.
  /// </summary>
  public ContractorAddException InsertEntityDetail(ExtendedRecord5 record, ConnectionScope scope)
  {
    string createSql = ResourceStore.ResolveString(-415734482);

    using (DbCommand createCommand = this.database.CreateCommand(scope, createSql))
    {
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415524106), record.GetCode());
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415523717), (object)record.GetRank() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415524196), (object)record.GetPrefix() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415524180), (object)record.GetSuffix() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415524185), (object)record.GetRegion() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415524166), (object)record.GetCategoryName() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415734455), (object)record.GetOwner() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415734435), (object)record.GetDescription() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415734448), (object)record.GetNote() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415734407), (object)record.GetReferenceName() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415529530), (object)record.GetLabel() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415516291), (object)record.GetMarker() ?? DBNull.Value);
      this.database.AddParameter(createCommand, ResourceStore.ResolveString(-415734499), record.GetIsEnabled());

      try
      {
        createCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        return new ContractorAddException(DatabaseErrorCode.InsertError, ex);
      }

      // get the new identity
      int identity = 0;
      // Uses the same resolved identity SQL as the other inserts. If this lookup fails, the
      // inserted row is not removed here.
      string getIdentitySql = ResourceStore.ResolveString(-415516168);
      using (DbCommand identityCommand = this.database.CreateCommand(scope, getIdentitySql))
      {
        try
        {
          identity = Convert.ToInt32(identityCommand.ExecuteScalar());
        }
        catch (Exception ex)
        {
          if (this.database.IsCriticalException(ex))
          {
            throw;
          }

          return new ContractorAddException(DatabaseErrorCode.GetIdentityError, ex);
        }
      }

      // The identity is wrapped in a RecordKey: an identity of 15 yields a RecordKey built from
      // 15.
      return new ContractorAddException(new RecordKey(identity));
    }
  }

  /// <summary>
  /// Deletes a detail record by request.GetIndex(). Its failures carry three context pairs, one
  /// more than the other delete paths, and two of the descriptions reuse the resource entries from
  /// DeleteEntity.
  /// </summary>
  public ContractorDeleteException RemoveEntityDetail(IndexedPayload2 request, ConnectionScope scope)
  {
    string deleteSql = ResourceStore.ResolveString(-415734737);

    using (DbCommand deleteCommand = this.database.CreateCommand(scope, deleteSql))
    {
      this.database.AddParameter(deleteCommand, ResourceStore.ResolveString(-415523858), request.GetIndex());

      try
      {
        deleteCommand.ExecuteNonQuery();
      }
      catch (Exception ex)
      {
        if (this.database.IsCriticalException(ex))
        {
          throw;
        }

        List<TextPair> moreInfo = new List<TextPair>();
        TextPair step = new TextPair();
        step.SetTitle(ResourceStore.ResolveString(-415734558));
        step.SetDescription(ResourceStore.ResolveString(-415526334));
        moreInfo.Add(step);
        TextPair detail = new TextPair();
        detail.SetTitle(ResourceStore.ResolveString(-415734653));
        detail.SetDescription(ResourceStore.ResolveString(-415526274));
        moreInfo.Add(detail);
        TextPair extra = new TextPair();
        extra.SetTitle(ResourceStore.ResolveString(-415734613));
        extra.SetDescription(ResourceStore.ResolveString(-415628450));
        moreInfo.Add(extra);
        string error = BuildDetailedErrorText(ex, moreInfo);
        if (error != null)
        {
          return new ContractorDeleteException(error, ex);
        }

        return new ContractorDeleteException(DatabaseErrorCode.DeleteError, ex);
      }

      // Success returns a new PlaceholderItem. As in the other deletes, a delete that matched no
      // rows still reports success.
      return new ContractorDeleteException(new PlaceholderItem());
    }
  }
}
