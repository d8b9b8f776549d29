/*
 * Handles three kinds of catalog data, tagged in their events as Budget, Product and Contractor.
 * Each handler resolves the caller's session, checks account rights, opens a store connection,
 * makes one or two store calls, and turns the store result or its ErrorInfo into a response
 * object. Every public handler with a ConnectionScope parameter works in two modes. With a null
 * scope it does its own session lookup, rights checks, record mappings and connection open/close.
 * With a supplied scope all of that is skipped and the caller keeps the connection. Product and
 * contractor edits follow a lock, save, release order: a read registers a per-record session
 * mapping that outlives success, the matching save requires it through ContainsSession, and a
 * Release method drops it.
 */
using System;
using System.Threading;
using ExporterLib;
using VENetStream;

sealed partial class RecordService
{
    /// <summary>
    /// Inserts an item through the store and, on success, broadcasts a Budget Added event carrying
    /// the code of the item the store returned. Its rights check accepts CanEditBudget, where the
    /// product handlers ask for CanEditProducts. No session mapping is taken on this path.
    /// </summary>
    public SerializedValue AddRecord(CatalogRequest request, ConnectionScope scope)
    {
        // externalScope records whether the caller owns the connection, and the finally block uses
        // it to decide whether to close it. Because it starts as true, a supplied scope is never
        // closed here.
        bool externalScope = true;
        UserSession session = null;
        // A null scope marks a direct client call, and only then are session, rights and
        // connection handled here. With a supplied scope these checks are skipped entirely, so a
        // caller passing one must already have done them.
        if (scope == null)
        {
            externalScope = false;
            // Resolves the caller from the request's revision and payload. A null result ends the
            // call with UserNotConnected before any connection is opened.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new SerializedValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditBudget())
                return new SerializedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            // The connection is opened only after the session and rights checks pass, so rejected
            // calls never reach the store. An open failure returns before the try/finally is
            // entered, so there is nothing to close.
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new SerializedValue(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            BudgetResult result = GetStore().InsertItem(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new SerializedValue(error.GetCode(), error.GetMessage(), null);
            }
            // The broadcast is reached only after a successful insert. A store error returns
            // earlier, and nothing is announced.
            BroadcastToSessions(new AuditEntry2(EventKind.Budget, ActionKind2.Added, false, result.GetBudget().GetCode()), request.GetRevision());
            return new SerializedValue(ResultCode.Success, null, result.GetBudget());
        }
        finally
        {
            // Closes only a connection this method opened. A supplied scope stays open for its
            // owner even when the insert failed or threw.
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Deletes a budget item while holding a session mapping keyed by the request tag for the whole
    /// call, then releases it in the finally block whatever the outcome.
    /// </summary>
    public ParameterEntry DeleteRecord(TaggedBlob2 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        // The key is built before the scope check so the finally block can use it. With a supplied
        // scope it is never registered and never removed.
        SizeLimitError lockKey = new SizeLimitError(request.GetTag());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ParameterEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditBudget())
                return new ParameterEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            // When HasSessions reports true, the delete is refused with RecordCanBeBusy before any
            // mapping is registered, so nothing needs releasing on this path.
            if (HasSessions())
                return new ParameterEntry(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            // AddOrGetSession either registers this session under the key or hands back a holder.
            // A non-null holder is reported as RecordBlocked, and the holder's login fills the
            // localized message.
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new ParameterEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                // The mapping was registered above, but the try/finally has not been entered yet.
                // It must be dropped by hand here, or it would stay registered after the failed
                // open.
                RemoveSessionMapping(lockKey, session);
                return new ParameterEntry(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            DeleteResult4 result = GetStore().DeleteItem(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // DeletedRecordHaveReferenced is the only error that returns data: the entry and
                // message from the store's result. Every other error returns no payload.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new ParameterEntry(error.GetCode(), error.GetMessage(), result.GetEntry(), result.GetMessage());
                else
                    return new ParameterEntry(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Budget, ActionKind2.Deleted, false, request.GetTag()), request.GetRevision());
            return new ParameterEntry(ResultCode.Success, null, result.GetEntry());
        }
        finally
        {
            if (!externalScope)
            {
                // Runs on success, store error and exception alike. The mapping is removed before
                // the connection is closed, and only in the branch where this method registered
                // it.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Returns the stored groups as arranged by BuildTree. A caller without admin or product-edit
    /// rights gets Success with an empty array rather than a rights error, so such a client sees no
    /// groups instead of a failure.
    /// </summary>
    public RecordSetTable ListRecords(DataBlockRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new RecordSetTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            // This shortcut applies only with a null scope. Nested calls that pass a scope, such
            // as the one from ReadRecordTree, always get the full list.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new RecordSetTable(ResultCode.Success, null, new CategoryNode3[0]);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new RecordSetTable(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            FmaGroupResponse result = GetStore().SearchRecords(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new RecordSetTable(error.GetCode(), error.GetMessage(), null);
            }
            // SearchRecords returns a flat array, and BuildTree rearranges it before it is
            // returned. This arranged form is what ReadRecordTree hands to IsAllowedParent.
            CategoryNode3[] groups = result.GetFields();
            groups = BuildTree<CategoryNode3>(groups);
            return new RecordSetTable(ResultCode.Success, null, groups);
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Reads one group for editing. On success it leaves this session's mapping under
    /// SecondaryNotice(version) in place. ReadRecordTree later requires that mapping, and
    /// ReleaseRecordLock drops it.
    /// </summary>
    public DetailResponse LockRecord(Chunk request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        SecondaryNotice lockKey = new SecondaryNotice(request.GetVersion());
        // lockAcquired tells the finally block whether to undo the mapping. It becomes true once
        // the mapping is registered and is cleared only just before the success return. Trace:
        // mapping taken and GetDetail fails, so the flag stays true and the mapping is removed.
        // Mapping taken and GetDetail succeeds, so the flag is false and the mapping is kept for
        // the later save.
        bool lockAcquired = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new DetailResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new DetailResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new DetailResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            lockAcquired = true;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                // The finally block is not yet in force, so a failed open must drop the freshly
                // registered mapping itself.
                RemoveSessionMapping(lockKey, session);
                return new DetailResponse(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            FmaGroupFault result = GetStore().GetDetail(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new DetailResponse(error.GetCode(), error.GetMessage(), null);
            }
            lockAcquired = false;
            return new DetailResponse(ResultCode.Success, null, result.GetGroupRequest());
        }
        finally
        {
            if (!externalScope)
            {
                // With a supplied scope no mapping was taken, and this branch is not entered.
                if (lockAcquired)
                    RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Drops the mapping taken by LockRecord. Only a connected session is required: there is no
    /// rights check and no connection. Success is returned after the removal call without
    /// inspecting what that call found.
    /// </summary>
    public KeyedTextEntry ReleaseRecordLock(Chunk request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new SecondaryNotice(request.GetVersion()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    /// <summary>
    /// Saves a change to a group, including its parent, after confirming that the caller holds the
    /// edit mapping and that the new parent passes IsAllowedParent against the current tree.
    /// </summary>
    public KeyEntry ReadRecordTree(ProfileRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new KeyEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new KeyEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            // The save requires the edit mapping, built here from the request id with the same key
            // type LockRecord registers. Without it the call fails with NoLockError before a
            // connection is opened.
            if (!ContainsSession(new SecondaryNotice(request.GetId()), session))
                return new KeyEntry(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new KeyEntry(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            FmaGroupSaveError saved = null;
            bool lockTaken = false;
            try
            {
                // graphLock serializes the read, check and save sequence among callers of this
                // method, so two concurrent parent changes cannot both validate against the same
                // tree and then save together. Monitor.Enter with ref lockTaken sets the flag only
                // once the lock is held, so the finally block exits only a lock that was actually
                // entered.
                System.Threading.Monitor.Enter(graphLock, ref lockTaken);
                // ListRecords receives the already open scope, so it skips its own session and
                // rights checks, including the empty-array shortcut. The cycle check therefore
                // sees every group, and the nested call leaves the connection open.
                RecordSetTable groups = ListRecords(new DataBlockRecord(request.GetRevision(), request.GetPayload()), scope);
                if (groups.GetMode() != ResultCode.Success)
                    return new KeyEntry(groups.GetMode(), groups.GetDescription(), null);
                // IsAllowedParent is given the current tree, the proposed parent id and this
                // group's id. A false result is reported as RecursiveDependencyFound, and nothing
                // is saved.
                if (!IsAllowedParent(groups.GetNodes(), request.GetParentId(), request.GetId()))
                    return new KeyEntry(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                // The save happens while the monitor is still held, so no other caller of this
                // method can change the tree between the check and the write.
                saved = GetStore().SaveItem(request, scope);
                if (saved.HasError())
                {
                    ErrorInfo error = BuildErrorResult(saved);
                    return new KeyEntry(error.GetCode(), error.GetMessage(), null);
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(graphLock);
            }
            // The broadcast runs after the monitor is released, so other savers are not held while
            // sessions are notified. saved is non-null here because every failure path inside the
            // locked block returns.
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Modified, true, request.GetId()), request.GetRevision());
            return new KeyEntry(ResultCode.Success, null, saved.FmaGroup());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Adds a group through the store and broadcasts a Product Added event. The event uses the code
    /// of the group in the store's result, not a value from the request. No mapping is taken.
    /// </summary>
    public ObjectReferenceItem GetRecord(AddRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ObjectReferenceItem(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new ObjectReferenceItem(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ObjectReferenceItem(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            FmaGroupAddFailure result = GetStore().AddItem(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ObjectReferenceItem(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Added, true, result.GetGroup().GetCode()), request.GetRevision());
            return new ObjectReferenceItem(ResultCode.Success, null, result.GetGroup());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Deletes a group under a SecondaryNotice mapping keyed by the request id. This is the key
    /// type LockRecord uses, so the delete is refused with RecordBlocked while another session
    /// holds a mapping under the same key.
    /// </summary>
    public ItemRecord RemoveRecord(ChannelRequest2 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        SecondaryNotice lockKey = new SecondaryNotice(request.GetId());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ItemRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new ItemRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            // The HasSessions check comes before any mapping is registered, so refusing here
            // leaves nothing to undo.
            if (HasSessions())
                return new ItemRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new ItemRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                RemoveSessionMapping(lockKey, session);
                return new ItemRecord(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            FmaGroupResult result = GetStore().ClearItems(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // On DeletedRecordHaveReferenced the response carries both the group and the key
                // reported by the store. Other errors carry nothing.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new ItemRecord(error.GetCode(), error.GetMessage(), result.GetFmaGroup(), result.GetFmaGroupKey());
                else
                    return new ItemRecord(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Deleted, true, request.GetId()), request.GetRevision());
            return new ItemRecord(ResultCode.Success, null, result.GetFmaGroup());
        }
        finally
        {
            if (!externalScope)
            {
                // The mapping lives only for this call and is removed whatever the outcome,
                // provided this method registered it.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Builds the combined group and product structure from two store reads on one connection. It
    /// accepts an already resolved session and scope so FetchRecordGraph can share them. A null
    /// session triggers a lookup here, which happens when the caller supplied its own scope. No
    /// rights check is made; access is narrowed only through the helper.
    /// </summary>
    NestedGraphRecord BuildRecordGraph(ChunkBlob request, ConnectionScope scope, UserSession session, bool unrestricted)
    {
        if (session == null)
        {
            // The lookup is needed only when the caller did not supply a session, and it fails
            // with UserNotConnected before any connection is opened.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new NestedGraphRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
        }
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new NestedGraphRecord(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            // Products are fetched first and groups second. Either failure returns at once with
            // both arrays null.
            ProductsException products = GetStore().FetchProducts(request, scope);
            if (products.HasError())
            {
                ErrorInfo error = BuildErrorResult(products);
                return new NestedGraphRecord(error.GetCode(), error.GetMessage(), null, null);
            }
            // SearchRecords is called on the store directly, not through ListRecords. The groups
            // are therefore neither rights-filtered nor passed through BuildTree before
            // BuildGroups combines them.
            FmaGroupResponse groups = GetStore().SearchRecords(new DataBlockRecord(request.GetRevision(), request.GetPayload()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new NestedGraphRecord(error.GetCode(), error.GetMessage(), null, null);
            }
            Pipeline<TableDefinition3, CategoryNode3> helper = null;
            // When unrestricted is false, a helper from CreateGroupHelper is built for every
            // account, administrators included. When it is true, helper stays null. The two
            // trailing nulls passed to BuildGroups stand where LoadDependencyGraph passes the
            // account's allowed group and contractor ids.
            if (!unrestricted)
                helper = CreateGroupHelper(session.GetAccount());
            PagedResult<CategoryNode3, TableDefinition3> paged = BuildGroups<CategoryNode3, TableDefinition3>(groups.GetFields(), products.GetProducts(), helper, null, null);
            // The response takes the paged result's second array before its first.
            return new NestedGraphRecord(ResultCode.Success, null, paged.GetSecondArray(), paged.GetFirstArray());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Public entry for BuildRecordGraph. With a null scope it resolves the session and opens the
    /// connection, then passes both down, so BuildRecordGraph neither looks up the session again
    /// nor opens a second connection. With a supplied scope, session stays null and the lookup
    /// happens inside BuildRecordGraph. Only a connected session is needed; no edit right is
    /// checked.
    /// </summary>
    public NestedGraphRecord FetchRecordGraph(ChunkBlob request, ConnectionScope scope, bool unrestricted)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new NestedGraphRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new NestedGraphRecord(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            // BuildRecordGraph always sees a non-null scope here, so it never closes it. Closing
            // is left to this method's finally block.
            return BuildRecordGraph(request, scope, session, unrestricted);
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Prepares an item edit and always returns the list from ListItems alongside it. Example: a
    /// value of 5 registers LimitedCounter(5), reads item 5 and keeps the mapping on success. A
    /// value of -1 takes no mapping, skips the read and returns a null item with the list.
    /// </summary>
    public FieldSetResult UpdateRecord(NumberedRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        LimitedCounter lockKey = new LimitedCounter(request.GetValue());
        bool lockAcquired = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new FieldSetResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new FieldSetResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
            // The same non-negative test guards both this mapping and the detail read below. No
            // mapping is ever registered for a negative value, and no item is read for one.
            if (request.GetValue() >= 0)
            {
                UserSession holder = AddOrGetSession(lockKey, session);
                if (holder != null)
                    return new FieldSetResult(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null, null);
                lockAcquired = true;
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                // Releases only what was taken. For a negative value lockAcquired is false, and no
                // mapping exists to remove.
                if (lockAcquired)
                    RemoveSessionMapping(lockKey, session);
                return new FieldSetResult(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            DetailedItemRecord product = null;
            if (request.GetValue() >= 0)
            {
                TableFailure read = GetStore().GetItemDetail(request, scope);
                if (read.HasError())
                {
                    ErrorInfo error = BuildErrorResult(read);
                    return new FieldSetResult(error.GetCode(), error.GetMessage(), null, null);
                }
                product = read.GetTable();
            }
            // ListItems runs on every call. A failure here, even after a successful detail read,
            // fails the whole call, and the finally block drops the new mapping because
            // lockAcquired is still true.
            ListResult directions = GetStore().ListItems(new PlainBlobRecord(request.GetRevision(), request.GetPayload()), scope);
            if (directions.HasError())
            {
                ErrorInfo error = BuildErrorResult(directions);
                return new FieldSetResult(error.GetCode(), error.GetMessage(), null, null);
            }
            // Cleared just before the success return so the mapping outlives the call. SaveRecord
            // checks it, and ReleaseRecordLockForUpdate drops it.
            lockAcquired = false;
            return new FieldSetResult(ResultCode.Success, null, product, directions.GetPayDirections());
        }
        finally
        {
            if (!externalScope)
            {
                if (lockAcquired)
                    RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Drops the LimitedCounter mapping taken by UpdateRecord. Like ReleaseRecordLock, it needs
    /// only a connected session and returns Success without inspecting the removal.
    /// </summary>
    public KeyedTextEntry ReleaseRecordLockForUpdate(NumberedRecord request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new LimitedCounter(request.GetValue()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    /// <summary>
    /// Writes changes to an item. It requires this session's LimitedCounter mapping for the
    /// request's sequence, which must equal the value UpdateRecord locked.
    /// </summary>
    public NamedRecord SaveRecord(ExportRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new NamedRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new NamedRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            // Only the presence of the mapping is tested here. Nothing in this method removes it,
            // so it stays registered after the save until ReleaseRecordLockForUpdate runs.
            if (!ContainsSession(new LimitedCounter(request.GetSequence()), session))
                return new NamedRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new NamedRecord(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            DuplicateKeyException3 result = GetStore().ModifyItem(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // DuplicateUniqueKey returns the entity and display name from the store's result
                // along with the message. Every other error returns no payload.
                if (error.GetCode() == ResultCode.DuplicateUniqueKey)
                    return new NamedRecord(error.GetCode(), error.GetMessage(), result.GetEntity(), result.GetDisplayName());
                else
                    return new NamedRecord(error.GetCode(), error.GetMessage(), null);
            }
            // The event id is the request's sequence, the same value the mapping check used.
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Modified, false, request.GetSequence()), request.GetRevision());
            return new NamedRecord(ResultCode.Success, null, result.GetEntity());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Inserts an item from the request and broadcasts a Product Added event using GetLimit() of
    /// the entity in the store's result. No mapping is taken or checked.
    /// </summary>
    public StatusQueryResponse StoreRecord(FileRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new StatusQueryResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new StatusQueryResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new StatusQueryResponse(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            UniqueKeyViolationException result = GetStore().InsertFileRecord(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // As in SaveRecord, only DuplicateUniqueKey carries the entity and display name
                // back to the client.
                if (error.GetCode() == ResultCode.DuplicateUniqueKey)
                    return new StatusQueryResponse(error.GetCode(), error.GetMessage(), result.GetEntity(), result.GetDisplayName());
                else
                    return new StatusQueryResponse(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Added, false, result.GetEntity().GetLimit()), request.GetRevision());
            return new StatusQueryResponse(ResultCode.Success, null, result.GetEntity());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Deletes an item while holding LimitedCounter(count) for the whole call. This is the key type
    /// UpdateRecord and SaveRecord use, so the delete is refused with RecordBlocked while another
    /// session holds the same value.
    /// </summary>
    public ConfigResponse DeleteEntity(SerializedChunk request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        LimitedCounter lockKey = new LimitedCounter(request.GetCount());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ConfigResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProducts())
                return new ConfigResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            if (HasSessions())
                return new ConfigResponse(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new ConfigResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                // The try/finally is not yet entered, so the mapping registered above is removed
                // here before returning.
                RemoveSessionMapping(lockKey, session);
                return new ConfigResponse(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            DeleteFailure result = GetStore().DeleteEntity(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new ConfigResponse(error.GetCode(), error.GetMessage(), result.GetEntry(), result.GetMessage());
                else
                    return new ConfigResponse(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Product, ActionKind2.Deleted, false, request.GetCount()), request.GetRevision());
            return new ConfigResponse(ResultCode.Success, null, result.GetEntry());
        }
        finally
        {
            if (!externalScope)
            {
                // The mapping is always released here when this method registered it, whether the
                // delete succeeded, failed or threw.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Returns the contractor groups as arranged by BuildTree. A caller without admin or
    /// contractor-edit rights gets Success with an empty array instead of a rights error. As with
    /// ListRecords, that shortcut applies only when no scope is supplied.
    /// </summary>
    public RecordTable ListEntities(PayloadRecord3 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new RecordTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors())
                return new RecordTable(ResultCode.Success, null, new NavigationNode[0]);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new RecordTable(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ContractorGroupResponse result = GetStore().SelectEntityList(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new RecordTable(error.GetCode(), error.GetMessage(), null);
            }
            NavigationNode[] groups = result.GetGroups();
            groups = BuildTree<NavigationNode>(groups);
            return new RecordTable(ResultCode.Success, null, groups);
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Reads one contractor group for editing, with the same flag logic as LockRecord. The
    /// MaxCodeRecord(ordinal) mapping is kept on success and dropped on any failure after it was
    /// taken. ReplaceChildren requires it, and ReleaseChildrenLock drops it.
    /// </summary>
    public ReferenceRecord4 ListChildren(BinaryBlobItem request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        MaxCodeRecord lockKey = new MaxCodeRecord(request.GetOrdinal());
        bool lockAcquired = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ReferenceRecord4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors())
                return new ReferenceRecord4(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new ReferenceRecord4(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            lockAcquired = true;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                // The finally block below is not yet in force, so the mapping is undone by hand
                // before the error response is built.
                RemoveSessionMapping(lockKey, session);
                ErrorInfo error = BuildErrorResult(opened);
                return new ReferenceRecord4(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ContractorGroupFault result = GetStore().SelectEntity(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ReferenceRecord4(error.GetCode(), error.GetMessage(), null);
            }
            // Cleared just before success so the finally block leaves the mapping in place for the
            // later save.
            lockAcquired = false;
            return new ReferenceRecord4(ResultCode.Success, null, result.GetContractorGroup());
        }
        finally
        {
            if (!externalScope)
            {
                if (lockAcquired)
                    RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Drops the mapping taken by ListChildren. It needs only a connected session and returns
    /// Success without inspecting the removal.
    /// </summary>
    public KeyedTextEntry ReleaseChildrenLock(BinaryBlobItem request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new MaxCodeRecord(request.GetOrdinal()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    /// <summary>
    /// Saves a contractor group, including its parent. It requires the ListChildren mapping keyed
    /// by the request id, then, under syncRootHierarchy, reloads all groups through ListEntities on
    /// the same scope, rejects a parent that IsAllowedParent refuses and saves.
    /// </summary>
    public SingleItemEntry ReplaceChildren(ReadRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new SingleItemEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors())
                return new SingleItemEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            if (!ContainsSession(new MaxCodeRecord(request.GetId()), session))
                return new SingleItemEntry(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new SingleItemEntry(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            UpdateResult3 saved = null;
            bool lockTaken = false;
            try
            {
                // syncRootHierarchy serializes the read, check and save sequence among callers of
                // this method. The lockTaken flag makes the finally block exit only a monitor that
                // was actually entered.
                System.Threading.Monitor.Enter(syncRootHierarchy, ref lockTaken);
                // Passing scope makes ListEntities skip its rights shortcut, so the check sees
                // every contractor group rather than an empty array.
                RecordTable groups = ListEntities(new PayloadRecord3(request.GetRevision(), request.GetPayload()), scope);
                if (groups.GetMode() != ResultCode.Success)
                    return new SingleItemEntry(groups.GetMode(), groups.GetDescription(), null);
                if (!IsAllowedParent(groups.GetRows(), request.GetParentId(), request.GetId()))
                    return new SingleItemEntry(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                saved = GetStore().UpdateEntity(request, scope);
                if (saved.HasError())
                {
                    ErrorInfo error = BuildErrorResult(saved);
                    return new SingleItemEntry(error.GetCode(), error.GetMessage(), null);
                }
            }
            finally
            {
                if (lockTaken)
                    System.Threading.Monitor.Exit(syncRootHierarchy);
            }
            // Reached only after a successful save, once the monitor has been released. saved is
            // non-null here because every failure inside the locked block returns.
            BroadcastToSessions(new AuditEntry2(EventKind.Contractor, ActionKind2.Modified, true, request.GetId()), request.GetRevision());
            return new SingleItemEntry(ResultCode.Success, null, saved.GetGroup());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Inserts a contractor group through InsertEntityWithIdentity and broadcasts a Contractor
    /// Added event using the ordinal of the group in the store's result. No mapping is involved.
    /// </summary>
    public WriteResponse FetchDetail(IdentityInsertRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new WriteResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors())
                return new WriteResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new WriteResponse(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ContractorGroupException result = GetStore().InsertEntityWithIdentity(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new WriteResponse(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Contractor, ActionKind2.Added, true, result.GetGroup().GetOrdinal()), request.GetRevision());
            return new WriteResponse(ResultCode.Success, null, result.GetGroup());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
    /// <summary>
    /// Deletes a contractor group under MaxCodeRecord(id), the key type ListChildren registers,
    /// refusing it while another session holds the same key. On DeletedRecordHaveReferenced it
    /// returns the contractor and message from the store.
    /// </summary>
    public ValueEntry RemoveDetail(ListRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        MaxCodeRecord lockKey = new MaxCodeRecord(request.GetId());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ValueEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors())
                return new ValueEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            if (HasSessions())
                return new ValueEntry(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
                return new ValueEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                RemoveSessionMapping(lockKey, session);
                return new ValueEntry(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ContractorGroupDeleteResult result = GetStore().RemoveEntity(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new ValueEntry(error.GetCode(), error.GetMessage(), result.GetContractor(), result.GetMessage());
                else
                    return new ValueEntry(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Contractor, ActionKind2.Deleted, true, request.GetId()), request.GetRevision());
            return new ValueEntry(ResultCode.Success, null, result.GetContractor());
        }
        finally
        {
            if (!externalScope)
            {
                // Release comes before the connection is closed and happens on every outcome, but
                // only when this method registered the mapping.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }
    /// <summary>
    /// Builds the contractor group and item structure. Rows are read first and groups second, both
    /// on one connection. Access is narrowed for accounts without admin or contractor-edit rights
    /// unless unrestricted is set. The account's allowed group and contractor ids are always passed
    /// to BuildGroups.
    /// </summary>
    public ViewSchema LoadDependencyGraph(ByteBlobRecord request, ConnectionScope scope, bool unrestricted)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ViewSchema(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ViewSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ItemsResult6 items = GetStore().SelectEntityRows(request, scope);
            if (items.HasError())
            {
                ErrorInfo error = BuildErrorResult(items);
                return new ViewSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            // Groups are read straight from the store with a fresh request built from the same
            // revision and payload, so neither BuildTree nor the ListEntities rights shortcut
            // applies.
            ContractorGroupResponse groups = GetStore().SelectEntityList(new PayloadRecord3(request.GetRevision(), request.GetPayload()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new ViewSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            Pipeline<AccountChoice, NavigationNode> helper = null;
            // A supplied scope leaves session null above, so in that mode the session is looked up
            // only now, after both store reads have already run.
            if (session == null)
            {
                session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
                if (session == null)
                    return new ViewSchema(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }
            // The helper is built only when all three conditions hold. An administrator, a
            // contractor editor, or unrestricted=true leaves it null.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors() && !unrestricted)
            {
                // ItemFilter, ItemProjection and SecondaryProjection are fields shared by every
                // call. Each is set to its default on first restricted use and reused afterwards,
                // and a value already assigned is kept rather than replaced.
                if (ItemFilter == null)
                    ItemFilter = AcceptAnyAccountChoice;
                System.Func<AccountChoice, bool> filter = ItemFilter;
                if (ItemProjection == null)
                    ItemProjection = CloneAccountChoice;
                System.Func<AccountChoice, AccountChoice> projection = ItemProjection;
                if (SecondaryProjection == null)
                    SecondaryProjection = CloneNavigationNode;
                helper = new Pipeline<AccountChoice, NavigationNode>(filter, projection, SecondaryProjection);
            }
            // The account's allowed ids are passed even when helper is null. As in
            // BuildRecordGraph, the response takes the paged result's second array before its
            // first.
            PagedResult<NavigationNode, AccountChoice> paged = BuildGroups<NavigationNode, AccountChoice>(groups.GetGroups(), items.GetItems(), helper, session.GetAccount().GetAllowedGroupIds(), session.GetAccount().GetAllowedContractorIds());
            return new ViewSchema(ResultCode.Success, null, paged.GetSecondArray(), paged.GetFirstArray());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }
}
