internal sealed partial class RecordService
{
    #region account groups

    /// <summary>
    /// Lists the account groups.
    /// </summary>
    public ControlReply FetchRecordList(BaseMessage request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ControlReply(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ControlReply(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            CategoryResult result = GetStore().FetchCategory(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ControlReply(error.GetCode(), error.GetMessage(), null);
            }
            return new ControlReply(ResultCode.Success, null, result.GetNodes());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Loads an account group for editing. On success the caller keeps the edit lock until it is released or its
    /// session ends.
    /// </summary>
    public DetailedEntry ReadRecordBlock(ConfigRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        BoundedSaltedKey lockKey = new BoundedSaltedKey(request.GetId());
        bool locked = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new DetailedEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new DetailedEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null && !ReferenceEquals(holder, session))
            {
                return new DetailedEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            // Only a lock taken by this call is dropped again when the load fails.
            locked = holder == null;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                if (locked)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                ErrorInfo error = BuildErrorResult(opened);
                return new DetailedEntry(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ItemResult result = GetStore().SelectSingle(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new DetailedEntry(error.GetCode(), error.GetMessage(), null);
            }
            locked = false;
            return new DetailedEntry(ResultCode.Success, null, result.GetItem());
        }
        finally
        {
            if (locked)
            {
                RemoveSessionMapping(lockKey, session);
            }
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Releases the caller's edit lock on an account group.
    /// </summary>
    public KeyedTextEntry ReleaseRecordLock(ConfigRequest request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new BoundedSaltedKey(request.GetId()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Saves an account group. The caller must hold the edit lock taken when the record was opened.
    /// </summary>
    public ContractorResult UpdateRecord(ConditionalUpdateRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ContractorResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new ContractorResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (!ContainsSession(new BoundedSaltedKey(request.GetId()), session))
            {
                return new ContractorResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ContractorResult(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountGroupFailure result = GetStore().UpdateConditional(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ContractorResult(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.AccountGroup, ActionKind2.Edit, false, request.GetId()), request.GetRevision());
            return new ContractorResult(ResultCode.Success, null, result.GetGroup());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Adds an account group. No lock is needed, because the record does not exist yet.
    /// </summary>
    public InfoResult CreateRecord(InsertKeyRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new InfoResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new InfoResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new InfoResult(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountGroupAddFault result = GetStore().InsertItem(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new InfoResult(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.AccountGroup, ActionKind2.Add, false, result.GetPayload().GetRowIndex()), request.GetRevision());
            return new InfoResult(ResultCode.Success, null, result.GetPayload());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Deletes an account group. Refused while locks are held; the record is locked for the time of the delete.
    /// </summary>
    public MemoLink DeleteRecord(OffsetRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        BoundedSaltedKey lockKey = new BoundedSaltedKey(request.GetOffset());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new MemoLink(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new MemoLink(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (HasSessions())
            {
                return new MemoLink(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new MemoLink(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                RemoveSessionMapping(lockKey, session);
                ErrorInfo error = BuildErrorResult(opened);
                return new MemoLink(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountGroupDeleteResult result = GetStore().DeleteChecked(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new MemoLink(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.AccountGroup, ActionKind2.Delete, false, request.GetOffset()), request.GetRevision());
            return new MemoLink(ResultCode.Success, null, result.GetAccountGroup());
        }
        finally
        {
            if (!externalScope)
            {
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }

    #endregion

    #region accounts

    /// <summary>
    /// Loads an account for editing. On success the caller keeps the edit lock until it is released or its
    /// session ends.
    /// </summary>
    public ConfigNode GetRecordSet(SequencedMessage request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        AccountLockKey lockKey = new AccountLockKey(request.GetSequence());
        bool locked = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ConfigNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new ConfigNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null && !ReferenceEquals(holder, session))
            {
                return new ConfigNode(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            // Only a lock taken by this call is dropped again when the load fails.
            locked = holder == null;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                if (locked)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                ErrorInfo error = BuildErrorResult(opened);
                return new ConfigNode(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountEditFault result = GetStore().SelectDetailed(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ConfigNode(error.GetCode(), error.GetMessage(), null);
            }
            locked = false;
            return new ConfigNode(ResultCode.Success, null, result.GetPayload());
        }
        finally
        {
            if (locked)
            {
                RemoveSessionMapping(lockKey, session);
            }
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Releases the caller's edit lock on an account.
    /// </summary>
    public KeyedTextEntry ReleaseRecordSet(SequencedMessage request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new AccountLockKey(request.GetSequence()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Saves an account. The caller must hold the edit lock taken when the record was opened.
    /// </summary>
    public ProfileResult PublishRecord(StoredRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ProfileResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new ProfileResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (!ContainsSession(new AccountLockKey(request.GetNumber()), session))
            {
                return new ProfileResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ProfileResult(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountSaveException result = GetStore().SaveAccount(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ProfileResult(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.FMA, ActionKind2.Edit, false, request.GetNumber()), request.GetRevision());
            return new ProfileResult(ResultCode.Success, null, result.GetAccount());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Adds an account. No lock is needed, because the record does not exist yet.
    /// </summary>
    public EventResult FinalizeRecord(LabelledRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new EventResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new EventResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new EventResult(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ServiceError result = GetStore().InsertDetailed(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new EventResult(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.FMA, ActionKind2.Add, false, result.GetDetail().GetId()), request.GetRevision());
            return new EventResult(ResultCode.Success, null, result.GetDetail());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Deletes an account. Refused while locks are held; the record is locked for the time of the delete.
    /// </summary>
    public ContentNode RemoveRecord(SizedChunkBlob request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        AccountLockKey lockKey = new AccountLockKey(request.GetSize());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ContentNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(session.GetAccount().IsAdministrator() || session.GetAccount().CanEditRecords()))
            {
                return new ContentNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (HasSessions())
            {
                return new ContentNode(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new ContentNode(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                RemoveSessionMapping(lockKey, session);
                ErrorInfo error = BuildErrorResult(opened);
                return new ContentNode(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            DeleteWithReferencesResult result = GetStore().DeleteWithReferences(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ContentNode(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.FMA, ActionKind2.Delete, false, request.GetSize()), request.GetRevision());
            return new ContentNode(ResultCode.Success, null, result.GetRecord());
        }
        finally
        {
            if (!externalScope)
            {
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }

    #endregion

    #region pay groups and pays

    /// <summary>
    /// Lists the pay groups.
    /// </summary>
    public PageNode GetAccessRules(ValueBlob request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new PageNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), false)))
            {
                return new PageNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new PageNode(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            NodeListResult result = GetStore().ReadRecordList(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new PageNode(error.GetCode(), error.GetMessage(), null);
            }
            return new PageNode(ResultCode.Success, null, result.GetNodes());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Loads a pay group for editing. On success the caller keeps the edit lock until it is released or its
    /// session ends.
    /// </summary>
    public ParameterItem CheckOutRecord(IndexedBlob request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        PayGroupLockKey lockKey = new PayGroupLockKey(request.GetIndex());
        bool locked = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ParameterItem(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), true)))
            {
                return new ParameterItem(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null && !ReferenceEquals(holder, session))
            {
                return new ParameterItem(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            // Only a lock taken by this call is dropped again when the load fails.
            locked = holder == null;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                if (locked)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                ErrorInfo error = BuildErrorResult(opened);
                return new ParameterItem(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            PayGroupResponse result = GetStore().ReadRecord(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ParameterItem(error.GetCode(), error.GetMessage(), null);
            }
            locked = false;
            return new ParameterItem(ResultCode.Success, null, result.GetPayGroup());
        }
        finally
        {
            if (locked)
            {
                RemoveSessionMapping(lockKey, session);
            }
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Releases the caller's edit lock on a pay group.
    /// </summary>
    public KeyedTextEntry ReleaseCheckOut(IndexedBlob request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new PayGroupLockKey(request.GetIndex()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Saves a pay group. The caller must hold the edit lock taken when the record was opened.
    /// </summary>
    public ObjectRefRecord ApplyRecordChange(CountedNamedMessage request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ObjectRefRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), true)))
            {
                return new ObjectRefRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (!ContainsSession(new PayGroupLockKey(request.GetCount()), session))
            {
                return new ObjectRefRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ObjectRefRecord(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            ImportGroupException result = GetStore().ImportGroup(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ObjectRefRecord(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Record, ActionKind2.Edit, false, request.GetCount()), request.GetRevision());
            return new ObjectRefRecord(ResultCode.Success, null, result.GetGroup());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Adds a pay group. No lock is needed, because the record does not exist yet.
    /// </summary>
    public ReferenceRecord GetRecordDetail(NamedAmountRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession session = null;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ReferenceRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), true)))
            {
                return new ReferenceRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ReferenceRecord(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            InsertIdResult result = GetStore().InsertEntryWithId(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ReferenceRecord(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Record, ActionKind2.Add, false, result.GetItem().GetSelectedId()), request.GetRevision());
            return new ReferenceRecord(ResultCode.Success, null, result.GetItem());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Deletes a pay group. Refused while locks are held; the record is locked for the time of the delete.
    /// </summary>
    public SensorReport DiscardRecord(TaggedBlob request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        PayGroupLockKey lockKey = new PayGroupLockKey(request.GetTag());
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new SensorReport(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), true)))
            {
                return new SensorReport(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            if (HasSessions())
            {
                return new SensorReport(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new SensorReport(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                RemoveSessionMapping(lockKey, session);
                ErrorInfo error = BuildErrorResult(opened);
                return new SensorReport(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            RecordResult result = GetStore().DeleteEntry(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new SensorReport(error.GetCode(), error.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.Record, ActionKind2.Delete, false, request.GetTag()), request.GetRevision());
            return new SensorReport(ResultCode.Success, null, result.GetRecord());
        }
        finally
        {
            if (!externalScope)
            {
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Lists the pays with their groups.
    /// </summary>
    public TableSchema ListAccessEntries(BinaryPayloadPacket request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new TableSchema(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }
            if (!(CanAccessRecord(session.GetAccount(), false)))
            {
                return new TableSchema(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new TableSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            PayRecordsResponse result = GetStore().ReadEntryList(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new TableSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            NodeListResult groups = GetStore().ReadRecordList(new ValueBlob(request.GetRevision(), request.GetPayload()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new TableSchema(error.GetCode(), error.GetMessage(), null, null);
            }
            return new TableSchema(ResultCode.Success, null, result.GetPayRecords(), groups.GetNodes());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Loads a pay for editing. On success the caller keeps the edit lock until it is released or its
    /// session ends.
    /// </summary>
    public ExtendedRecord FetchRecordItem(VersionedRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        SizeLimit lockKey = new SizeLimit(request.GetVersion());
        bool locked = false;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ExtendedRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!(CanAccessRecord(session.GetAccount(), true)))
            {
                return new ExtendedRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }
            UserSession holder = AddOrGetSession(lockKey, session);
            if (holder != null && !ReferenceEquals(holder, session))
            {
                return new ExtendedRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }
            // Only a lock taken by this call is dropped again when the load fails.
            locked = holder == null;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                if (locked)
                {
                    RemoveSessionMapping(lockKey, session);
                }
                ErrorInfo error = BuildErrorResult(opened);
                return new ExtendedRecord(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            PaysCsvImportFault result = GetStore().ReadDetailedEntry(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ExtendedRecord(error.GetCode(), error.GetMessage(), null);
            }
            locked = false;
            return new ExtendedRecord(ResultCode.Success, null, result.GetImportRequest());
        }
        finally
        {
            if (locked)
            {
                RemoveSessionMapping(lockKey, session);
            }
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Releases the caller's edit lock on a pay.
    /// </summary>
    public KeyedTextEntry ReleaseRecordItem(VersionedRecord request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new SizeLimit(request.GetVersion()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    #endregion

    #region ledgers

    /// <summary>
    /// Lists the ledgers.
    /// </summary>
    public ListResponse GetDataSet(PlainDataRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            externalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ListResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new ListResponse(error.GetCode(), error.GetMessage(), null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            TableResult3 result = GetStore().ReadTable(request, scope);
            if (result.HasError())
            {
                ErrorInfo error = BuildErrorResult(result);
                return new ListResponse(error.GetCode(), error.GetMessage(), null);
            }
            return new ListResponse(ResultCode.Success, null, result.GetTables());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    #endregion

    #region reports
    /// <summary>
    /// Builds the stored report whose id the request carries, for the given periods and dates.
    /// The checks are those of Execute; the definition is loaded on the same connection.
    /// </summary>
    public ExchangeReply68 GenerateReportById(PeriodSnapshot request, ConnectionScope scope)
    {
        if (!hasRights)
        {
            return new ExchangeReply68(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString177(), -1);
        }
        bool externalScope = true;
        if (scope == null)
        {
            externalScope = false;
            UserSession user = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (user == null)
            {
                return new ExchangeReply68(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), -1);
            }
            if (!user.GetAccount().CanBuildReports())
            {
                return new ExchangeReply68(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), -1);
            }
            if (request.PeriodEntries() == null || request.DateEntries() == null)
            {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo info = BuildErrorResult(connection);
                return new ExchangeReply68(info.GetCode(), info.GetMessage(), -1);
            }
            scope = connection.GetPayload();
        }
        try
        {
            ReportPackage report = CreateRecord(new AccessCheckRequest(request.GetRevision(), request.GetPayload(), request.Revision(), false, false), scope);
            if (report.GetMode() != ResultCode.Success)
            {
                return new ExchangeReply68(report.GetMode(), report.GetDescription(), -1);
            }
            return BuildReport(request.GetRevision(), request.GetPayload(), request.PeriodEntries(), request.DateEntries(), report.GetSettings(), scope);
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }
    #endregion
}
