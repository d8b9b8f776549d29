/*
 * Serves read requests for record views, one public method per kind of view. When the caller
 * passes no connection scope, each method first finds the authorized session from the request's
 * revision and payload, checks the account's rights, opens its own connection, and closes it in a
 * finally block. A caller-supplied scope skips the session lookup and rights check, and the caller
 * keeps ownership of that scope. After that, each method runs a fixed series of store queries and
 * stops at the first one that reports an error, which BuildErrorResult turns into a failed
 * response. OpenDocument also registers a per-object hold under a session key, so that only one
 * session opens an object for editing while any other session gets it report-only.
 */
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;

using System.Data.SqlTypes;
using System.Data.SqlClient;
using System.Data.SqlServerCe;

using System.Xml.Serialization;

internal sealed partial class RecordService
{
	/// <summary>
	/// Fills only the code and message; every other slot gets the same empty values the success
	/// paths use when they have nothing to report (no data, 0m balance, -1 validation code). The
	/// third argument is true, so a failed model reads as report-only.
	/// </summary>
	private static DataModel CreateFailedModel(ResultCode code, string message)
	{
		return new DataModel(code, message, true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
	}

	/// <summary>
	/// Opens one object for viewing or editing and decides whether it is report-only. The object is
	/// found either by coordinates (index, count, kind, level) or, when a parent id is given, by
	/// that stored record. The returned model's second argument is null on success, and its report
	/// flag and holder login tell the client whether it may edit.
	/// </summary>
	public DataModel OpenDocument(IndexedRecord4 info, ConnectionScope scope)
	{
		// True means the caller owns the scope, so the finally block must not close it.
		bool externalTransaction = true;
	    // Becomes true through any of four routes: the account has View rights only, the request
	    // is marked active, another session already holds the object, or the store's flag is set
	    // for an account without EditAndReady.
	    bool getReport = false;
	    string reportUrl = null;
	    
	    // Set only when this call registered the hold itself. It is cleared just before a
	    // successful return, so the finally block releases the hold only when the call returns
	    // early or throws.
	    bool tryToRemoveSession = false;
	    EmptyHolder sessionKey = null;
	    UserSession userProject = null;
	    EditMode2 permission = EditMode2.None;
	    
		// The session lookup and connection opening happen here. With a caller-supplied scope,
		// userProject stays null, and the rights check and the hold below are skipped.
		if (scope == null)
		{
			// The early returns below come before the try block, so no connection needs closing on
			// those paths.
			externalTransaction = false;
			
				/* get project session by sessionId. if not found return error. in that case we are done
				 * 
				 * preserve user project, to check for permissions
				 */
			
		    userProject = FindAuthorizedSession(info.GetRevision(), info.GetPayload());
		    
		    // Without a connected session there is no account to check rights against, so the
		    // request stops here.
		    if (userProject == null)
		    {
		        return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
		    }
		    
				/* create transaction */
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
			    
				return CreateFailedModel(connectionError.GetCode(), connectionError.GetMessage());
			}
			// From this point on, the finally block closes this connection on every exit path.
			scope = connection.GetPayload();
		}
		
		try
		{
				// check request structure
			
		    if (info.GetParentId().HasValue == true)
		    {
		        IReportingService store = GetStore();
				
		        // A parent id must refer to a stored record whose row and column equal the
		        // request's index and count. For example, a record at row 3, column 7 requested
		        // with index 3 and count 8 is rejected as InvalidRequest.
		        RowPositionFault position = store.LoadFlagRecordById(info.GetParentId().Value, scope);
		        if (position.HasError())
		        {
		            ErrorInfo positionError = BuildErrorResult(position);
				    
		            return CreateFailedModel(positionError.GetCode(), positionError.GetMessage());
		        }
		        else if (position.GetRow() != info.GetIndex() || position.GetColumn() != info.GetCount())
		        {
		            return CreateFailedModel(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
		        }
		    }
		    
				// test user rights

		    permission = EditMode2.None;
			// A null userProject means a caller-supplied scope, which is granted full rights just
			// as an administrator is.
			if (userProject == null || userProject.GetAccount().IsAdministrator() == true)
			{
				permission = EditMode2.EditAndReady;
			}
			else
			{
			    SlotRange[] slotRanges = userProject.GetAccount().GetSlotRanges();
			    // Only the first slot range whose index matches the request is used. Later ranges
			    // with the same index are ignored.
			    foreach (var x in slotRanges)
			    {
			        if (x.GetIndex() == info.GetIndex())
			        {
			            permission = x.GetStart();
			            break;
			        }
			    }
			    
			    // No matching slot range leaves the permission at None, and the request is
			    // refused.
			    if (permission == EditMode2.None)
			    {
			        return CreateFailedModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
			    }
			    if (permission == EditMode2.View)
			    {
			        getReport = true;
			    }
			}
			
			if (info.GetIsActive() == true)
			{
			    getReport = true;
			}
			
			// The key decides which requests compete for one hold. Requests by coordinates share a
			// hold when all five values match, and requests by parent id share a hold when the id
			// matches.
			if (info.GetParentId() == null)
			{
			    sessionKey = new CoordinateKey(info.GetIndex(), info.GetCount(), info.GetKind(), info.GetLevel(), info.GetIsLocked());
			}
			else
			{
			    sessionKey = new FormatVersionItem(info.GetParentId().Value);
			}
			
			if (getReport == false)
			{
			    // AddOrGetSession returns another session when that session already holds the key.
			    // It returns this session when this session already held the key. It returns null
			    // when the key was just registered for this session.
			    UserSession owner = userProject == null ? null : AddOrGetSession(sessionKey, userProject);
			    if (owner != null)
			    {
			        // When this session already held the key, nothing changes and the hold is not
			        // released on failure, because this call did not create it.
			        if (owner != userProject)
			        {
						// another session already holds the object, so it is opened as report only
				        getReport = true;
				        reportUrl = owner.GetAccount().GetLogin();
			        }
			    }
			    else // the object was registered for this session, release it if processing fails
			    {
			        tryToRemoveSession = true;
			    }
			}
			else
			{
			    // In report mode this session must not keep an edit hold, so any hold it had on
			    // the key is dropped. Holds owned by other sessions are left alone.
			    if (ContainsSession(sessionKey, userProject) == true) // we will remove only objects that we had locked ourselves
			    {
			        RemoveSessionMapping(sessionKey, userProject);
			    }
			}

				// get requested object
			
			FlagResult2 openResult = null;
			ConfigurationRecord configuration = null;
			if (info.GetParentId() == null)
			{
				// The request is rebuilt so that the store receives the report flag computed above
				// rather than the request's own.
				openResult = GetStore().CheckEntriesInRange(new IndexedRecord4(info.GetRevision(), info.GetPayload(), info.GetIndex(), info.GetCount(), info.GetLevel(), info.GetKind(), getReport, info.GetIsLocked(), info.GetParentId()), scope);
				if (openResult.HasError())
				{
				    ErrorInfo openError = BuildErrorResult(openResult);
					
				    return CreateFailedModel(openError.GetCode(), openError.GetMessage());
				}
				// A set flag lets only EditAndReady keep edit access. Anyone else loses the hold
				// and falls back to report-only. tryToRemoveSession is cleared because the hold is
				// already gone, and the finally block must not remove it a second time.
				if (openResult.GetFlag() == true && getReport == false && permission != EditMode2.EditAndReady)
				{
				    if (sessionKey != null)
				    {
				        RemoveSessionMapping(sessionKey, userProject);
				    }
					getReport = true;
					tryToRemoveSession = false;
				}
			}
			else
			{
				// With a parent id, the stored record's configuration is loaded instead.
				// openResult stays null, so the flag in the result is false.
				GetResult recordResult = GetStore().GetRecord(new ChannelRequest(info.GetRevision(), info.GetPayload(), info.GetParentId().Value), scope);
				if (recordResult.HasError())
				{
				    ErrorInfo recordError = BuildErrorResult(recordResult);
					
				    return CreateFailedModel(recordError.GetCode(), recordError.GetMessage());
				}
				configuration = recordResult.GetConfiguration();
			}
			
			// The entries, products, field definitions and schema are loaded in both branches,
			// with the same scope.
			FmaViewFault entries = GetStore().LoadEntriesInRange(info, scope);
			if (entries.HasError())
			{
			    ErrorInfo entriesError = BuildErrorResult(entries);
				
			    return CreateFailedModel(entriesError.GetCode(), entriesError.GetMessage());
			}
			
			ProductsException products = GetStore().ListByRange(new RangedBlock(info.GetRevision(), info.GetPayload(), info.GetIndex(), info.GetCount()), scope);
			
			if (products.HasError())
			{
			    ErrorInfo productsError = BuildErrorResult(products);
				
			    return CreateFailedModel(productsError.GetCode(), productsError.GetMessage());
			}
			
			FmaGroupResponse fields = GetStore().SearchRecords(new DataBlockRecord(info.GetRevision(), info.GetPayload()), scope);
			
			if (fields.HasError())
			{
			    ErrorInfo fieldsError = BuildErrorResult(fields);
				
			    return CreateFailedModel(fieldsError.GetCode(), fieldsError.GetMessage());
			}
			
			// Groups are built from the field definitions and products, filtered by what the
			// account may see. Groups left with no members are then removed. With a caller's
			// scope the account is looked up here, as BuildRecordGraph does.
			UserSession viewer = userProject ?? FindAuthorizedSession(info.GetRevision(), info.GetPayload());
			if (viewer == null)
			{
			    return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			PagedResult<CategoryNode3, TableDefinition3> groups = BuildGroups<CategoryNode3, TableDefinition3>(fields.GetFields(), products.GetProducts(), CreateGroupHelper(viewer.GetAccount()), null, null);
			// Groups that end up with no members after filtering are dropped before the response
			// is built.
			groups.SetFirstArray(RemoveEmptyGroups<CategoryNode3>(groups.GetFirstArray()));
			
			// userProject is null here with a caller-supplied scope. Whatever code and reason
			// validation returns on success are copied into the response.
			ExecutionResult validation = ValidateAndResolve(info.GetRevision(), info.GetPayload(), userProject, scope);
			if (validation.GetStatus() != ResultCode.Success)
			{
			    return CreateFailedModel(validation.GetStatus(), validation.GetDetail());
			}
			
			SchemaTable schema = QueryRecords(new BytePayload(info.GetRevision(), info.GetPayload()), scope, false);
			if (schema.GetMode() != ResultCode.Success)
			{
			    return CreateFailedModel(schema.GetMode(), schema.GetDescription());
			}
			
				// return response	
				
			tryToRemoveSession = false;
			// The first array from BuildGroups fills the seventh argument and the second array
			// fills the sixth. The store flag is reported as false when the parent-id branch ran.
			DataModel result = new DataModel(ResultCode.Success, null, getReport, reportUrl, entries.GetItems(), groups.GetSecondArray(), groups.GetFirstArray(), openResult != null ? openResult.GetFlag() : false, null, 0m, false, configuration, validation.GetCode(), validation.GetReason(), null, schema.GetTables(), schema.GetColumns());
			
			return result;
		}
		finally
		{
				// if request processing failed to finish, unmount object
				
			if (tryToRemoveSession == true && sessionKey != null)
			{
				// Undoes a hold registered by this call when the success path was not reached,
				// including when an exception is thrown.
				RemoveSessionMapping(sessionKey, userProject);
			}
			
			// A connection from the caller stays open for the caller to use and close.
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// Loads the entries of one stored record by id. The record's row and column come from the
	/// store, and the account's direction rights for that row decide access. Entries are always
	/// requested with the report flag set and with level and kind set to 0.
	/// </summary>
	public DetailTable GetDocumentInfo(LookupRequest request, ConnectionScope scope)
	{
		bool externalTransaction = true;
		UserSession userSession = null;
		
		if (scope == null)
		{
			externalTransaction = false;
			
			userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return new DetailTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
			}
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
				
				return new DetailTable(connectionError.GetCode(), connectionError.GetMessage(), null);
			}
			scope = connection.GetPayload();
		}
		
		try
		{
			// The position is loaded before the rights check because the rights depend on the
			// record's row.
			RowPositionFault position = GetStore().LoadFlagRecordById(request.GetRecordId(), scope);
			if (position.HasError())
			{
				ErrorInfo positionError = BuildErrorResult(position);
				
				return new DetailTable(positionError.GetCode(), positionError.GetMessage(), null);
			}
			
			// With a caller's scope there is no session and the rights check is skipped.
			EditMode2 permission = EditMode2.None;
			// With a caller-supplied scope there is no session, so full rights are assumed, as for
			// an administrator.
			if (userSession == null || userSession.GetAccount().IsAdministrator())
			{
				permission = EditMode2.EditAndReady;
			}
			else
			{
				permission = userSession.GetAccount().GetDirectionRights(position.GetRow());
			}
			
			if (permission == EditMode2.None)
			{
				return new DetailTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
			}
			
			// The stored row and column are used instead of request values, so the entries always
			// match the record looked up by id.
			FmaViewFault entries = GetStore().LoadEntriesInRange(new IndexedRecord4(request.GetRevision(), request.GetPayload(), position.GetRow(), position.GetColumn(), 0, 0, true, request.GetIsLocked(), request.GetRecordId()), scope);
			if (entries.HasError())
			{
				ErrorInfo entriesError = BuildErrorResult(entries);
				
				return new DetailTable(entriesError.GetCode(), entriesError.GetMessage(), null);
			}
			
			return new DetailTable(ResultCode.Success, null, entries.GetItems());
		}
		finally
		{
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// Builds a detailed item view: entries, the record graph, id pairs, an existence flag, amount
	/// totals and the schema. On success it is always report-only, and the store-flag slot is
	/// always true.
	/// </summary>
	public DataModel GetItemDetails(PrioritizedRecord request, ConnectionScope scope)
	{
		bool externalTransaction = true;
		UserSession userSession = null;
		
		if (scope == null)
		{
			externalTransaction = false;
			
			userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			
			// A non-administrator needs the View or Edit view mode. Any other mode is refused
			// before a connection is opened.
			if (!userSession.GetAccount().IsAdministrator() && userSession.GetAccount().GetViewMode() != ViewMode.View && userSession.GetAccount().GetViewMode() != ViewMode.Edit)
			{
				return CreateFailedModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
			}
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
				
				return CreateFailedModel(connectionError.GetCode(), connectionError.GetMessage());
			}
			scope = connection.GetPayload();
		}
		
		try
		{
			FmaViewFault entries = GetStore().LoadEntries(request, scope);
			if (entries.HasError())
			{
				ErrorInfo entriesError = BuildErrorResult(entries);
				
				return CreateFailedModel(entriesError.GetCode(), entriesError.GetMessage());
			}
			
			// userSession is null with a caller-supplied scope, and BuildRecordGraph is handed
			// null in that case.
			NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, userSession, false);
			if (graph.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(graph.GetMode(), graph.GetDescription());
			}
			
			// Level and priority are passed as ints in that order, along with the locked flag.
			CreateResult3 idPairs = GetStore().FindIdPairs(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetLevel(), (int)request.GetPriority(), request.GetIsLocked()), scope);
			if (idPairs.HasError())
			{
				ErrorInfo idPairsError = BuildErrorResult(idPairs);
				
				return CreateFailedModel(idPairsError.GetCode(), idPairsError.GetMessage());
			}
			
			ExistsResult exists = GetStore().HasRecord(request, scope);
			if (exists.HasError())
			{
				ErrorInfo existsError = BuildErrorResult(exists);
				
				return CreateFailedModel(existsError.GetCode(), existsError.GetMessage());
			}
			
			// The balance fills both the total (tenth argument) and the per-amount list (fifteenth
			// argument) of the response.
			BalanceResult balance = GetStore().SumAmounts(request, scope);
			if (balance.HasError())
			{
				ErrorInfo balanceError = BuildErrorResult(balance);
				
				return CreateFailedModel(balanceError.GetCode(), balanceError.GetMessage());
			}
			
			SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
			if (schema.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(schema.GetMode(), schema.GetDescription());
			}
			
			return new DataModel(ResultCode.Success, null, true, null, entries.GetItems(), graph.GetChildren(), graph.GetLinks(), true, idPairs.GetErrors(), balance.GetTotal(), exists.GetFlag(), null, -1, null, balance.GetAmounts(), schema.GetTables(), schema.GetColumns());
		}
		finally
		{
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// Produces the same response shape as GetItemDetails, but its rows come from a search by
	/// priority and level instead of a direct entry load. The existence slot in the response is
	/// always false.
	/// </summary>
	public DataModel GetItemList(PrioritizedRecord request, ConnectionScope scope)
	{
		bool externalTransaction = true;
		UserSession userSession = null;
		
		if (scope == null)
		{
			externalTransaction = false;
			
			userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			
			// Uses the same view-mode rule as GetItemDetails: administrators, or accounts in View
			// or Edit mode.
			if (!userSession.GetAccount().IsAdministrator() && userSession.GetAccount().GetViewMode() != ViewMode.View && userSession.GetAccount().GetViewMode() != ViewMode.Edit)
			{
				return CreateFailedModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
			}
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
				
				return CreateFailedModel(connectionError.GetCode(), connectionError.GetMessage());
			}
			scope = connection.GetPayload();
		}
		
		try
		{
			// The third argument is fixed at -1 for this listing.
			ListResult3 rows = GetStore().SearchRecords(request.GetPriority(), request.GetLevel(), -1, request.GetIsLocked(), scope);
			if (rows.HasError())
			{
				ErrorInfo rowsError = BuildErrorResult(rows);
				
				return CreateFailedModel(rowsError.GetCode(), rowsError.GetMessage());
			}
			
			NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, userSession, false);
			if (graph.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(graph.GetMode(), graph.GetDescription());
			}
			
			CreateResult3 idPairs = GetStore().FindIdPairs(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetLevel(), (int)request.GetPriority(), request.GetIsLocked()), scope);
			if (idPairs.HasError())
			{
				ErrorInfo idPairsError = BuildErrorResult(idPairs);
				
				return CreateFailedModel(idPairsError.GetCode(), idPairsError.GetMessage());
			}
			
			ExistsResult exists = GetStore().HasRecord(request, scope);
			if (exists.HasError())
			{
				ErrorInfo existsError = BuildErrorResult(exists);
				
				return CreateFailedModel(existsError.GetCode(), existsError.GetMessage());
			}
			
			BalanceResult balance = GetStore().SumAmounts(request, scope);
			if (balance.HasError())
			{
				ErrorInfo balanceError = BuildErrorResult(balance);
				
				return CreateFailedModel(balanceError.GetCode(), balanceError.GetMessage());
			}
			
			SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
			if (schema.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(schema.GetMode(), schema.GetDescription());
			}
			
			// The array cast throws InvalidCastException if the store returns records of another
			// element type.
			return new DataModel(ResultCode.Success, null, true, null, (ItemRecord2[])rows.GetRecords(), graph.GetChildren(), graph.GetLinks(), true, idPairs.GetErrors(), balance.GetTotal(), false, null, -1, null, balance.GetAmounts(), schema.GetTables(), schema.GetColumns());
		}
		finally
		{
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// Lists the child rows under a parent id, together with the products loaded by parent, their
	/// grouped field definitions, id pairs and the schema. The balance is fixed at 0m and no
	/// amounts are returned.
	/// </summary>
	public DataModel ListChildren(BatchAltRequest request, ConnectionScope scope)
	{
		bool externalTransaction = true;
		UserSession userSession = null;
		
		if (scope == null)
		{
			externalTransaction = false;
			
			userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			
			// Access depends on the account's CanListReferences permission and not on view mode or
			// direction rights.
			if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().CanListReferences())
			{
				return CreateFailedModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
			}
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
				
				return CreateFailedModel(connectionError.GetCode(), connectionError.GetMessage());
			}
			scope = connection.GetPayload();
		}
		
		try
		{
			// The search is narrowed by parent id, and the fourth argument (an index in
			// GetRelatedItems) is null here.
			ListResult3 rows = GetStore().SearchByDateRange(request.GetPriority(), request.GetLevel(), request.GetIsLocked(), null, request.GetParentId(), scope);
			if (rows.HasError())
			{
				ErrorInfo rowsError = BuildErrorResult(rows);
				
				return CreateFailedModel(rowsError.GetCode(), rowsError.GetMessage());
			}
			
			ProductsException products = GetStore().LoadItemsByParent(new ScheduleRecord(request.GetRevision(), request.GetPayload(), request.GetPriority(), request.GetLevel(), request.GetParentId(), request.GetIsLocked()), scope);
			if (products.HasError())
			{
				ErrorInfo productsError = BuildErrorResult(products);
				
				return CreateFailedModel(productsError.GetCode(), productsError.GetMessage());
			}
			
			FmaGroupResponse fields = GetStore().SearchRecords(new DataBlockRecord(request.GetRevision(), request.GetPayload()), scope);
			if (fields.HasError())
			{
				ErrorInfo fieldsError = BuildErrorResult(fields);
				
				return CreateFailedModel(fieldsError.GetCode(), fieldsError.GetMessage());
			}
			
			// No group helper is passed here, where OpenDocument and GetRelatedItems pass one
			// built from the account, so the groups are not narrowed by account. Empty groups are
			// still removed.
			PagedResult<CategoryNode3, TableDefinition3> groups = BuildGroups<CategoryNode3, TableDefinition3>(fields.GetFields(), products.GetProducts(), null, null, null);
			groups.SetFirstArray(RemoveEmptyGroups<CategoryNode3>(groups.GetFirstArray()));
			
			CreateResult3 idPairs = GetStore().FindIdPairs(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetLevel(), (int)request.GetPriority(), request.GetIsLocked()), scope);
			if (idPairs.HasError())
			{
				ErrorInfo idPairsError = BuildErrorResult(idPairs);
				
				return CreateFailedModel(idPairsError.GetCode(), idPairsError.GetMessage());
			}
			
			SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
			if (schema.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(schema.GetMode(), schema.GetDescription());
			}
			
			return new DataModel(ResultCode.Success, null, true, null, (ItemRecord2[])rows.GetRecords(), groups.GetSecondArray(), groups.GetFirstArray(), true, idPairs.GetErrors(), 0m, false, null, -1, null, null, schema.GetTables(), schema.GetColumns());
		}
		finally
		{
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}

