internal sealed partial class RecordService
{
	/// <summary>
	/// Adds a record and returns a ticket result. With a null scope it finds the caller's session,
	/// checks write rights and opens its own connection. A caller-supplied scope skips every check
	/// and is used as given. A record with a parent id is checked against the account's slot
	/// ranges, a Receipts record against its income rights, and any other record against its
	/// expense rights. Administrators pass every check.
	/// </summary>
	public TicketResult AddRecord(DocumentRecord record, ConnectionScope scope)
	{
		// Tells the finally block whether this method opened the connection and must close it.
		bool externalScope = true;
		if (scope == null)
		{
			externalScope = false;
			RecordService.UserSession session = this.FindAuthorizedSession(record.GetRevision(), record.GetPayload());
			if (session == null)
			{
				TicketResult result = new TicketResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
				return result;
			}
			int? parentId = record.GetParentId();
			if (parentId != null)
			{
				// Starting from None means an account with no range matching the parent id is
				// denied.
				EditMode2 mode = EditMode2.None;
				if (session.GetAccount().IsAdministrator())
				{
					mode = EditMode2.EditAndReady;
				}
				else
				{
					SlotRange[] ranges = session.GetAccount().GetSlotRanges();
					foreach (SlotRange range in ranges)
					{
						int index = range.GetIndex();
						int? currentParentId = record.GetParentId();
						// The first range whose index equals the parent id decides the mode. For
						// example, with parent id 5 and ranges indexed 2 and 5, the end value of
						// the second range is used.
						if (index == currentParentId.GetValueOrDefault() && currentParentId != null)
						{
							mode = range.GetEnd();
							break;
						}
					}
				}
				// Only Edit and EditAndReady allow writing. Any other mode, including None when no
				// range matched, is rejected.
				if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
				{
					TicketResult result = new TicketResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
					return result;
				}
			}
			else if (PayDirectionConverter.ToPayDirection(record.GetVersion()) == TortaRo.Common.FMAPayDirection.Receipts)
			{
				if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetIncomeRights() != EditMode2.Edit && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
				{
					TicketResult result = new TicketResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
					return result;
				}
			}
			else if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetExpenseRights() != EditMode2.Edit && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
			{
				TicketResult result = new TicketResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
				return result;
			}
			// The connection opens only after every check has passed, so a rejected request
			// returns with nothing to close.
			PayloadFault connection = this.GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				RecordService.ErrorInfo error = this.BuildErrorResult(connection);
				TicketResult result = new TicketResult(error.GetCode(), error.GetMessage(), null);
				return result;
			}
			scope = connection.GetPayload();
		}
		TicketResult result2;
		try
		{
			DuplicateKeyFault insertResult = this.GetStore().InsertRecord(record, scope);
			if (insertResult.HasError())
			{
				RecordService.ErrorInfo error = this.BuildErrorResult(insertResult);
				// On a duplicate key the insert result's payload and display name go back to the
				// caller. Every other failure returns only the code and message.
				if (error.GetCode() == ResultCode.DuplicateUniqueKey)
				{
					result2 = new TicketResult(error.GetCode(), error.GetMessage(), insertResult.GetPayload(), insertResult.GetDisplayName());
					return result2;
				}
				result2 = new TicketResult(error.GetCode(), error.GetMessage(), null);
				return result2;
			}
			else
			{
				bool hasParent = false;
				if (record.GetParentId() != null)
				{
					hasParent = true;
				}
				else
				{
					hasParent = false;
				}
				// The audit entry goes out only after a successful insert. It carries the new id,
				// the created date in two places, and whether the record has a parent.
				this.BroadcastToSessions(new AuditEntry(insertResult.GetPayload().GetValue(), record.GetCreatedDate(), false, hasParent, false, record.GetCreatedDate()), record.GetRevision());
				result2 = new TicketResult(ResultCode.Success, null, insertResult.GetPayload());
			}
		}
		finally
		{
			if (!externalScope)
			{
				// A caller's scope stays open, because its owner is responsible for closing it.
				this.GetStore().CloseConnection(scope);
			}
		}
		return result2;
	}

	/// <summary>
	/// Deletes the record named by the request. With a null scope it first locks the record id for
	/// the session, then opens its own connection. With a caller's scope it neither locks nor
	/// checks rights. It reads the stored record, applies the same rights rules as AddRecord to the
	/// stored document's parent id and version, deletes the record, and broadcasts an audit entry.
	/// In the finally block it releases the lock and closes only what it acquired itself.
	/// </summary>
	public LoginResponse DeleteRecord(DeleteRequest request, ConnectionScope scope)
	{
		bool externalScope = true;
		RecordService.UserSession session = null;
		// The lock key is built from the record id on every path, but it is used only when this
		// method opens its own scope.
		MaxSizeLimit lockKey = new MaxSizeLimit(request.GetRecordId());
		bool lockAcquired = false;
		if (scope == null)
		{
			externalScope = false;
			session = this.FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (session == null)
			{
				LoginResponse result = new LoginResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
				return result;
			}
			// The same session already holding this key also counts as blocked, so one session
			// cannot run two deletes of the same record at once.
			if (this.ContainsSession(lockKey, session))
			{
				LoginResponse result = new LoginResponse(ResultCode.RecordBlocked, LocalizedStrings.LocalizedString176(), null);
				return result;
			}
			// A non-null return is another session holding the key, and its login goes into the
			// message. A null return is treated as this session now holding the lock.
			RecordService.UserSession blockingSession = this.AddOrGetSession(lockKey, session);
			if (blockingSession != null)
			{
				LoginResponse result = new LoginResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingSession.GetAccount().GetLogin()), null);
				return result;
			}
			// Set only after the lock is held, so the finally block never releases a mapping this
			// call did not add.
			lockAcquired = true;
			PayloadFault connection = this.GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				RecordService.ErrorInfo connectionError = this.BuildErrorResult(connection);
				// This return comes before the try block, so the lock has to be released here by
				// hand.
				this.RemoveSessionMapping(lockKey, session);
				LoginResponse result = new LoginResponse(connectionError.GetCode(), connectionError.GetMessage(), null);
				return result;
			}
			scope = connection.GetPayload();
		}
		LoginResponse result2;
		try
		{
			// Rights are decided from the stored record, not from the request, so the parent id
			// and version come from the database.
			RecordResult3 found = this.GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetRecordId()), scope);
			if (found.HasError())
			{
				RecordService.ErrorInfo fetchError = this.BuildErrorResult(found);
				result2 = new LoginResponse(fetchError.GetCode(), fetchError.GetMessage(), null);
			}
			else
			{
				int? parentId = found.GetDocument().GetParentId();
				if (parentId != null)
				{
					EditMode2 mode = EditMode2.None;
					// With a caller's scope there is no session and the rights checks are skipped.
					if (session == null || session.GetAccount().IsAdministrator())
					{
						mode = EditMode2.EditAndReady;
					}
					else
					{
						SlotRange[] ranges = session.GetAccount().GetSlotRanges();
						foreach (SlotRange range in ranges)
						{
							int index = range.GetIndex();
							int? currentParentId = found.GetDocument().GetParentId();
							if (index == currentParentId.GetValueOrDefault() && currentParentId != null)
							{
								mode = range.GetEnd();
								break;
							}
						}
					}
					if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
					{
						result2 = new LoginResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
					}
					else
					{
						// The delete runs only when the slot-range mode allows editing.
						DeletedRecordException2 deleteResult = this.GetStore().DeleteRecord(request, scope);
						if (deleteResult.HasError())
						{
							RecordService.ErrorInfo deleteError = this.BuildErrorResult(deleteResult);
							// A referenced record returns the delete result's record and message,
							// so the caller can see what blocked the delete.
							if (deleteError.GetCode() == ResultCode.DeletedRecordHaveReferenced)
							{
								result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), deleteResult.GetRecord(), deleteResult.GetMessage());
							}
							else
							{
								result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), null);
							}
						}
						else
						{
							bool isGroup = false;
							// The third argument of the audit entry takes the stored document's
							// IsLocked value.
							if (found.GetDocument().IsLocked())
							{
								isGroup = true;
							}
							else
							{
								isGroup = false;
							}
							this.BroadcastToSessions(new AuditEntry(request.GetRecordId(), found.GetDocument().GetCreatedDate(), isGroup, found.GetDocument().GetParentId() != null, false, found.GetDocument().GetCreatedDate()), request.GetRevision());
							result2 = new LoginResponse(ResultCode.Success, null, deleteResult.GetRecord());
						}
					}
				}
				else if (PayDirectionConverter.ToPayDirection(found.GetDocument().GetVersion()) == TortaRo.Common.FMAPayDirection.Receipts)
				{
					// A null session means a caller's scope, so the income-rights check is
					// skipped.
					if (session != null && !session.GetAccount().IsAdministrator() && session.GetAccount().GetIncomeRights() != EditMode2.Edit && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
					{
						result2 = new LoginResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
					}
					else
					{
						DeletedRecordException2 deleteResult = this.GetStore().DeleteRecord(request, scope);
						if (deleteResult.HasError())
						{
							RecordService.ErrorInfo deleteError = this.BuildErrorResult(deleteResult);
							if (deleteError.GetCode() == ResultCode.DeletedRecordHaveReferenced)
							{
								result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), deleteResult.GetRecord(), deleteResult.GetMessage());
							}
							else
							{
								result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), null);
							}
						}
						else
						{
							bool isGroup = false;
							if (found.GetDocument().IsLocked())
							{
								isGroup = true;
							}
							else
							{
								isGroup = false;
							}
							this.BroadcastToSessions(new AuditEntry(request.GetRecordId(), found.GetDocument().GetCreatedDate(), isGroup, found.GetDocument().GetParentId() != null, false, found.GetDocument().GetCreatedDate()), request.GetRevision());
							result2 = new LoginResponse(ResultCode.Success, null, deleteResult.GetRecord());
						}
					}
				}
				else if (session != null && !session.GetAccount().IsAdministrator() && session.GetAccount().GetExpenseRights() != EditMode2.Edit && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
				{
					result2 = new LoginResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
				}
				else
				{
					DeletedRecordException2 deleteResult = this.GetStore().DeleteRecord(request, scope);
					if (deleteResult.HasError())
					{
						RecordService.ErrorInfo deleteError = this.BuildErrorResult(deleteResult);
						if (deleteError.GetCode() == ResultCode.DeletedRecordHaveReferenced)
						{
							result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), deleteResult.GetRecord(), deleteResult.GetMessage());
						}
						else
						{
							result2 = new LoginResponse(deleteError.GetCode(), deleteError.GetMessage(), null);
						}
					}
					else
					{
						bool isGroup = false;
						if (found.GetDocument().IsLocked())
						{
							isGroup = true;
						}
						else
						{
							isGroup = false;
						}
						this.BroadcastToSessions(new AuditEntry(request.GetRecordId(), found.GetDocument().GetCreatedDate(), isGroup, found.GetDocument().GetParentId() != null, false, found.GetDocument().GetCreatedDate()), request.GetRevision());
						result2 = new LoginResponse(ResultCode.Success, null, deleteResult.GetRecord());
					}
				}
			}
		}
		finally
		{
			if (!externalScope)
			{
				// The lock is released before the connection closes, and only if this call
				// acquired it.
				if (lockAcquired)
				{
					this.RemoveSessionMapping(lockKey, session);
				}
				this.GetStore().CloseConnection(scope);
			}
		}
		return result2;
	}

	/// <summary>
	/// Loads a list's records and its segments through the same connection. With a null scope it
	/// first checks that the session is an administrator or can access the list id. If either query
	/// fails, the result carries the error and null for both collections.
	/// </summary>
	public ReportSegmentation LoadRecordWithChildren(ListRequest3 request, ConnectionScope scope)
	{
		bool externalScope = true;
		RecordService.UserSession session = null;
		if (scope == null)
		{
			externalScope = false;
			session = this.FindAuthorizedSession(request.GetRevision(), request.GetPayload());
			if (session == null)
			{
				ReportSegmentation result = new ReportSegmentation(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
				return result;
			}
			if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanAccess(request.GetListId()))
			{
				ReportSegmentation result = new ReportSegmentation(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
				return result;
			}
			PayloadFault connection = this.GetStore().OpenConnection(false);
			if (connection.HasError())
			{
				RecordService.ErrorInfo connectionError = this.BuildErrorResult(connection);
				ReportSegmentation result = new ReportSegmentation(connectionError.GetCode(), connectionError.GetMessage(), null, null);
				return result;
			}
			scope = connection.GetPayload();
		}
		ReportSegmentation result2;
		try
		{
			TableQueryFailure records = this.GetStore().GetItemList(request.GetListId(), scope);
			if (records.HasError())
			{
				RecordService.ErrorInfo recordsError = this.BuildErrorResult(records);
				result2 = new ReportSegmentation(recordsError.GetCode(), recordsError.GetMessage(), null, null);
			}
			else
			{
				// The segment query runs only after the record query succeeds, so a partial result
				// is never returned.
				ChildRecords children = this.GetStore().GetSegmentList(request.GetListId(), scope);
				if (children.HasError())
				{
					RecordService.ErrorInfo childrenError = this.BuildErrorResult(children);
					result2 = new ReportSegmentation(childrenError.GetCode(), childrenError.GetMessage(), null, null);
				}
				else
				{
					result2 = new ReportSegmentation(ResultCode.Success, null, records.GetRecords(), children.GetItems());
				}
			}
		}
		finally
		{
			if (!externalScope)
			{
				this.GetStore().CloseConnection(scope);
			}
		}
		return result2;
	}

	/// <summary>
	/// Walks one group subtree and adds the column ids of every group that is cleared, either
	/// directly or through an ancestor. The dictionary serves as a set, and all its values are
	/// null. For example, if group 1 is in clearedGroups and its child group 2 is not, group 2's
	/// columns are still added, because clear is passed down as true.
	/// </summary>
	private void CollectIdsToClear(System.Collections.Generic.Dictionary<int, string> ids, ColumnSetBase group, bool inheritedClear, System.Collections.Generic.Dictionary<int, string> clearedGroups)
	{
		bool clear = clearedGroups.ContainsKey(group.GetIdentifier());
		clear = (clear || inheritedClear);
		if (clear)
		{
			foreach (StatefulRecordBase item in group.GetColumns())
			{
				ids[item.GetIdentifier()] = null;
			}
		}
		// Recursion continues even under groups that are not cleared, because a cleared group can
		// sit deeper in the tree.
		foreach (ColumnSetBase child in group.GetChildren())
		{
			this.CollectIdsToClear(ids, child, clear, clearedGroups);
		}
	}

	/// <summary>
	/// Returns the union of the explicit object ids and the column ids found in cleared group
	/// subtrees. Keying a dictionary collapses duplicates, so an id that is both listed and found
	/// under a cleared group appears once.
	/// </summary>
	private int[] GetIdsToClear(StatefulRecordBase[] items, ColumnSetBase[] groups, int[] objectIds, int[] groupIds)
	{
		System.Collections.Generic.Dictionary<int, string> ids = new System.Collections.Generic.Dictionary<int, string>();
		foreach (int objectId in objectIds)
		{
			ids[objectId] = null;
		}
		System.Collections.Generic.Dictionary<int, string> clearedGroups = new System.Collections.Generic.Dictionary<int, string>();
		foreach (int groupId in groupIds)
		{
			clearedGroups[groupId] = null;
		}
		foreach (ColumnSetBase group in groups)
		{
			this.CollectIdsToClear(ids, group, false, clearedGroups);
		}
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>(ids.Count);
		foreach (int id in ids.Keys)
		{
			list.Add(id);
		}
		return list.ToArray();
	}

	/// <summary>
	/// Flattens one group subtree into the output lists. A group whose id is cleared is detached
	/// from its parent and added as a root, and its columns and children are not walked. A group
	/// that is not cleared is not added itself: its columns go into objects, and its children are
	/// visited.
	/// </summary>
	private static void ClearGroupTree<ObjType, GroupType>(System.Collections.Generic.List<GroupType> groups, System.Collections.Generic.List<ObjType> objects, GroupType group, System.Collections.Generic.HashSet<int> clearedGroupIds, System.Collections.Generic.HashSet<int> clearedObjectIds, System.Func<ObjType, ObjType> copy) where ObjType : StatefulRecordBase where GroupType : ColumnSetBase
	{
		if (clearedGroupIds.Contains(group.GetIdentifier()))
		{
			group.SetParentId(default(int?));
			group.SetParentNode(null);
			groups.Add(group);
			return;
		}
		foreach (StatefulRecordBase item in group.GetColumns())
		{
			if (!clearedObjectIds.Contains(item.GetIdentifier()))
			{
				// Objects that are not cleared are added as copies made by the supplied delegate,
				// so the input item is not changed.
				objects.Add(copy((ObjType)((object)item)));
			}
			else
			{
				// A cleared object has its source and max rows reset in place, and the original
				// instance is added, not a copy.
				item.SetSource(null);
				item.SetMaxRows(default(int?));
				objects.Add((ObjType)((object)item));
			}
		}
		foreach (TreeItem child in group.GetChildren())
		{
			RecordService.ClearGroupTree<ObjType, GroupType>(groups, objects, (GroupType)((object)child), clearedGroupIds, clearedObjectIds, copy);
		}
	}

	/// <summary>
	/// Rebuilds the group and object lists for clearing. A negative level returns the fallback
	/// arrays, and unchanged or keepAll returns the inputs untouched. Otherwise, top-level groups
	/// are flattened through ClearGroupTree, and top-level objects get the same copy-or-reset rule
	/// as columns. For example, with groupIds {3} and group 1 containing group 3, group 1's columns
	/// are copied, group 3 becomes a detached root, and group 1 itself is not in the result.
	/// </summary>
	private static RecordService.Collector<ObjType, GroupType> SplitGroupsAndObjects<ObjType, GroupType>(GroupType[] groups, ObjType[] objects, bool keepAll, int[] objectIds, int[] groupIds, bool unchanged, System.Func<ObjType, ObjType> copy, int level, GroupType[] fallbackGroups, ObjType[] fallbackObjects) where ObjType : StatefulRecordBase where GroupType : ColumnSetBase
	{
		if (level < 0)
		{
			return new RecordService.Collector<ObjType, GroupType>(fallbackGroups, fallbackObjects);
		}
		if (unchanged)
		{
			return new RecordService.Collector<ObjType, GroupType>(groups, objects);
		}
		if (keepAll)
		{
			return new RecordService.Collector<ObjType, GroupType>(groups, objects);
		}
		// Null id arrays become empty ones, so the HashSet constructors below get a valid
		// collection and nothing counts as cleared.
		if (objectIds == null)
		{
			objectIds = new int[0];
		}
		if (groupIds == null)
		{
			groupIds = new int[0];
		}
		System.Collections.Generic.HashSet<int> clearedObjectIds = new System.Collections.Generic.HashSet<int>(objectIds);
		System.Collections.Generic.HashSet<int> clearedGroupIds = new System.Collections.Generic.HashSet<int>(groupIds);
		System.Collections.Generic.List<GroupType> groupList = new System.Collections.Generic.List<GroupType>();
		System.Collections.Generic.List<ObjType> objectList = new System.Collections.Generic.List<ObjType>();
		foreach (GroupType group in groups)
		{
			if (!clearedGroupIds.Contains(group.GetIdentifier()))
			{
				RecordService.ClearGroupTree<ObjType, GroupType>(groupList, objectList, group, clearedGroupIds, clearedObjectIds, copy);
			}
			else
			{
				// A cleared top-level group is detached the same way as a cleared nested one and
				// kept whole.
				group.SetParentId(default(int?));
				group.SetParentNode(null);
				groupList.Add(group);
			}
		}
		foreach (ObjType item in objects)
		{
			if (!clearedObjectIds.Contains(item.GetIdentifier()))
			{
				objectList.Add(copy(item));
			}
			else
			{
				item.SetSource(null);
				item.SetMaxRows(default(int?));
				objectList.Add(item);
			}
		}
		return new RecordService.Collector<ObjType, GroupType>(groupList, objectList);
	}
}
