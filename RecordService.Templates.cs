using System;
using System.Linq;

internal sealed partial class RecordService
{
    /// <summary>
    /// Starts an entry edit by taking the lock keyed by e.GetAmount() and returning the stored item
    /// from FetchItem. On success the lock stays in place, so a later UpdateEntry from the same
    /// session passes its ContainsSession check. UnlockEntry releases it. On any failure after the
    /// lock is taken, the lock is removed again, so a failed read leaves nothing blocked. With a
    /// caller-supplied connection, no lock is taken and no session or rights check is made.
    /// </summary>
    public StructRecord SaveEntry(AmountRecord3 e, ConnectionScope connection)
    {
        // True means the caller supplied the connection and owns its lifetime. The finally block
        // then neither closes the connection nor touches any lock. The flag turns false only on
        // the path that resolves a session, so session is non-null whenever cleanup runs.
        bool transactionStarted = true;
        UserSession session = null;
        // Built before the branch so the open-failure path and the finally block can both remove
        // it. UpdateEntry and UnlockEntry build a MediumTimeoutSettings key from their own request
        // to find this lock.
        MediumTimeoutSettings lockKey = new MediumTimeoutSettings(e.GetAmount());
        // Tracks whether this call still owns a lock it must release. It is set only after
        // AddOrGetSession grants the lock and is cleared on success, so a successful read hands
        // the lock over to the session instead of releasing it.
        bool lockAdded = false;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new StructRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (Item)null);
            }
            // Administrators pass whatever their edit rights are; any other account needs
            // CanEditEntries. The same pair of checks guards every entry write in this file.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new StructRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (Item)null);
            }
            // A null return means the lock is now held by this session. Any other value is the
            // session that already holds it, and its login is formatted into the blocked message
            // through the localized template.
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new StructRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (Item)null);
            }
            lockAdded = true;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                // The try block has not been entered yet, so its finally cleanup will not run. The
                // lock taken above must be released here before returning, or the record would
                // stay blocked for this session.
                RemoveSessionMapping(lockKey, session);
                return new StructRecord(error.GetCode(), error.GetMessage(), (Item)null);
            }
            // From here on, this call owns the connection and the finally block closes it.
            connection = openResult.GetPayload();
        }
        try
        {
            // The read sits inside try, so an exception thrown by the store still reaches the lock
            // and connection cleanup.
            GroupEditException result = GetStore().FetchItem(e, connection);
            if (result.HasError())
            {
                // lockAdded is still true on this path, so the finally block removes the lock
                // after the error result is built.
                ErrorInfo error = BuildErrorResult(result);
                return new StructRecord(error.GetCode(), error.GetMessage(), (Item)null);
            }
            // Clearing the flag before returning is what keeps the lock alive. The finally block
            // then closes the connection but leaves the lock for UpdateEntry and UnlockEntry.
            lockAdded = false;
            return new StructRecord(ResultCode.Success, (string)null, result.GetResult());
        }
        finally
        {
            // Cleanup runs only for calls that opened their own connection. It covers normal
            // returns, error returns and exceptions alike.
            if (!transactionStarted)
            {
                if (lockAdded)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Ends an entry edit begun by SaveEntry by removing this session's MediumTimeoutSettings lock
    /// for e.GetAmount(). It opens no connection and reports Success as soon as the session is
    /// found, without checking whether a lock was actually held.
    /// </summary>
    public KeyedTextEntry UnlockEntry(AmountRecord3 e)
    {
        UserSession session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new MediumTimeoutSettings(e.GetAmount()), session);
        return new KeyedTextEntry(ResultCode.Success, (string)null);
    }

    /// <summary>
    /// Writes an entry update. It runs only for a session holding the lock from SaveEntry, and only
    /// when IsAllowedParent accepts e.GetRank() for e.GetNumber() against the current list returned
    /// by ListAttachments. A rejection is reported as RecursiveDependencyFound and nothing is
    /// written. The lock is not released here, so several updates can follow one SaveEntry until
    /// UnlockEntry is called.
    /// </summary>
    public ModifyResult UpdateEntry(RecordEntry3 e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ModifyResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EmptyBody)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ModifyResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EmptyBody)null);
            }
            // Lock ownership check: without a prior SaveEntry by this session for the same key,
            // the update is refused with NoLockError before any connection is opened. A
            // caller-supplied connection skips this check along with the rights check.
            if (!ContainsSession(new MediumTimeoutSettings(e.GetNumber()), session))
            {
                return new ModifyResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (EmptyBody)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new ModifyResult(error.GetCode(), error.GetMessage(), (EmptyBody)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            ModifyOutcome result = null;
            // saveLock makes the read of the current list, the cycle check and the write one step.
            // Two updates that take saveLock cannot both pass the check against a list the other
            // is about to change. A return inside the block releases the monitor as the lock
            // statement exits.
            lock (saveLock)
            {
                // Uses this call's open connection, so the list is read through the same
                // connection the update is written with.
                TableRecord parents = ListAttachments(new PayloadRecord5(e.GetRevision(), e.GetPayload()), connection);
                if (parents.GetMode() != ResultCode.Success)
                {
                    return new ModifyResult(parents.GetMode(), parents.GetDescription(), (EmptyBody)null);
                }
                if (!IsAllowedParent(parents.GetItems(), e.GetRank(), e.GetNumber()))
                {
                    return new ModifyResult(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), (EmptyBody)null);
                }
                result = GetStore().UpdateItem(e, connection);
                if (result.HasError())
                {
                    ErrorInfo error = BuildErrorResult(result);
                    return new ModifyResult(error.GetCode(), error.GetMessage(), (EmptyBody)null);
                }
            }
            // Runs after saveLock is released, so other updates do not wait while the change is
            // announced. The third argument is true here, as in every broadcast of this file
            // except those in InsertItem, DropItem, ChangeItem and UnregisterTag.
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Update, true, e.GetNumber()), e.GetRevision());
            return new ModifyResult(ResultCode.Success, (string)null, result.GetBody());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Sends the request to ProcessFileRequest and, on success, announces an Insert event. It
    /// checks only the edit right: no lock is taken or checked. The returned group is passed back
    /// to the caller.
    /// </summary>
    public ConfigReply RemoveEntry(FileRequest e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ConfigReply(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (PositionMessage)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ConfigReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (PositionMessage)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new ConfigReply(error.GetCode(), error.GetMessage(), (PositionMessage)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DuplicateKeyException4 result = GetStore().ProcessFileRequest(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ConfigReply(error.GetCode(), error.GetMessage(), (PositionMessage)null);
            }
            // The event id comes from the position of the group the store returned, not from the
            // request.
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Insert, true, result.GetGroup().GetPosition()), e.GetRevision());
            return new ConfigReply(ResultCode.Success, (string)null, result.GetGroup());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Deletes a binary record under a lock keyed by e.GetRevision7() that lasts only for this
    /// call. The lock is taken before the store call and removed in finally whether the delete
    /// succeeds, fails or throws. If AddOrGetSession reports another holder for this key, such as a
    /// session that ran SaveEntry, the delete is refused with RecordBlocked.
    /// </summary>
    public ObjectNode DeleteEntry(BinaryRecord e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        // Uses the same key type as SaveEntry and UpdateEntry, so a delete competes with open
        // entry edits for the lock.
        MediumTimeoutSettings lockKey = new MediumTimeoutSettings(e.GetRevision7());
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ObjectNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (DeleteSuccess3)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ObjectNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (DeleteSuccess3)null);
            }
            // When HasSessions() reports true, the delete is refused at once with RecordCanBeBusy,
            // before any lock is taken or connection opened.
            if (HasSessions())
            {
                return new ObjectNode(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (DeleteSuccess3)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new ObjectNode(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (DeleteSuccess3)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                // Released here for the same reason as in SaveEntry: the finally block has not
                // been reached yet.
                RemoveSessionMapping(lockKey, session);
                return new ObjectNode(error.GetCode(), error.GetMessage(), (DeleteSuccess3)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DeleteResult3 result = GetStore().DeleteBinaryRecord(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // Only this error code carries extra data. The deleted item and a reference note
                // from the store are returned with it, while every other error returns no item.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new ObjectNode(error.GetCode(), error.GetMessage(), result.GetDeletedItem(), result.GetReferenceNote());
                }
                return new ObjectNode(error.GetCode(), error.GetMessage(), (DeleteSuccess3)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Delete, true, e.GetRevision7()), e.GetRevision());
            return new ObjectNode(ResultCode.Success, (string)null, result.GetDeletedItem());
        }
        finally
        {
            if (!transactionStarted)
            {
                // Always released here, because a delete keeps no lock past the call. There is no
                // lockAdded flag: reaching the try block means the lock was granted.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Builds the grouped entry list. FetchByteItems loads the entries, FetchItemList loads the
    /// groups, and BuildGroups combines them. For an account that is neither administrator nor
    /// entry editor, with readOnlyAccess false, a pipeline keeps only the listings
    /// FilterContext.Matches accepts against the ids from GetIdArray, and passes listings and
    /// groups through CloneListing and CloneGroupNode. Otherwise the pipeline stays null and
    /// BuildGroups gets everything unfiltered.
    /// </summary>
    private TableDefinition4 LoadEntriesCore(ByteArrayRecord e, ConnectionScope connection, UserSession session, bool readOnlyAccess)
    {
        // LoadEntries passes a null session when the caller gave it a connection, so the session
        // is resolved here. The filter decision below always needs the account, so the method
        // cannot proceed without one.
        if (session == null)
        {
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new TableDefinition4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (Listing[])null, (GroupNode[])null);
            }
        }
        // When called from LoadEntries with an open connection, this branch is skipped and closing
        // the connection stays with LoadEntries.
        bool transactionStarted = true;
        if (connection == null)
        {
            transactionStarted = false;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new TableDefinition4(error.GetCode(), error.GetMessage(), (Listing[])null, (GroupNode[])null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            ItemsResult3 entriesResult = GetStore().FetchByteItems(e, connection);
            if (entriesResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(entriesResult);
                return new TableDefinition4(error.GetCode(), error.GetMessage(), (Listing[])null, (GroupNode[])null);
            }
            // The group request is built from the same revision and payload as the entry request
            // and read through the same connection.
            ItemsResult2 groupsResult = GetStore().FetchItemList(new PayloadRecord5(e.GetRevision(), e.GetPayload()), connection);
            if (groupsResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(groupsResult);
                return new TableDefinition4(error.GetCode(), error.GetMessage(), (Listing[])null, (GroupNode[])null);
            }
            Pipeline<Listing, GroupNode> pipeline = null;
            // readOnlyAccess true turns off filtering even for a restricted account, so such a
            // caller sees every listing.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries() && !readOnlyAccess)
            {
                FilterContext filter = new FilterContext();
                // The filter object holds the allowed ids, and its Matches method becomes the
                // predicate the pipeline applies to each listing.
                filter.allowedIds = GetIdArray(session.GetAccount());
                Func<Listing, bool> matches = new Func<Listing, bool>(filter.Matches);
                // The select delegates are created on first use, stored in fields and reused by
                // later calls instead of being rebuilt each time.
                if (CachedSelectKey == null)
                {
                    CachedSelectKey = new Func<Listing, Listing>(CloneListing);
                }
                if (CachedSelectValue == null)
                {
                    CachedSelectValue = new Func<GroupNode, GroupNode>(CloneGroupNode);
                }
                pipeline = new Pipeline<Listing, GroupNode>(matches, CachedSelectKey, CachedSelectValue);
            }
            // The two trailing nulls go straight to BuildGroups. The result holds groups in the
            // first array and listings in the second, and the response constructor takes listings
            // first, which is why the getters below appear in swapped order.
            PagedResult<GroupNode, Listing> paged = BuildGroups<GroupNode, Listing>(groupsResult.GetItems(), entriesResult.GetItems(), pipeline, null, null);
            return new TableDefinition4(ResultCode.Success, (string)null, paged.GetSecondArray(), paged.GetFirstArray());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Public entry point for the entry list. It opens a connection when none is given and
    /// delegates to LoadEntriesCore with the resolved session. It checks no edit right: a
    /// restricted account is not refused but gets the filtered view built in LoadEntriesCore.
    /// </summary>
    public TableDefinition4 LoadEntries(ByteArrayRecord e, ConnectionScope connection, bool readOnlyAccess)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new TableDefinition4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (Listing[])null, (GroupNode[])null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new TableDefinition4(error.GetCode(), error.GetMessage(), (Listing[])null, (GroupNode[])null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            // Passing the open connection keeps LoadEntriesCore from opening and closing its own.
            // Passing the session spares a second lookup; it is null only when the caller supplied
            // the connection.
            return LoadEntriesCore(e, connection, session, readOnlyAccess);
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Starts a detail edit. It takes the LongTimeoutSettings lock for e.GetVersion() and returns
    /// the filter read by FetchBlobDetail. The lock is kept on success for InsertItem and removed
    /// again on open failure, store error or exception. UnlockImport ends the edit.
    /// </summary>
    public FetchResult ImportEntry(BlobRecord2 e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        LongTimeoutSettings lockKey = new LongTimeoutSettings(e.GetVersion());
        bool lockAdded = false;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new FetchResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ReportFilter)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new FetchResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ReportFilter)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new FetchResult(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (ReportFilter)null);
            }
            // From this point every failure path must remove the lock, either by hand before try
            // or through the finally block.
            lockAdded = true;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                RemoveSessionMapping(lockKey, session);
                return new FetchResult(error.GetCode(), error.GetMessage(), (ReportFilter)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DetailResult result = GetStore().FetchBlobDetail(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new FetchResult(error.GetCode(), error.GetMessage(), (ReportFilter)null);
            }
            // Clearing the flag leaves the lock held after the connection is closed.
            lockAdded = false;
            return new FetchResult(ResultCode.Success, (string)null, result.GetFilter());
        }
        finally
        {
            if (!transactionStarted)
            {
                if (lockAdded)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Ends a detail edit begun by ImportEntry by removing this session's LongTimeoutSettings lock
    /// for e.GetVersion(). Like UnlockEntry, it reports Success without checking that a lock
    /// existed.
    /// </summary>
    public KeyedTextEntry UnlockImport(BlobRecord2 e)
    {
        UserSession session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new LongTimeoutSettings(e.GetVersion()), session);
        return new KeyedTextEntry(ResultCode.Success, (string)null);
    }

    /// <summary>
    /// Writes a detail change through UpdateDetail. It runs only for a session that holds the
    /// LongTimeoutSettings lock for e.GetOrder(), as taken by ImportEntry, and it does not release
    /// that lock.
    /// </summary>
    public ObjectResponse InsertItem(ExtendedRecordPacket e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ObjectResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ObjectRef)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ObjectResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ObjectRef)null);
            }
            // The key is built from e.GetOrder(), while ImportEntry builds its key from
            // e.GetVersion() of its own request. Both must produce the same key for this check to
            // pass.
            if (!ContainsSession(new LongTimeoutSettings(e.GetOrder()), session))
            {
                return new ObjectResponse(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (ObjectRef)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new ObjectResponse(error.GetCode(), error.GetMessage(), (ObjectRef)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DuplicateKeyException2 result = GetStore().UpdateDetail(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // On a duplicate unique key, the result's payload and display name are returned
                // with the error. Other errors return no payload.
                if (error.GetCode() == ResultCode.DuplicateUniqueKey)
                {
                    return new ObjectResponse(error.GetCode(), error.GetMessage(), result.GetPayload(), result.GetDisplayName());
                }
                return new ObjectResponse(error.GetCode(), error.GetMessage(), (ObjectRef)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Update, false, e.GetOrder()), e.GetRevision());
            return new ObjectResponse(ResultCode.Success, (string)null, result.GetPayload());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Inserts a detail through InsertDetail after the entry edit right is checked. No lock is
    /// taken or checked. On success an Insert event is announced with the position of the returned
    /// detail.
    /// </summary>
    public ReferenceResponse DropItem(ExtendedBlobRecord e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ReferenceResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ApplyPayload)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ReferenceResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ApplyPayload)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new ReferenceResponse(error.GetCode(), error.GetMessage(), (ApplyPayload)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DuplicateKeyException result = GetStore().InsertDetail(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // Same extra-data case as in InsertItem: the detail and display name from the
                // store accompany the error.
                if (error.GetCode() == ResultCode.DuplicateUniqueKey)
                {
                    return new ReferenceResponse(error.GetCode(), error.GetMessage(), result.GetDetail(), result.GetDisplayName());
                }
                return new ReferenceResponse(error.GetCode(), error.GetMessage(), (ApplyPayload)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Insert, false, result.GetDetail().GetPosition()), e.GetRevision());
            return new ReferenceResponse(ResultCode.Success, (string)null, result.GetDetail());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Deletes a detail through DeleteDetail under a LongTimeoutSettings lock on e.GetFlags() that
    /// lasts only for this call. It follows the same order as DeleteEntry: rights, HasSessions busy
    /// check, lock, open, then release in finally. A detail locked by ImportEntry with an equal key
    /// is reported as RecordBlocked.
    /// </summary>
    public ChoiceEntry ChangeItem(FlaggedPayload2 e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        LongTimeoutSettings lockKey = new LongTimeoutSettings(e.GetFlags());
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ChoiceEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EmptyRecord2)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
            {
                return new ChoiceEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EmptyRecord2)null);
            }
            if (HasSessions())
            {
                return new ChoiceEntry(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (EmptyRecord2)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new ChoiceEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (EmptyRecord2)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                RemoveSessionMapping(lockKey, session);
                return new ChoiceEntry(error.GetCode(), error.GetMessage(), (EmptyRecord2)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            DeletedReferenceException result = GetStore().DeleteDetail(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                // On DeletedRecordHaveReferenced, the deleted item and the reference note are
                // returned with the error, as in DeleteEntry.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new ChoiceEntry(error.GetCode(), error.GetMessage(), result.GetDeletedItem(), result.GetReferenceNote());
                }
                return new ChoiceEntry(error.GetCode(), error.GetMessage(), (EmptyRecord2)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Entries, ActionKind2.Delete, false, e.GetFlags()), e.GetRevision());
            return new ChoiceEntry(ResultCode.Success, (string)null, result.GetDeletedItem());
        }
        finally
        {
            if (!transactionStarted)
            {
                // Released on every outcome once the try block is entered, because the delete
                // holds no lock beyond this call.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Returns the group tree: FetchOptionList loads the flat list and BuildTree arranges it. An
    /// account that is neither administrator nor CanEditGroups gets Success with an empty array
    /// rather than an error. A caller-supplied connection skips both the session lookup and this
    /// rule, and UpdateBatch relies on that to see the full list.
    /// </summary>
    public QueryTable FetchItems(BinaryBlob e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new QueryTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (CategoryNode[])null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new QueryTable(ResultCode.Success, (string)null, new CategoryNode[0]);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new QueryTable(error.GetCode(), error.GetMessage(), (CategoryNode[])null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            GroupViewException result = GetStore().FetchOptionList(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new QueryTable(error.GetCode(), error.GetMessage(), (CategoryNode[])null);
            }
            CategoryNode[] groups = result.GetGroups();
            // The array returned by BuildTree replaces the fetched one in the response.
            groups = BuildTree<CategoryNode>(groups);
            return new QueryTable(ResultCode.Success, (string)null, groups);
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Starts a group edit by taking the LowThresholdSetting lock for e.GetKey() and returning the
    /// group from FetchBudgetGroup. The group right CanEditGroups is required instead of the entry
    /// right. The lock is kept on success for UpdateBatch and removed on every failure.
    /// ReleaseBatch ends the edit.
    /// </summary>
    public DetailedRecord StoreBatch(EntryQuery e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        LowThresholdSetting lockKey = new LowThresholdSetting(e.GetKey());
        bool lockAdded = false;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new DetailedRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ConfigMessage)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new DetailedRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ConfigMessage)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new DetailedRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (ConfigMessage)null);
            }
            lockAdded = true;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                RemoveSessionMapping(lockKey, session);
                return new DetailedRecord(error.GetCode(), error.GetMessage(), (ConfigMessage)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            BudgetGroupResponse result = GetStore().FetchBudgetGroup(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new DetailedRecord(error.GetCode(), error.GetMessage(), (ConfigMessage)null);
            }
            // Clearing the flag keeps the group lock after the call returns.
            lockAdded = false;
            return new DetailedRecord(ResultCode.Success, (string)null, result.GetBudgetGroup());
        }
        finally
        {
            if (!transactionStarted)
            {
                if (lockAdded)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Ends a group edit begun by StoreBatch by removing this session's LowThresholdSetting lock
    /// for e.GetKey(). It reports Success without checking that a lock was held.
    /// </summary>
    public KeyedTextEntry ReleaseBatch(EntryQuery e)
    {
        UserSession session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new LowThresholdSetting(e.GetKey()), session);
        return new KeyedTextEntry(ResultCode.Success, (string)null);
    }

    /// <summary>
    /// Updates a group through UpdateOption. It needs the LowThresholdSetting lock for
    /// e.GetNumber() and needs IsAllowedParent to accept e.GetOptionalId() for e.GetNumber()
    /// against the current groups. The read, the check and the write run under syncRootFile, so
    /// callers holding that lock cannot interleave between check and write.
    /// </summary>
    public GroupItem UpdateBatch(DetailedBlob e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new GroupItem(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (DimensionGroup)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new GroupItem(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (DimensionGroup)null);
            }
            // Refused with NoLockError unless this session holds the group lock from StoreBatch. A
            // caller-supplied connection skips this check.
            if (!ContainsSession(new LowThresholdSetting(e.GetNumber()), session))
            {
                return new GroupItem(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (DimensionGroup)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new GroupItem(error.GetCode(), error.GetMessage(), (DimensionGroup)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            BatchUpdate result = null;
            lock (syncRootFile)
            {
                // Calls FetchItems with this call's connection. FetchItems then skips its session
                // lookup and empty-list rule, returns the full tree and leaves the connection
                // open.
                QueryTable groups = FetchItems(new BinaryBlob(e.GetRevision(), e.GetPayload()), connection);
                if (groups.GetMode() != ResultCode.Success)
                {
                    return new GroupItem(groups.GetMode(), groups.GetDescription(), (DimensionGroup)null);
                }
                // A false result is reported as RecursiveDependencyFound, and nothing is written.
                if (!IsAllowedParent(groups.GetRows(), e.GetOptionalId(), e.GetNumber()))
                {
                    return new GroupItem(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), (DimensionGroup)null);
                }
                result = GetStore().UpdateOption(e, connection);
                if (result.HasError())
                {
                    ErrorInfo error = BuildErrorResult(result);
                    return new GroupItem(error.GetCode(), error.GetMessage(), (DimensionGroup)null);
                }
            }
            // Runs after syncRootFile is released. The group lock itself stays held until
            // ReleaseBatch.
            BroadcastToSessions(new AuditEntry2(EventKind.Groups, ActionKind2.Update, true, e.GetNumber()), e.GetRevision());
            return new GroupItem(ResultCode.Success, (string)null, result.GetGroup());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Creates a group through InsertOption after the group edit right is checked, with no lock. On
    /// success an Insert event is announced with the id of the returned payload, and the payload is
    /// returned to the caller.
    /// </summary>
    public ReferenceRecord2 RemoveBatch(InsertEntryRequest e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new ReferenceRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (OptionInsertedId)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new ReferenceRecord2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (OptionInsertedId)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new ReferenceRecord2(error.GetCode(), error.GetMessage(), (OptionInsertedId)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            ErrorResult5 result = GetStore().InsertOption(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ReferenceRecord2(error.GetCode(), error.GetMessage(), (OptionInsertedId)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Groups, ActionKind2.Insert, true, result.GetPayload().GetId()), e.GetRevision());
            return new ReferenceRecord2(ResultCode.Success, (string)null, result.GetPayload());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Deletes a group through DeleteOption under a LowThresholdSetting lock on e.GetIndex() that
    /// lasts only for the call. The HasSessions busy check comes first. A group locked by
    /// StoreBatch with an equal key is reported as RecordBlocked. On DeletedRecordHaveReferenced,
    /// the inner record and record name come back with the error.
    /// </summary>
    public DescriptorRecord SetOwner(IndexedBlob3 e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        LowThresholdSetting lockKey = new LowThresholdSetting(e.GetIndex());
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new DescriptorRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EmptyPageItem)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new DescriptorRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EmptyPageItem)null);
            }
            if (HasSessions())
            {
                return new DescriptorRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (EmptyPageItem)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new DescriptorRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (EmptyPageItem)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                RemoveSessionMapping(lockKey, session);
                return new DescriptorRecord(error.GetCode(), error.GetMessage(), (EmptyPageItem)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            ReferencedDeleteException result = GetStore().DeleteOption(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new DescriptorRecord(error.GetCode(), error.GetMessage(), result.GetInnerRecord(), result.GetRecordName());
                }
                return new DescriptorRecord(error.GetCode(), error.GetMessage(), (EmptyPageItem)null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Groups, ActionKind2.Delete, true, e.GetIndex()), e.GetRevision());
            return new DescriptorRecord(ResultCode.Success, (string)null, result.GetInnerRecord());
        }
        finally
        {
            if (!transactionStarted)
            {
                // Released on every outcome once try is entered, together with closing the
                // connection.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Builds the paged summary view. FetchSummaryList loads the summaries, FetchOptionList loads
    /// the groups, and BuildGroups merges them. For an account that is neither administrator nor
    /// group editor, with readOnlyAccess false, it also loads products and keeps those
    /// FilterAllowedIds allows for the account. It then restricts the pages to the distinct
    /// GetTableDefinitionOrder values of those products. The ids are returned as the last field,
    /// which stays null when no restriction applies.
    /// </summary>
    private TableRecord2 QueryItemsCore(BlobRecord5 e, ConnectionScope connection, UserSession session, bool readOnlyAccess)
    {
        // QueryItems passes a null session when it was given a connection, so the account is
        // resolved here for the filter decision.
        if (session == null)
        {
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new TableRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
        }
        bool transactionStarted = true;
        if (connection == null)
        {
            transactionStarted = false;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new TableRecord2(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            BbaIdFilter filter = new BbaIdFilter();
            BudgetViewFault pagesResult = GetStore().FetchSummaryList(e, connection);
            if (pagesResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(pagesResult);
                return new TableRecord2(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
            // Reads the store directly rather than through FetchItems, so neither BuildTree nor
            // the empty-list rule for restricted accounts is applied to these groups.
            GroupViewException groupsResult = GetStore().FetchOptionList(new BinaryBlob(e.GetRevision(), e.GetPayload()), connection);
            if (groupsResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(groupsResult);
                return new TableRecord2(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
            // Null here means unrestricted and is what the response carries unless the restricted
            // branch below fills it.
            filter.ids = null;
            Pipeline<PageRecord, CategoryNode> pipeline = null;
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups() && !readOnlyAccess)
            {
                // Products are fetched only on the restricted path, so unrestricted calls make two
                // store reads instead of three.
                ProductsException productsResult = GetStore().FetchProducts(new ChunkBlob(e.GetRevision(), e.GetPayload()), connection);
                if (productsResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(productsResult);
                    return new TableRecord2(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
                }
                TableDefinition3[] allowed = FilterAllowedIds(session.GetAccount(), productsResult.GetProducts());
                if (CachedSelectItem == null)
                {
                    CachedSelectItem = new Func<TableDefinition3, int>(GetTableDefinitionOrder);
                }
                // For example, allowed definitions whose GetTableDefinitionOrder values are 3, 5
                // and 3 give ids holding 3 and 5 once each. An empty allowed list gives an empty
                // array, not null. The filter object's Matches then tests each page against these
                // ids.
                filter.ids = allowed.Select(CachedSelectItem).Distinct().ToArray();
                Func<PageRecord, bool> matches = new Func<PageRecord, bool>(filter.Matches);
                if (CachedSelectFilterKey == null)
                {
                    CachedSelectFilterKey = new Func<PageRecord, PageRecord>(ClonePageRecord);
                }
                if (CachedSelectEntry == null)
                {
                    CachedSelectEntry = new Func<CategoryNode, CategoryNode>(CloneCategoryNode);
                }
                pipeline = new Pipeline<PageRecord, CategoryNode>(matches, CachedSelectFilterKey, CachedSelectEntry);
            }
            // As in LoadEntriesCore, BuildGroups puts groups in the first array and pages in the
            // second, and the response takes pages first, then groups, then the ids.
            PagedResult<CategoryNode, PageRecord> paged = BuildGroups<CategoryNode, PageRecord>(groupsResult.GetGroups(), pagesResult.GetItems(), pipeline, null, null);
            return new TableRecord2(ResultCode.Success, (string)null, paged.GetSecondArray(), paged.GetFirstArray(), filter.ids);
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Public entry point for the summary view. It opens a connection when none is given and passes
    /// it with the resolved session to QueryItemsCore. No edit right is checked here; restricted
    /// accounts get the filtered view.
    /// </summary>
    public TableRecord2 QueryItems(BlobRecord5 e, ConnectionScope connection, bool readOnlyAccess)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new TableRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new TableRecord2(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (int[])null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            return QueryItemsCore(e, connection, session, readOnlyAccess);
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Starts an edit of a group detail. It takes the SizeLimitError lock for e.GetSequence() and
    /// returns the budget from GetItem, with the group edit right required. The lock is kept on
    /// success for UnregisterTag and removed on open failure, store error or exception. ReleaseTag
    /// ends the edit.
    /// </summary>
    public TemplateRecord RegisterTag(IndexedBlobRecord e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        SizeLimitError lockKey = new SizeLimitError(e.GetSequence());
        bool lockAdded = false;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new TemplateRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ProfileRecord)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new TemplateRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ProfileRecord)null);
            }
            UserSession lockingSession = AddOrGetSession(lockKey, session);
            if (lockingSession != null)
            {
                return new TemplateRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockingSession.GetAccount().GetLogin()), (ProfileRecord)null);
            }
            lockAdded = true;
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                RemoveSessionMapping(lockKey, session);
                return new TemplateRecord(error.GetCode(), error.GetMessage(), (ProfileRecord)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            BudgetResponse result = GetStore().GetItem(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new TemplateRecord(error.GetCode(), error.GetMessage(), (ProfileRecord)null);
            }
            // Clearing the flag hands the lock to the session once the read has succeeded.
            lockAdded = false;
            return new TemplateRecord(ResultCode.Success, (string)null, result.GetBudget());
        }
        finally
        {
            if (!transactionStarted)
            {
                if (lockAdded)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Ends an edit begun by RegisterTag by removing this session's SizeLimitError lock for
    /// e.GetSequence(). It reports Success without checking that a lock existed.
    /// </summary>
    public KeyedTextEntry ReleaseTag(IndexedBlobRecord e)
    {
        UserSession session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new SizeLimitError(e.GetSequence()), session);
        return new KeyedTextEntry(ResultCode.Success, (string)null);
    }

    /// <summary>
    /// Writes a group-detail change through the store's UpdateItem overload for SerializedRecord.
    /// It runs only for a session holding the SizeLimitError lock for e.GetId(), as taken by
    /// RegisterTag, and it leaves that lock in place.
    /// </summary>
    public StatusResponse UnregisterTag(SerializedRecord e, ConnectionScope connection)
    {
        bool transactionStarted = true;
        UserSession session = null;
        if (connection == null)
        {
            transactionStarted = false;
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                return new StatusResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (DefaultBlob)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditGroups())
            {
                return new StatusResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (DefaultBlob)null);
            }
            // The key is built from e.GetId(), while RegisterTag uses e.GetSequence() of its own
            // request. The two must yield the same key for the check to pass.
            if (!ContainsSession(new SizeLimitError(e.GetId()), session))
            {
                return new StatusResponse(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (DefaultBlob)null);
            }
            PayloadFault openResult = GetStore().OpenConnection(false);
            if (openResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(openResult);
                return new StatusResponse(error.GetCode(), error.GetMessage(), (DefaultBlob)null);
            }
            connection = openResult.GetPayload();
        }
        try
        {
            ErrorResult4 result = GetStore().UpdateItem(e, connection);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new StatusResponse(error.GetCode(), error.GetMessage(), (DefaultBlob)null);
            }
            // The change is announced with the request's id and false as the third argument, like
            // the other detail writes.
            BroadcastToSessions(new AuditEntry2(EventKind.Groups, ActionKind2.Update, false, e.GetId()), e.GetRevision());
            return new StatusResponse(ResultCode.Success, (string)null, result.GetDetail());
        }
        finally
        {
            if (!transactionStarted)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }
}