	/// <summary>
	/// Lists the rows and products linked to one index, grouped by field definitions and filtered
	/// by the viewer's account, together with id pairs and the schema. No balance is returned.
	/// </summary>
	public DataModel GetRelatedItems(ExtendedDataRecord request, ConnectionScope scope)
	{
		bool externalTransaction = true;
		UserSession userSession = null;
		
		if (scope == null)
		{
			externalTransaction = false;
			
			userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			
			// Rights are checked for the requested index. An administrator passes whatever the
			// direction rights are.
			EditMode2 permission = userSession.GetAccount().GetDirectionRights(request.GetIndex());
			if (!userSession.GetAccount().IsAdministrator() && permission != EditMode2.View && permission != EditMode2.Edit && permission != EditMode2.EditAndReady)
			{
				return CreateFailedModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
			}
			
			PayloadFault connection = GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				ErrorInfo connectionError = BuildErrorResult(connection);
				
				return CreateFailedModel(connectionError.GetCode(), connectionError.GetMessage());
			}
			scope = connection.GetPayload();
		}
		
		try
		{
			// The mirror image of ListChildren: the index is given and the parent id is null.
			// Category fills the position where ListChildren passes level.
			ListResult3 rows = GetStore().SearchByDateRange(request.GetPriority(), request.GetCategory(), request.GetEnabled(), request.GetIndex(), null, scope);
			if (rows.HasError())
			{
				ErrorInfo rowsError = BuildErrorResult(rows);
				
				return CreateFailedModel(rowsError.GetCode(), rowsError.GetMessage());
			}
			
			ProductsException products = GetStore().LoadItemsByLink(new IndexedRecord(request.GetRevision(), request.GetPayload(), request.GetPriority(), request.GetCategory(), request.GetIndex(), request.GetEnabled()), scope);
			if (products.HasError())
			{
				ErrorInfo productsError = BuildErrorResult(products);
				
				return CreateFailedModel(productsError.GetCode(), productsError.GetMessage());
			}
			
			FmaGroupResponse fields = GetStore().SearchRecords(new DataBlockRecord(request.GetRevision(), request.GetPayload()), scope);
			if (fields.HasError())
			{
				ErrorInfo fieldsError = BuildErrorResult(fields);
				
				return CreateFailedModel(fieldsError.GetCode(), fieldsError.GetMessage());
			}
			
			// With a caller's scope the account that narrows the groups is looked up here, as
			// BuildRecordGraph does.
			userSession = userSession ?? FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (userSession == null)
			{
				return CreateFailedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
			}
			PagedResult<CategoryNode3, TableDefinition3> groups = BuildGroups<CategoryNode3, TableDefinition3>(fields.GetFields(), products.GetProducts(), CreateGroupHelper(userSession.GetAccount()), null, null);
			groups.SetFirstArray(RemoveEmptyGroups<CategoryNode3>(groups.GetFirstArray()));
			
			// Category is passed where the other methods pass level, cast to int ahead of
			// priority.
			CreateResult3 idPairs = GetStore().FindIdPairs(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetCategory(), (int)request.GetPriority(), request.GetEnabled()), scope);
			if (idPairs.HasError())
			{
				ErrorInfo idPairsError = BuildErrorResult(idPairs);
				
				return CreateFailedModel(idPairsError.GetCode(), idPairsError.GetMessage());
			}
			
			SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
			if (schema.GetMode() != ResultCode.Success)
			{
				return CreateFailedModel(schema.GetMode(), schema.GetDescription());
			}
			
			return new DataModel(ResultCode.Success, null, true, null, (ItemRecord2[])rows.GetRecords(), groups.GetSecondArray(), groups.GetFirstArray(), true, idPairs.GetErrors(), 0m, false, null, -1, null, null, schema.GetTables(), schema.GetColumns());
		}
		finally
		{
			if (externalTransaction == false)
			{
				GetStore().CloseConnection(scope);
			}
		}
	}
}
