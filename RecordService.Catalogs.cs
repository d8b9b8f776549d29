internal sealed partial class RecordService
{
    #region сохранить запись
    /// <summary>
    /// Validates the request, then either works inside the caller's ConnectionScope or opens its
    /// own connection after checking session, rights and the record's SizeLimit lock. On success it
    /// updates the detailed entry through the store, broadcasts a Record Changed event and returns
    /// the stored holder. Each failure comes back as a HolderNode with a ResultCode, a localized
    /// message and a null holder.
    /// </summary>
    public HolderNode SaveRecord(ExtendedPayload request, ConnectionScope innerData)
    {
        // Starts true so that a scope passed in by the caller is left open by finally. It turns
        // false only when this method opens the connection itself, and then finally closes it.
        // Example: innerData null, so the flag becomes false, OpenConnection runs, and
        // CloseConnection runs on every exit from the try.
        bool haveOpenTransaction = true;
        // Stays null when the caller supplies a scope, because the session lookup, rights check
        // and lock check happen only on the path that opens its own connection.
        UserSession authUserData = null;

        #region валидация
        // Level must be at least 1, while the numeric fields below only need to be non-negative. A
        // value of 0 is rejected here but accepted for Width or Offset. Every validation failure
        // returns InvalidRequest with the same localized message, so the reply does not say which
        // field failed.
        if (request.GetLevel() <= 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        // Each of these four text fields is rejected when it is null and when it is empty.
        if (string.IsNullOrEmpty(request.GetDescription()))
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (string.IsNullOrEmpty(request.GetSummary()))
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (string.IsNullOrEmpty(request.GetNote()))
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (string.IsNullOrEmpty(request.GetComment()))
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        // Mode must be a kind that ValidatedValue.IsValidKind accepts. All validation runs before
        // any session lookup, so a malformed request is refused even from a user who is not
        // connected.
        if (!ValidatedValue.IsValidKind(request.GetMode()))
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetWidth() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetHeight() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetLeft() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetTop() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetRight() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetBottom() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetDepth() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetPriority() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetRetries() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetAttempts() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        if (request.GetOffset() < 0)
            return new HolderNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (Holder)null);
        #endregion

        // A null scope marks a top-level call: the session is resolved from the request's revision
        // and payload, rights and the edit lock are checked, and a fresh connection is opened. A
        // non-null scope means the caller already did this work, so all three checks are skipped.
        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // The checks run in the order session, rights, lock. The lock check needs the session
            // to already hold the SizeLimit key for the request id. ContainsSession only tests for
            // it and does not take it, so saving without the lock fails with NoLockError before
            // any connection is opened.
            if (authUserData == null)
                return new HolderNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (Holder)null);
            //проверка прав
            if (!CanAccessRecord(authUserData.GetAccount(), true))
                return new HolderNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (Holder)null);
            //проверка блокировки
            if (!ContainsSession(new SizeLimit(request.GetId()), authUserData))
                return new HolderNode(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (Holder)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // A connection failure returns before the try starts, so finally does not run and
            // there is no connection to close.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new HolderNode(error.GetCode(), error.GetMessage(), (Holder)null);
            }
            // From here on innerData is a connection this method owns, and finally must close it.
            innerData = transactionResponse.GetPayload();
        }

        // The try starts only after a scope exists, so on the own-connection path CloseConnection
        // in finally always has something to close.
        try
        {
            //обработка
            var dataResponse = GetStore().UpdateDetailedEntry(request, innerData);
            // BuildErrorResult turns the store's failure into a code and message. The finally
            // block still closes a connection that this method opened.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new HolderNode(error.GetCode(),
                                      error.GetMessage(), (Holder)null);
            }
            // The broadcast runs only after the store reports success. It carries a Record Changed
            // event for the request id together with the request revision.
            BroadcastToSessions(
                new AuditEntry2(EventKind.Record,
                ActionKind2.Changed,
                false,
                request.GetId()),
                request.GetRevision());

            // Success carries a null message and the holder taken from the store response.
            return new HolderNode(ResultCode.Success, null, dataResponse.GetHolder());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region создать запись
    /// <summary>
    /// Follows the same shape as SaveRecord but inserts: it validates, resolves session and rights
    /// on a top-level call, opens a connection, calls InsertDetailedEntry and broadcasts Record
    /// Added. No lock is checked. The id in the event comes from the inserted detail returned by
    /// the store, not from the request.
    /// </summary>
    public RefItem CreateRecord(DetailedRecord3 request, ConnectionScope innerData)
    {
        // True keeps a caller's scope open. False, set only below when this method opens its own
        // connection, makes finally close that connection.
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        #region валидация
        // Sequence must be 1 or more. The numeric fields from Width through Position below accept
        // 0 and reject only negatives.
        if (request.GetSequence() <= 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (string.IsNullOrEmpty(request.GetCaption()))
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (string.IsNullOrEmpty(request.GetSummary()))
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (string.IsNullOrEmpty(request.GetRemark()))
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (string.IsNullOrEmpty(request.GetOwner()))
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        // Kind validity uses the same ValidatedValue.IsValidKind check that SaveRecord applies to
        // its mode.
        if (!ValidatedValue.IsValidKind(request.GetKind()))
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetWidth() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetHeight() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetLeft() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetTop() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetMargin() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetPadding() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetSpacing() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetRank() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetWeight() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetLevel() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        if (request.GetPosition() < 0)
            return new RefItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (RefTarget)null);
        #endregion

        // Session and rights are checked only on a top-level call. A caller that passes its own
        // scope is trusted to have done them.
        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new RefItem(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (RefTarget)null);
            //проверка прав
            if (!CanAccessRecord(authUserData.GetAccount(), true))
                return new RefItem(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (RefTarget)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // Returning here skips the try, so no connection is left open.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new RefItem(error.GetCode(), error.GetMessage(), (RefTarget)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        // Everything that touches the store sits inside try, so an own connection is closed on
        // success, on a store error and on an exception.
        try
        {
            //обработка
            var dataResponse = GetStore().InsertDetailedEntry(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new RefItem(error.GetCode(), error.GetMessage(), (RefTarget)null);
            }
            // The new record's id is read from dataResponse.GetDetail(), so the Added event names
            // the record the store actually created.
            BroadcastToSessions(
                new AuditEntry2(EventKind.Record, ActionKind2.Added, false, dataResponse.GetDetail().GetId()),
                request.GetRevision());
            // The caller receives the same detail object whose id was broadcast.
            return new RefItem(ResultCode.Success, null, dataResponse.GetDetail());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region удалить запись
    /// <summary>
    /// Deletes a record while holding its SizeLimit lock for the length of the call, and releases
    /// that lock on every exit of a top-level call. When the store refuses because other data
    /// references the record, the reply keeps the store's import data and error message so the
    /// caller can see what blocks the delete.
    /// </summary>
    public TextRefRecord DeleteRecord(DiagnosticsCommand request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Built before the branch because finally releases the lock with this same key.
        var lockKey = new SizeLimit(request.GetId());

        // Only a top-level call checks session, rights and busy state and takes the lock. A call
        // with a caller scope goes straight to the store.
        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new TextRefRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (PaysCsvImportData)null);
            //проверка прав
            if (!CanAccessRecord(authUserData.GetAccount(), true))
                return new TextRefRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (PaysCsvImportData)null);
            // When HasSessions reports true, the delete is refused with RecordCanBeBusy before any
            // lock is attempted, so nothing has to be released on this return.
            if (HasSessions())
                return new TextRefRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (PaysCsvImportData)null);
            //блокировка
            var lockOwner = AddOrGetSession(lockKey, authUserData);
            // AddOrGetSession returns null when this session obtained the key. A non-null result
            // is taken as the current holder, and its login fills the RecordBlocked message.
            if (lockOwner != null)
                return new TextRefRecord(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (PaysCsvImportData)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // The lock is already held but the try has not started, so finally will not run. The
            // lock is therefore released by hand before returning.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                RemoveSessionMapping(lockKey, authUserData);
                return new TextRefRecord(error.GetCode(), error.GetMessage(), (PaysCsvImportData)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        // Any exit from here on, including a store error, reaches finally and releases the lock
        // taken above.
        try
        {
            //обработка
            var dataResponse = GetStore().DeleteRecord(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                // Only DeletedRecordHaveReferenced keeps a payload on failure: the import data and
                // error message from the store go back through the four-argument constructor.
                // Every other error returns a null payload.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new TextRefRecord(error.GetCode(), error.GetMessage(), dataResponse.GetImportData(), dataResponse.GetErrorMessage());
                return new TextRefRecord(error.GetCode(), error.GetMessage(), (PaysCsvImportData)null);
            }
            BroadcastToSessions(
                new AuditEntry2(EventKind.Record, ActionKind2.Removed, false, request.GetId()),
                request.GetRevision());
            // On success the import data from the delete response is returned with a null message.
            return new TextRefRecord(ResultCode.Success, null, dataResponse.GetImportData());
        }
        finally
        {
            // On a top-level call the lock is released and the connection closed on every exit,
            // success included, so the SizeLimit key does not outlive the delete. With a caller
            // scope no lock was taken and authUserData is null.
            if (!haveOpenTransaction)
            {
                RemoveSessionMapping(lockKey, authUserData);
                GetStore().CloseConnection(innerData);
            }
        }
    }
    #endregion

    #region проверка прав
    /// <summary>
    /// Returns whether the session may edit the given catalog kind. An administrator passes for
    /// every kind, and so does a call on the caller's scope, which has no session and skips the
    /// rights check. Any kind not listed here is denied, so a new CatalogKind value needs a case
    /// added or it will be refused.
    /// </summary>
    private static bool HasRequiredRight(UserSession authUserData, CatalogKind kind)
    {
        if (authUserData == null || authUserData.GetAccount().IsAdministrator())
            return true;

        switch (kind)
        {
            case CatalogKind.Departments:
                return authUserData.GetAccount().CanEditClients();
            case CatalogKind.Articles:
                return authUserData.GetAccount().CanEditProducts();
            case CatalogKind.Projects:
                return authUserData.GetAccount().CanEditProjects();
            case CatalogKind.Contractors:
                return authUserData.GetAccount().CanEditContractors();
            // Accounts and Contractors both map to CanEditContractors, so that single right covers
            // both kinds.
            case CatalogKind.Accounts:
                return authUserData.GetAccount().CanEditContractors();
            case CatalogKind.Currencies:
                return authUserData.GetAccount().CanEditProperties();
            default:
                return false;
        }
    }
    #endregion

    #region список элементов
    /// <summary>
    /// Reads the flat group list for a catalog kind and returns what BuildTree makes of it. A
    /// top-level call checks only that the session is authorized; there is no rights or lock check.
    /// UpdateRecord calls this method with its own open scope, so on that path no session lookup or
    /// connection handling happens here.
    /// </summary>
    public TableResult ListRecordItems(OutboundRequest request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        // With a caller scope, authUserData stays null and the connection belongs to the caller.
        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new TableResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (CacheNode[])null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // On failure no connection exists, so the early return leaves nothing open.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new TableResult(error.GetCode(), error.GetMessage(), (CacheNode[])null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadSummaryList(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new TableResult(error.GetCode(), error.GetMessage(), (CacheNode[])null);
            }
            // BuildTree<CacheNode> receives the flat array as the store read it. Its result, not
            // the original array, is what the caller gets.
            CacheNode[] items = dataResponse.GetGroups();
            items = BuildTree<CacheNode>(items);
            return new TableResult(ResultCode.Success, null, items);
        }
        finally
        {
            // Only a connection opened by this method is closed. A scope shared by UpdateRecord
            // stays open for its later update.
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region получить запись
    /// <summary>
    /// Reads a catalog item, checks the right for the item's own catalog kind, and on a top-level
    /// call takes an ItemLockKey lock that stays with the session after return. UpdateRecord
    /// requires that lock, and ReleaseAssignedLock drops it. Rights can only be checked after the
    /// read, because the kind comes from the stored item.
    /// </summary>
    public RecordEntry FetchRecord(BinaryPayload request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Keyed by GetRevision6. ReleaseAssignedLock builds its key the same way, so a release
        // must carry the same value that the fetch used.
        var lockKey = new ItemLockKey(request.GetRevision6());

        // With a caller scope there is no session, so the rights check below passes and no lock is
        // taken.
        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new RecordEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (QueryRequest2)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new RecordEntry(error.GetCode(), error.GetMessage(), (QueryRequest2)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadSummary(request, innerData);
            // A read failure returns before the rights check and the lock, so a missing item never
            // leaves a lock behind.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new RecordEntry(error.GetCode(), error.GetMessage(), (QueryRequest2)null);
            }
            //проверка прав
            if (!HasRequiredRight(authUserData, dataResponse.GetErrorInfo().GetCriteria()))
                return new RecordEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (QueryRequest2)null);
            //блокировка
            var lockOwner = authUserData == null ? null : AddOrGetSession(lockKey, authUserData);
            // The lock is taken last, after the rights check, so a user without rights never ends
            // up holding it. No finally block releases it on success, because the lock must
            // outlive this call. A call on the caller's scope has no session and takes none.
            if (lockOwner != null)
                return new RecordEntry(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (QueryRequest2)null);
            // On success the item read from the store is returned, and the lock just taken stays
            // held. A RecordBlocked reply returns no data and leaves the lock with its current
            // holder.
            return new RecordEntry(ResultCode.Success, null, dataResponse.GetErrorInfo());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }

    /// <summary>
    /// Drops the ItemLockKey lock that FetchRecord took, using no connection and no store call.
    /// Only the session is checked. RemoveSessionMapping's outcome is not inspected, so Success is
    /// returned whenever the session is found.
    /// </summary>
    public KeyedTextEntry ReleaseAssignedLock(BinaryPayload request)
    {
        UserSession authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (authUserData == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new ItemLockKey(request.GetRevision6()), authUserData);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    #endregion

    #region изменить запись
    /// <summary>
    /// Updates a catalog item. A top-level call requires the ItemLockKey lock that FetchRecord
    /// took. The item is read to learn its catalog kind, the right for that kind is checked, and
    /// then, under syncLock2, the kind's whole tree is reloaded, a cyclic parent is refused and the
    /// update is written. A CatalogItem Changed event follows only a successful write.
    /// </summary>
    public SerializedDetailRecord UpdateRecord(IndexedRecord5 request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // After the session is found, ContainsSession must confirm that this session holds the
            // lock for request index, or the call ends with NoLockError before any connection
            // opens.
            if (authUserData == null)
                return new SerializedDetailRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (SpacerItem)null);
            //проверка блокировки
            if (!ContainsSession(new ItemLockKey(request.GetIndex()), authUserData))
                return new SerializedDetailRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (SpacerItem)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // No connection was opened, so returning here leaves nothing to close.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new SerializedDetailRecord(error.GetCode(), error.GetMessage(), (SpacerItem)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            // The stored item is read with a BinaryPayload built from this request's revision,
            // payload and index. The catalog kind needed for both the rights check and the tree
            // load comes only from that stored item.
            var recordResponse = GetStore().ReadSummary(
                new BinaryPayload(request.GetRevision(), request.GetPayload(), request.GetIndex()), innerData);
            if (recordResponse.HasError())
            {
                var error = BuildErrorResult(recordResponse);
                return new SerializedDetailRecord(error.GetCode(), error.GetMessage(), (SpacerItem)null);
            }
            //проверка прав
            if (!HasRequiredRight(authUserData, recordResponse.GetErrorInfo().GetCriteria()))
                return new SerializedDetailRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (SpacerItem)null);

            // Declared outside the lock so that the broadcast and the return after the lock can
            // use the result.
            SummaryUpdateResult dataResponse = null;
            // The tree read, the cycle check and the update run under syncLock2 as one step, so no
            // other code holding syncLock2 can change the tree between the check and the write. A
            // return from inside the block still releases the monitor, as C# lock does on any
            // exit.
            lock (syncLock2)
            {
                // The open innerData is passed on, so ListRecordItems skips its own session check
                // and connection handling and reads in this same scope.
                var itemsResponse = ListRecordItems(
                    new OutboundRequest(request.GetRevision(), request.GetPayload(), recordResponse.GetErrorInfo().GetCriteria()),
                    innerData);
                // ListRecordItems reports failure through its result code rather than HasError, so
                // its mode and description are passed back unchanged.
                if (itemsResponse.GetMode() != ResultCode.Success)
                    return new SerializedDetailRecord(itemsResponse.GetMode(), itemsResponse.GetDescription(), (SpacerItem)null);
                //проверка циклической зависимости
                if (!IsAllowedParent(itemsResponse.GetItems(), request.GetLimit(), request.GetIndex()))
                    return new SerializedDetailRecord(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), (SpacerItem)null);
                //обработка
                dataResponse = GetStore().UpdateSummary(request, innerData);
                // A failed write returns from inside the lock. No event is broadcast, and finally
                // still closes an own connection.
                if (dataResponse.HasError())
                {
                    var error = BuildErrorResult(dataResponse);
                    return new SerializedDetailRecord(error.GetCode(), error.GetMessage(), (SpacerItem)null);
                }
            }
            // The broadcast runs outside the lock, after the write succeeded. Its third argument
            // is true here, as in the other catalog-item add and remove paths that pass true.
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Changed, true, request.GetIndex()),
                request.GetRevision());
            return new SerializedDetailRecord(ResultCode.Success, null, dataResponse.GetItem());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region загрузить детали записи
    /// <summary>
    /// Inserts a linked catalog entry through InsertLinkedEntry. On a top-level call, rights are
    /// checked against the catalog kind named in the request, before any connection is opened. No
    /// lock is involved. The Added event uses the id value from the stored request returned by the
    /// store.
    /// </summary>
    public GroupRefNode LoadRecordDetails(TransferRequest2 request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // Unlike FetchRecord, the kind here is taken from the request itself, so the rights
            // check can run before anything is read.
            if (authUserData == null)
                return new GroupRefNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (IdRequest)null);
            //проверка прав
            if (!HasRequiredRight(authUserData, request.GetCatalogKind()))
                return new GroupRefNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (IdRequest)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new GroupRefNode(error.GetCode(), error.GetMessage(), (IdRequest)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().InsertLinkedEntry(request, innerData);
            // On a store error nothing is broadcast, and an own connection is closed in finally.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new GroupRefNode(error.GetCode(), error.GetMessage(), (IdRequest)null);
            }
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Added, true, dataResponse.GetRequest().GetValue()),
                request.GetRevision());
            // The returned object is the same stored request whose value went into the event.
            return new GroupRefNode(ResultCode.Success, null, dataResponse.GetRequest());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region удалить элемент
    /// <summary>
    /// Deletes a linked entry under an ItemLockKey lock. A top-level call needs administrator
    /// status or an income right of Edit or EditAndReady; for example, a non-administrator with any
    /// other IncomeRights value is refused. The item is read first, then deleted. The lock is
    /// released on every exit of a top-level call, success included.
    /// </summary>
    public OwnedLabelMessage RemoveRecord(CountedRecord request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Created before the branch because both the early release after a failed connection and
        // the release in finally use it.
        var lockKey = new ItemLockKey(request.GetNumber());

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new OwnedLabelMessage(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EmptyRequest4)null);
            //проверка прав
            if (!authUserData.GetAccount().IsAdministrator()
                && authUserData.GetAccount().GetIncomeRights() != EditMode2.Edit
                && authUserData.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                return new OwnedLabelMessage(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EmptyRequest4)null);
            // Refusal here happens before any lock is taken, so nothing has to be released.
            if (HasSessions())
                return new OwnedLabelMessage(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (EmptyRequest4)null);
            //блокировка
            var lockOwner = AddOrGetSession(lockKey, authUserData);
            // A non-null owner means another session holds the key. That session's login goes into
            // the RecordBlocked message, and this call took nothing that needs releasing.
            if (lockOwner != null)
                return new OwnedLabelMessage(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (EmptyRequest4)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // The lock is held but the try is not yet entered, so it is released here because
            // finally will not run.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                RemoveSessionMapping(lockKey, authUserData);
                return new OwnedLabelMessage(error.GetCode(), error.GetMessage(), (EmptyRequest4)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            // The item is read before the delete, so a missing or unreadable item stops with the
            // store's error. The read result is not used any further.
            var recordResponse = GetStore().ReadSummary(
                new BinaryPayload(request.GetRevision(), request.GetPayload(), request.GetNumber()), innerData);
            if (recordResponse.HasError())
            {
                var error = BuildErrorResult(recordResponse);
                return new OwnedLabelMessage(error.GetCode(), error.GetMessage(), (EmptyRequest4)null);
            }
            //обработка
            var dataResponse = GetStore().DeleteLinkedEntry(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                // A reference conflict returns the record and record key from the delete response.
                // Any other error returns a null payload.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new OwnedLabelMessage(error.GetCode(), error.GetMessage(), dataResponse.GetRecord(), dataResponse.GetRecordKey());
                return new OwnedLabelMessage(error.GetCode(), error.GetMessage(), (EmptyRequest4)null);
            }
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Removed, true, request.GetNumber()),
                request.GetRevision());
            return new OwnedLabelMessage(ResultCode.Success, null, dataResponse.GetRecord());
        }
        finally
        {
            // Releases the lock and closes the connection only when this method took them. With a
            // caller scope, authUserData is null and neither exists.
            if (!haveOpenTransaction)
            {
                RemoveSessionMapping(lockKey, authUserData);
                GetStore().CloseConnection(innerData);
            }
        }
    }
    #endregion

    #region загрузить запись с элементами
    /// <summary>
    /// Reads the linked rows for the request and the group list for its catalog kind in the same
    /// scope, then lets BuildGroups combine them. Only the session is checked on a top-level call;
    /// there are no rights or locks. Either read failing returns nulls for both arrays.
    /// </summary>
    public CompositeTypeDefinition LoadRecordWithItems(LedgerRequest request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new CompositeTypeDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (RecordEntry2[])null, (CacheNode[])null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new CompositeTypeDefinition(error.GetCode(), error.GetMessage(), (RecordEntry2[])null, (CacheNode[])null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadLinkedList(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new CompositeTypeDefinition(error.GetCode(), error.GetMessage(), (RecordEntry2[])null, (CacheNode[])null);
            }
            // The group list is requested with a new OutboundRequest carrying the same revision
            // and payload plus the catalog kind, the same shape ListRecordItems receives. Here the
            // raw list goes to BuildGroups without BuildTree.
            var groupsResponse = GetStore().ReadSummaryList(
                new OutboundRequest(request.GetRevision(), request.GetPayload(), request.GetCatalogKind()), innerData);
            if (groupsResponse.HasError())
            {
                var error = BuildErrorResult(groupsResponse);
                return new CompositeTypeDefinition(error.GetCode(), error.GetMessage(), (RecordEntry2[])null, (CacheNode[])null);
            }
            // BuildGroups is given the groups, then the rows, then three nulls. The result's
            // second array, RecordEntry2, fills the constructor's items slot and the first array,
            // CacheNode, fills its groups slot, which matches the constructor's parameter order.
            var groups = BuildGroups<CacheNode, RecordEntry2>(groupsResponse.GetGroups(), dataResponse.GetImportRows(), null, null, null);
            return new CompositeTypeDefinition(ResultCode.Success, null, groups.GetSecondArray(), groups.GetFirstArray());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region получить сводку записи
    /// <summary>
    /// Does for BoundedRecordList keys what FetchRecord does for ItemLockKey. It reads the item
    /// through ReadCsvImport, checks the right for the descriptor's kind, and on a top-level call
    /// takes a lock that stays held after return. UpdateRecordField requires this lock, ReleaseLock
    /// drops it, and DeleteRecordItem takes the same key type for its own deletes.
    /// </summary>
    public DetailRecord4 FetchRecordSummary(BalanceRequest request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Keyed by request id. ReleaseLock and UpdateRecordField build the same BoundedRecordList
        // key from their ids.
        var lockKey = new BoundedRecordList(request.GetId());

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new DetailRecord4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ColumnDefinition2)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new DetailRecord4(error.GetCode(), error.GetMessage(), (ColumnDefinition2)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadCsvImport(request, innerData);
            // A read failure returns before the rights check and the lock, so no lock is taken for
            // an item that could not be read.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new DetailRecord4(error.GetCode(), error.GetMessage(), (ColumnDefinition2)null);
            }
            //проверка прав
            if (!HasRequiredRight(authUserData, dataResponse.GetCsvImportData().GetDescriptor()))
                return new DetailRecord4(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ColumnDefinition2)null);
            //блокировка
            var lockOwner = authUserData == null ? null : AddOrGetSession(lockKey, authUserData);
            // A non-null owner is another session already holding the key. Its login is reported
            // and no data is returned.
            if (lockOwner != null)
                return new DetailRecord4(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (ColumnDefinition2)null);
            // The lock stays held on success. The session must call ReleaseLock, or another
            // session's FetchRecordSummary on the same id gets RecordBlocked.
            return new DetailRecord4(ResultCode.Success, null, dataResponse.GetCsvImportData());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }

    /// <summary>
    /// Releases the BoundedRecordList lock for request id after finding the session. Success is
    /// returned without checking whether this session held the key.
    /// </summary>
    public KeyedTextEntry ReleaseLock(BalanceRequest request)
    {
        UserSession authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (authUserData == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new BoundedRecordList(request.GetId()), authUserData);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    #endregion

    #region изменить поле записи
    /// <summary>
    /// Validates the request, requires the BoundedRecordList lock from FetchRecordSummary on a
    /// top-level call, and reads the current item to learn its kind for the rights check. It then
    /// writes through UpdateCsvImport and broadcasts CatalogItem Changed with a false flag.
    /// </summary>
    public SegmentItem UpdateRecordField(TransferRequest request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        #region валидация
        // Sequence must be 1 or more. The four text fields that follow reject both null and empty
        // values.
        if (request.GetSequence() <= 0)
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        if (string.IsNullOrEmpty(request.GetReference()))
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        if (string.IsNullOrEmpty(request.GetLabel()))
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        if (string.IsNullOrEmpty(request.GetNotes()))
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        if (string.IsNullOrEmpty(request.GetOwner()))
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        if (!ValidatedValue.IsValidKind(request.GetCategory()))
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        // A null item array is accepted. An array of 100 items passes and one of 101 is rejected.
        if (request.GetItems() != null && request.GetItems().Length > 100)
            return new SegmentItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (EmptyContext)null);
        #endregion

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // After the session, ContainsSession must confirm the lock on request id.
            // ContainsSession only checks the lock and never takes it.
            if (authUserData == null)
                return new SegmentItem(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EmptyContext)null);
            //проверка блокировки
            if (!ContainsSession(new BoundedRecordList(request.GetId()), authUserData))
                return new SegmentItem(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (EmptyContext)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new SegmentItem(error.GetCode(), error.GetMessage(), (EmptyContext)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            // The current item is read with a BalanceRequest carrying this request's revision,
            // payload and id, because the descriptor that decides the right comes only from the
            // stored item.
            var summaryResponse = GetStore().ReadCsvImport(
                new BalanceRequest(request.GetRevision(), request.GetPayload(), request.GetId()), innerData);
            if (summaryResponse.HasError())
            {
                var error = BuildErrorResult(summaryResponse);
                return new SegmentItem(error.GetCode(), error.GetMessage(), (EmptyContext)null);
            }
            //проверка прав
            if (!HasRequiredRight(authUserData, summaryResponse.GetCsvImportData().GetDescriptor()))
                return new SegmentItem(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EmptyContext)null);
            //обработка
            var dataResponse = GetStore().UpdateCsvImport(request, innerData);
            // A failed write skips the broadcast, and finally closes an own connection.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new SegmentItem(error.GetCode(), error.GetMessage(), (EmptyContext)null);
            }
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Changed, false, request.GetId()),
                request.GetRevision());
            // The context from the update response is returned with a null message.
            return new SegmentItem(ResultCode.Success, null, dataResponse.GetContext());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region задать атрибут записи
    /// <summary>
    /// Inserts a new item through InsertCsvImport. The request's status value acts as the catalog
    /// kind for the rights check, so it is validated first. No lock is needed for an item that is
    /// being created. The Added event uses the id value from the import request returned by the
    /// store.
    /// </summary>
    public RecordLink SetRecordAttribute(DetailedRecord2 request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        #region валидация
        if (request.GetSequence() <= 0)
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        if (string.IsNullOrEmpty(request.GetReference()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        if (string.IsNullOrEmpty(request.GetLabel()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        if (string.IsNullOrEmpty(request.GetNotes()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        if (string.IsNullOrEmpty(request.GetOwner()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        if (!ValidatedValue.IsValidKind(request.GetCategory()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        // Status must pass PayloadEnvelope.IsKindValid, because HasRequiredRight later switches on
        // it and returns false for any kind it does not list.
        if (!PayloadEnvelope.IsKindValid(request.GetStatus()))
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        // Null items are allowed. More than 100 items are refused, as in UpdateRecordField.
        if (request.GetItems() != null && request.GetItems().Length > 100)
            return new RecordLink(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (IdValue)null);
        #endregion

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // Rights are checked against the request's status right after the session, before any
            // connection is opened.
            if (authUserData == null)
                return new RecordLink(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (IdValue)null);
            //проверка прав
            if (!HasRequiredRight(authUserData, request.GetStatus()))
                return new RecordLink(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (IdValue)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new RecordLink(error.GetCode(), error.GetMessage(), (IdValue)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().InsertCsvImport(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new RecordLink(error.GetCode(), error.GetMessage(), (IdValue)null);
            }
            // The id comes from the stored import request, so the event names the item the store
            // created.
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Added, false, dataResponse.GetImportRequest().GetValue()),
                request.GetRevision());
            return new RecordLink(ResultCode.Success, null, dataResponse.GetImportRequest());
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region удалить элемент записи
    /// <summary>
    /// Deletes an item under its BoundedRecordList lock. Unlike RemoveRecord, rights are checked
    /// only after the item is read, because the kind comes from its descriptor. A user without
    /// rights therefore holds the lock briefly, and finally releases it. A reference conflict
    /// returns the store's error item and text.
    /// </summary>
    public InfoResponse DeleteRecordItem(IndexedRecord2 request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Built before the branch so that the manual release and the release in finally use the
        // same key.
        var lockKey = new BoundedRecordList(request.GetIndex());

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new InfoResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ImportRecord)null);
            // A busy state refuses the delete before any lock is taken.
            if (HasSessions())
                return new InfoResponse(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (ImportRecord)null);
            //блокировка
            var lockOwner = AddOrGetSession(lockKey, authUserData);
            // A non-null owner is another session already holding the key. Its login fills the
            // message, and nothing was taken here.
            if (lockOwner != null)
                return new InfoResponse(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (ImportRecord)null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // The try is not yet entered, so the lock taken just above is released here.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                RemoveSessionMapping(lockKey, authUserData);
                return new InfoResponse(error.GetCode(), error.GetMessage(), (ImportRecord)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            // The item is read inside the try, so a read failure still reaches finally and
            // releases the lock.
            var summaryResponse = GetStore().ReadCsvImport(
                new BalanceRequest(request.GetRevision(), request.GetPayload(), request.GetIndex()), innerData);
            if (summaryResponse.HasError())
            {
                var error = BuildErrorResult(summaryResponse);
                return new InfoResponse(error.GetCode(), error.GetMessage(), (ImportRecord)null);
            }
            //проверка прав
            if (!HasRequiredRight(authUserData, summaryResponse.GetCsvImportData().GetDescriptor()))
                return new InfoResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ImportRecord)null);
            //обработка
            var dataResponse = GetStore().DeleteCsvImport(request, innerData);
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                // Only a reference conflict keeps the error item and text. Other errors return a
                // null payload.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    return new InfoResponse(error.GetCode(), error.GetMessage(), dataResponse.GetErrorItem(), dataResponse.GetErrorText());
                return new InfoResponse(error.GetCode(), error.GetMessage(), (ImportRecord)null);
            }
            BroadcastToSessions(
                new AuditEntry2(EventKind.CatalogItem, ActionKind2.Removed, false, request.GetIndex()),
                request.GetRevision());
            // On success the error item from the delete response is returned, and finally still
            // releases the lock.
            return new InfoResponse(ResultCode.Success, null, dataResponse.GetErrorItem());
        }
        finally
        {
            // Both the lock and the connection belong to this call only when it opened the
            // connection. With a caller scope, authUserData is null and no lock exists.
            if (!haveOpenTransaction)
            {
                RemoveSessionMapping(lockKey, authUserData);
                GetStore().CloseConnection(innerData);
            }
        }
    }
    #endregion

    #region связанные записи
    /// <summary>
    /// Reads the company group list and returns what BuildTree&lt;Folder&gt; makes of it, in the
    /// same way ListRecordItems does for CacheNode. A top-level call checks only the session.
    /// </summary>
    public HierarchyTable ListLinkedRecords(BinaryPacket request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new HierarchyTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (Folder[])null);
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                return new HierarchyTable(error.GetCode(), error.GetMessage(), (Folder[])null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadCompanyGroupList(request, innerData);
            // On a read error, null folders are returned and an own connection is closed in
            // finally.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new HierarchyTable(error.GetCode(), error.GetMessage(), (Folder[])null);
            }
            // The flat array read by the store goes to BuildTree, and only BuildTree's result is
            // returned.
            Folder[] folders = dataResponse.GetGroups();
            folders = BuildTree<Folder>(folders);
            return new HierarchyTable(ResultCode.Success, null, folders);
        }
        finally
        {
            if (!haveOpenTransaction)
                GetStore().CloseConnection(innerData);
        }
    }
    #endregion

    #region добавить запись в журнал
    /// <summary>
    /// On a top-level call, requires administrator status or CanEditEntries, takes an EntryLockKey
    /// lock keyed by request count, and reads the entry through ReadCompanyGroup. A failed read
    /// releases the lock. A successful read keeps it held after return until ReleaseEntryLock is
    /// called.
    /// </summary>
    public ScalarRecord AppendRecordEntry(CountRecord2 request, ConnectionScope innerData)
    {
        bool haveOpenTransaction = true;
        UserSession authUserData = null;
        // Keyed by GetCount. ReleaseEntryLock builds the same EntryLockKey from its count.
        var lockKey = new EntryLockKey(request.GetCount());
        // Tracks whether finally must release the lock. It turns true once the lock is obtained
        // and is reset to false just before a successful return, so the lock stays with the
        // session.
        bool lockTaken = false;

        if (innerData == null)
        {
            haveOpenTransaction = false;
            // проверка сессии
            authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (authUserData == null)
                return new ScalarRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ItemDescriptor)null);
            //проверка прав
            if (!authUserData.GetAccount().IsAdministrator() && !authUserData.GetAccount().CanEditEntries())
                return new ScalarRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ItemDescriptor)null);
            //блокировка
            var lockOwner = AddOrGetSession(lockKey, authUserData);
            if (lockOwner != null)
                return new ScalarRecord(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), (object)lockOwner.GetAccount().GetLogin()),
                    (ItemDescriptor)null);
            // Set only after AddOrGetSession returned null, so finally never releases a key that
            // another session owns.
            lockTaken = true;
            // начинаем транзакцию
            var transactionResponse = GetStore().OpenConnection(false);
            // The try has not begun, so finally will not run. The lock is released by hand here.
            if (transactionResponse.HasError())
            {
                var error = BuildErrorResult(transactionResponse);
                RemoveSessionMapping(lockKey, authUserData);
                return new ScalarRecord(error.GetCode(), error.GetMessage(), (ItemDescriptor)null);
            }
            innerData = transactionResponse.GetPayload();
        }

        try
        {
            //обработка
            var dataResponse = GetStore().ReadCompanyGroup(request, innerData);
            // lockTaken is still true here, so finally releases the lock on a read failure.
            if (dataResponse.HasError())
            {
                var error = BuildErrorResult(dataResponse);
                return new ScalarRecord(error.GetCode(), error.GetMessage(), (ItemDescriptor)null);
            }
            // Cleared only on success. From this point the lock outlives the call until
            // ReleaseEntryLock removes it.
            lockTaken = false;
            return new ScalarRecord(ResultCode.Success, null, dataResponse.GetErrorDetail());
        }
        finally
        {
            // Example: a top-level read fails, lockTaken is true, so the key is released and the
            // connection closed. A top-level read succeeds, lockTaken is false, so only the
            // connection is closed. With a caller scope, haveOpenTransaction stays true and
            // nothing is released.
            if (!haveOpenTransaction)
            {
                if (lockTaken)
                    RemoveSessionMapping(lockKey, authUserData);
                GetStore().CloseConnection(innerData);
            }
        }
    }

    /// <summary>
    /// Releases the EntryLockKey lock that AppendRecordEntry left held after a successful read.
    /// Only the session is checked, and Success is returned once it is found.
    /// </summary>
    public KeyedTextEntry ReleaseEntryLock(CountRecord2 request)
    {
        UserSession authUserData = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (authUserData == null)
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        RemoveSessionMapping(new EntryLockKey(request.GetCount()), authUserData);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    #endregion
}
