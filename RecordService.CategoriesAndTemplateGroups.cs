/*
 * Serves requests that read, create, change, move, delete and lock two kinds of records: those
 * announced with AutoExpenseRecord events and the groups announced with ExpenseBudget events. It
 * also locks a third kind through ApproveRecord. Most methods follow one path: with no
 * ConnectionScope they resolve the caller's session, check rights, open their own store connection
 * and close it in finally; with a scope they reuse it and run with no session. Edit locks live in
 * a shared session map keyed by HighThresholdSetting, FormatVersionItem, GroupLock or
 * PrimaryNotice values. ChangeRecord, SaveRecord and ApproveRecord keep their lock on success,
 * UpdateLockedRecord and LockAndDeleteRecord require it, and ReleaseLock, ReleaseRecordLock and
 * ReleaseApproval drop it.
 */
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Deletes the record named by the threshold id through DestroyRecord. The steps are an owner
    /// lookup, a rights check, a busy check and a HighThresholdSetting lock, then the delete and a
    /// Delete event. A failure at any step returns a result carrying the store's or a fixed error
    /// code and message instead of throwing.
    /// </summary>
    public AttachmentRecord RemoveRecord(DestroyRequest request, ConnectionScope scope)
    {
        // Records whether the connection belongs to the caller. Only when it is false does finally
        // release the lock and close the connection.
        bool scopeGiven = true;
        UserSession session = null;
        // Built before the scope branch so that the finally block has the same key on whichever
        // path leaves the try block.
        HighThresholdSetting lockKey = new HighThresholdSetting(request.GetThresholdId());
        if (scope == null)
        {
            scopeGiven = false;
            // The session is resolved only when no outer scope is supplied. A caller that passes a
            // scope has no session here, so the rights check and the lock below are skipped.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // A null session means the revision and payload matched no authorized session. The
            // return happens before the try block, so finally does not run and nothing needs
            // releasing.
            if (session == null)
            {
                return new AttachmentRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // OpenConnection returns the new scope inside its payload. If it fails, the error is
            // converted by BuildErrorResult, and no connection has to be closed because none was
            // opened.
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new AttachmentRecord(openError.GetCode(), openError.GetMessage(), null);
            }

            // From here the scope is owned by this call, and the finally block closes it.
            scope = opened.GetPayload();
        }

        try
        {
            // The owner row loaded here feeds both the rights check and the Delete event, so it
            // has to be read before either of them.
            RowPositionFault owner = GetStore().LoadFlagRecord(request.GetThresholdId(), scope);
            if (owner.HasError())
            {
                ErrorInfo error = BuildErrorResult(owner);
                return new AttachmentRecord(error.GetCode(), error.GetMessage(), null);
            }

            // With no session the rights default to EditAndReady, which passes. Only Edit and
            // EditAndReady allow the delete, so an account whose direction rights for the owner
            // row are None gets NoRightsForOperation.
            EditMode2 rights = session == null ? EditMode2.EditAndReady : session.GetAccount().GetDirectionRights(owner.GetRow());
            if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
            {
                return new AttachmentRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // When HasSessions reports true, the delete is refused with RecordCanBeBusy before any
            // lock is attempted.
            if (HasSessions())
            {
                return new AttachmentRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            // A non-null holder is reported as RecordBlocked, with that session's login filling
            // the format placeholder of the message. A null result lets the delete go on.
            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new AttachmentRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            DestroyResult deleted = GetStore().DestroyRecord(request, scope);
            if (deleted.HasError())
            {
                ErrorInfo error = BuildErrorResult(deleted);
                // DeletedRecordHaveReferenced is the one error that hands back the record and its
                // references to the caller. Every other store error returns only a code and a
                // message.
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new AttachmentRecord(error.GetCode(), error.GetMessage(), deleted.GetRecord(), deleted.GetReferences());
                }

                return new AttachmentRecord(error.GetCode(), error.GetMessage(), null);
            }

            // The event carries the request's threshold id and the owner row from the earlier
            // lookup. The request revision is passed along as the second argument.
            BroadcastToSessions(new FlagItem(EventKind.AutoExpenseRecord, ActionKind2.Delete, true, request.GetThresholdId(), owner.GetRow()), request.GetRevision());
            return new AttachmentRecord(ResultCode.Success, null, deleted.GetRecord());
        }
        finally
        {
            // A scope passed in by the caller stays open for the caller. When this call opened the
            // connection, it also removes the HighThresholdSetting mapping, so the delete's lock
            // does not outlive the call.
            if (!scopeGiven)
            {
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Reads views and template group columns for the requested range and returns them combined by
    /// BuildGroups. Rights are checked before the connection is opened, against request.GetLow().
    /// Administrators skip that check.
    /// </summary>
    public TableSchema2 FetchRecord(FlaggedAmountRecord request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new TableSchema2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }

            if (!session.GetAccount().IsAdministrator())
            {
                EditMode2 rights = session.GetAccount().GetDirectionRights(request.GetLow());
                // Any rights value other than None is enough to read here. This is looser than the
                // Edit or EditAndReady test used by the methods that change data.
                if (rights == EditMode2.None)
                {
                    return new TableSchema2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                }
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new TableSchema2(openError.GetCode(), openError.GetMessage(), null, null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // Both reads share one scope, and the first failure returns at once without making the
            // second read.
            TableViewResult views = GetStore().ListRecords(request, scope);
            if (views.HasError())
            {
                ErrorInfo error = BuildErrorResult(views);
                return new TableSchema2(error.GetCode(), error.GetMessage(), null, null);
            }

            // The second query builds a RangeMessage from the same revision, payload, low, high
            // and enabled values, so both reads cover the same range.
            TemplateGroupException groups = GetStore().SearchRecords(new RangeMessage(request.GetRevision(), request.GetPayload(), request.GetLow(), request.GetHigh(), request.IsEnabled()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new TableSchema2(error.GetCode(), error.GetMessage(), null, null);
            }

            // BuildGroups pairs the group columns with the views, and its three trailing inputs
            // are left null. The response is given the second array before the first.
            PagedResult<CategoryNode2, LookupEntry> paged = BuildGroups<CategoryNode2, LookupEntry>(groups.GetColumns(), views.GetViews(), null, null, null);
            return new TableSchema2(ResultCode.Success, null, paged.GetSecondArray(), paged.GetFirstArray());
        }
        finally
        {
            // Only a connection opened by this call is closed here. This method takes no lock, so
            // there is nothing else to release.
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Takes the FormatVersionItem lock for the format id, reads through GetRecord and keeps the
    /// lock on success. UpdateLockedRecord can then pass its ContainsSession check, and ReleaseLock
    /// drops the lock later. Non-administrators need Edit or EditAndReady on the owner row.
    /// </summary>
    public ConfigResponse2 ChangeRecord(ChannelRequest request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        FormatVersionItem lockKey = new FormatVersionItem(request.GetFormatId());
        // True only from the moment the lock is granted until GetRecord succeeds. Finally releases
        // the lock only within that window, so a failed read does not leave the record locked.
        bool lockTaken = false;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ConfigResponse2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new ConfigResponse2(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // The owner lookup runs only for a session that is not an administrator.
            // Administrators and calls made with the caller's scope skip both the lookup and the
            // rights check.
            if (session != null && !session.GetAccount().IsAdministrator())
            {
                RowPositionFault owner = GetStore().LoadFlagRecord(request.GetFormatId(), scope);
                if (owner.HasError())
                {
                    ErrorInfo error = BuildErrorResult(owner);
                    return new ConfigResponse2(error.GetCode(), error.GetMessage(), null);
                }

                EditMode2 rights = session.GetAccount().GetDirectionRights(owner.GetRow());
                if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return new ConfigResponse2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // Without a session no lock is requested, and holder stays null.
            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new ConfigResponse2(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            // Set right after the lock is granted, so an exception thrown by GetRecord still
            // releases the lock in finally.
            lockTaken = true;
            GetResult changed = GetStore().GetRecord(request, scope);
            if (changed.HasError())
            {
                ErrorInfo error = BuildErrorResult(changed);
                return new ConfigResponse2(error.GetCode(), error.GetMessage(), null);
            }

            // Clearing the flag before returning keeps the lock after a successful read. The
            // mapping stays until ReleaseLock, or another RemoveSessionMapping call with an equal
            // key, removes it.
            lockTaken = false;
            return new ConfigResponse2(ResultCode.Success, null, changed.GetConfiguration());
        }
        finally
        {
            if (!scopeGiven)
            {
                if (lockTaken)
                {
                    RemoveSessionMapping(lockKey, session);
                }

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Drops the FormatVersionItem lock that a successful ChangeRecord left in place. It opens no
    /// connection, and it returns Success as soon as the session is found, without checking any
    /// result from RemoveSessionMapping.
    /// </summary>
    public KeyedTextEntry ReleaseLock(ChannelRequest request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new FormatVersionItem(request.GetFormatId()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Saves an alert for a record through UpdateAlert and broadcasts a Change event. With a
    /// session, the caller must already hold the FormatVersionItem lock for the record id, which
    /// ChangeRecord takes. This method neither takes nor releases that lock.
    /// </summary>
    public ReferenceDefinition UpdateLockedRecord(AlertData request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ReferenceDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new ReferenceDefinition(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // The owner row is needed both for the rights test and for the event sent after the
            // update.
            RowPositionFault owner = GetStore().LoadFlagRecord(request.GetRecordId(), scope);
            if (owner.HasError())
            {
                ErrorInfo error = BuildErrorResult(owner);
                return new ReferenceDefinition(error.GetCode(), error.GetMessage(), null);
            }

            // A call made with the caller's scope has no session, so the rights default to
            // EditAndReady and the lock test below is skipped as well.
            EditMode2 rights = session == null ? EditMode2.EditAndReady : session.GetAccount().GetDirectionRights(owner.GetRow());
            if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
            {
                return new ReferenceDefinition(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // A new FormatVersionItem is built from the record id and looked up for this session.
            // Without a matching lock entry the update is refused with NoLockError.
            if (session != null && !ContainsSession(new FormatVersionItem(request.GetRecordId()), session))
            {
                return new ReferenceDefinition(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            TemplateException updated = GetStore().UpdateAlert(request, scope);
            if (updated.HasError())
            {
                ErrorInfo error = BuildErrorResult(updated);
                return new ReferenceDefinition(error.GetCode(), error.GetMessage(), null);
            }

            // The Change event uses false as its flag, unlike RemoveRecord's Delete event, and
            // carries the record id and the owner row.
            BroadcastToSessions(new FlagItem(EventKind.AutoExpenseRecord, ActionKind2.Change, false, request.GetRecordId(), owner.GetRow()), request.GetRevision());
            return new ReferenceDefinition(ResultCode.Success, null, updated.GetTemplate());
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Creates a record through InsertOrder and announces a Create event. Rights are checked before
    /// the connection opens, against request.GetMinimum(), and require Edit or EditAndReady.
    /// Administrators skip the check. No lock is taken or needed.
    /// </summary>
    public RecordPacket LoadRecord(ScheduledRecordPacket request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new RecordPacket(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!session.GetAccount().IsAdministrator())
            {
                EditMode2 rights = session.GetAccount().GetDirectionRights(request.GetMinimum());
                if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return new RecordPacket(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new RecordPacket(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // On success the payload is both the record returned to the caller and the source of
            // the id sent in the event.
            PayloadException loaded = GetStore().InsertOrder(request, scope);
            if (loaded.HasError())
            {
                ErrorInfo error = BuildErrorResult(loaded);
                return new RecordPacket(error.GetCode(), error.GetMessage(), null);
            }

            // The created record's id comes from the stored payload, not from the request.
            // The minimum from the request is sent as the second id.
            BroadcastToSessions(new FlagItem(EventKind.AutoExpenseRecord, ActionKind2.Create, false, loaded.GetPayload().GetId(), request.GetMinimum()), request.GetRevision());
            return new RecordPacket(ResultCode.Success, null, loaded.GetPayload());
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Removes the record at request.GetIndex() through DeleteRecord, in the same order as
    /// RemoveRecord: owner lookup, rights, busy check, lock, delete, Delete event. The lock key is
    /// a FormatVersionItem, the same key type that ChangeRecord and UpdateLockedRecord use.
    /// </summary>
    public OwnerRecord AddRecord(IndexedBlob2 request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        FormatVersionItem lockKey = new FormatVersionItem(request.GetIndex());
        bool lockTaken = false;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new OwnerRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new OwnerRecord(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // The owner row drives the rights check and is sent in the Delete event.
            RowPositionFault owner = GetStore().LoadFlagRecord(request.GetIndex(), scope);
            if (owner.HasError())
            {
                ErrorInfo error = BuildErrorResult(owner);
                return new OwnerRecord(error.GetCode(), error.GetMessage(), null);
            }

            EditMode2 rights = session == null ? EditMode2.EditAndReady : session.GetAccount().GetDirectionRights(owner.GetRow());
            if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
            {
                return new OwnerRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // A true result from HasSessions stops the delete with RecordCanBeBusy before the lock
            // is tried.
            if (HasSessions())
            {
                return new OwnerRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new OwnerRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            // The flag is never cleared after this point, so finally releases the lock after
            // success as well as after failure. A delete does not keep its lock the way
            // ChangeRecord does.
            lockTaken = true;
            DeleteBlockedResult removed = GetStore().DeleteRecord(request, scope);
            if (removed.HasError())
            {
                ErrorInfo error = BuildErrorResult(removed);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    // For DeletedRecordHaveReferenced the caller receives the budget and the
                    // reference name along with the error. Other errors carry only the code and
                    // the message.
                    return new OwnerRecord(error.GetCode(), error.GetMessage(), removed.GetBudget(), removed.GetReferenceName());
                }

                return new OwnerRecord(error.GetCode(), error.GetMessage(), null);
            }

            // The event names the index and the owner row, with false as its flag.
            BroadcastToSessions(new FlagItem(EventKind.AutoExpenseRecord, ActionKind2.Delete, false, request.GetIndex(), owner.GetRow()), request.GetRevision());
            return new OwnerRecord(ResultCode.Success, null, removed.GetBudget());
        }
        finally
        {
            if (!scopeGiven)
            {
                if (lockTaken)
                {
                    RemoveSessionMapping(lockKey, session);
                }

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Returns the template groups as a tree. With a session and a priority value, the direction
    /// rights for that priority must be something other than None. Without a priority, a
    /// non-administrator needs income or expense rights other than None. LockAndDeleteRecord calls
    /// this with its own scope, so these checks are skipped there.
    /// </summary>
    public DiagnosticReply ListRecords(PriorityMessage request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new DiagnosticReply(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!session.GetAccount().IsAdministrator())
            {
                // For example, income None with expense Edit passes the branch for no priority,
                // while both None are refused.
                if (request.GetPriority().HasValue)
                {
                    EditMode2 rights = session.GetAccount().GetDirectionRights(request.GetPriority().Value);
                    if (rights == EditMode2.None)
                    {
                        return new DiagnosticReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else if (session.GetAccount().GetIncomeRights() == EditMode2.None && session.GetAccount().GetExpenseRights() == EditMode2.None)
                {
                    return new DiagnosticReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new DiagnosticReply(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // ReadPagedList uses the request's priority as its filter. A null priority reaches the
            // store unchanged.
            TemplateGroupViewException groups = GetStore().ReadPagedList(request, scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new DiagnosticReply(error.GetCode(), error.GetMessage(), null);
            }

            TreeNode3[] nodes = groups.GetTemplateGroups();
            // The flat array from the store is replaced by the tree that BuildTree returns.
            // LockAndDeleteRecord hands that tree to IsAllowedParent.
            nodes = BuildTree(nodes);
            return new DiagnosticReply(ResultCode.Success, null, nodes);
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Edits a template group through EditTemplateGroup under a GroupLock for request.GetCode().
    /// Like ChangeRecord, it keeps the lock on success. LockAndDeleteRecord requires that lock, and
    /// ReleaseRecordLock drops it.
    /// </summary>
    public ValueRecord3 SaveRecord(BinaryRecord2 request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        GroupLock lockKey = new GroupLock(request.GetCode());
        bool lockTaken = false;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ValueRecord3(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new ValueRecord3(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            if (session != null && !session.GetAccount().IsAdministrator())
            {
                // LoadNullableValue returns the group's owning record id, which may be absent. The
                // choice of rights test depends on it.
                TableException2 owner = GetStore().LoadNullableValue(request.GetCode(), scope);
                if (owner.HasError())
                {
                    ErrorInfo error = BuildErrorResult(owner);
                    return new ValueRecord3(error.GetCode(), error.GetMessage(), null);
                }

                // A group with an owner is tested against that owner's direction rights and needs
                // Edit or EditAndReady.
                if (owner.GetRecordId().HasValue)
                {
                    EditMode2 rights = session.GetAccount().GetDirectionRights(owner.GetRecordId().Value);
                    if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                    {
                        return new ValueRecord3(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else
                {
                    EditMode2 incomeRights = session.GetAccount().GetIncomeRights();
                    EditMode2 expenseRights = session.GetAccount().GetExpenseRights();
                    // A group with no owner is refused only when neither side allows editing. For
                    // example, income Edit with expense None passes, while income None with
                    // expense None fails.
                    if (incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady && expenseRights != EditMode2.Edit && expenseRights != EditMode2.EditAndReady)
                    {
                        return new ValueRecord3(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
            }

            // Only when this returns null has the session been granted the GroupLock. A non-null
            // holder is reported with its login.
            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new ValueRecord3(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            // Set once the lock is held, so a store failure or exception from EditTemplateGroup
            // releases it in finally.
            lockTaken = true;
            TemplateGroupEditException saved = GetStore().EditTemplateGroup(request, scope);
            if (saved.HasError())
            {
                ErrorInfo error = BuildErrorResult(saved);
                return new ValueRecord3(error.GetCode(), error.GetMessage(), null);
            }

            // Cleared before the successful return, so the GroupLock stays mapped to this session
            // for the later move.
            lockTaken = false;
            return new ValueRecord3(ResultCode.Success, null, saved.GetTemplateGroup());
        }
        finally
        {
            if (!scopeGiven)
            {
                if (lockTaken)
                {
                    RemoveSessionMapping(lockKey, session);
                }

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Drops the GroupLock that SaveRecord keeps after success. No connection is opened, and
    /// Success is returned whenever the session is found.
    /// </summary>
    public KeyedTextEntry ReleaseRecordLock(BinaryRecord2 request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new GroupLock(request.GetCode()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Moves a template group under the parent given by request.GetOptionalNumber() through
    /// UpdateItem, then broadcasts a Change event. With a session, the caller must already hold the
    /// GroupLock for the group, taken by SaveRecord. The tree is checked with IsAllowedParent
    /// before writing, so a move that would be refused with RecursiveDependencyFound never reaches
    /// the store.
    /// </summary>
    public BindingEntry LockAndDeleteRecord(OptionalRecord request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new BindingEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new BindingEntry(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // The owner lookup runs for every call, including calls made with a caller scope,
            // because the owner id is also needed for the tree read and the event.
            TableException2 owner = GetStore().LoadNullableValue(request.GetNumber(), scope);
            if (owner.HasError())
            {
                ErrorInfo error = BuildErrorResult(owner);
                return new BindingEntry(error.GetCode(), error.GetMessage(), null);
            }

            // Stays -1 when the group has no owning record. That value then goes into the event.
            int ownerId = -1;
            if (owner.GetRecordId().HasValue)
            {
                ownerId = owner.GetRecordId().Value;
                // When an owner exists, its direction rights are checked even for administrators.
                // With no session the rights default to EditAndReady.
                EditMode2 rights = session == null ? EditMode2.EditAndReady : session.GetAccount().GetDirectionRights(owner.GetRecordId().Value);
                if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return new BindingEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else if (session != null && !session.GetAccount().IsAdministrator())
            {
                EditMode2 incomeRights = session.GetAccount().GetIncomeRights();
                EditMode2 expenseRights = session.GetAccount().GetExpenseRights();
                if (incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady && expenseRights != EditMode2.Edit && expenseRights != EditMode2.EditAndReady)
                {
                    return new BindingEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // This call does not take the GroupLock itself. It only confirms that this session
            // already holds it.
            if (session != null && !ContainsSession(new GroupLock(request.GetNumber()), session))
            {
                return new BindingEntry(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            // The tree read, the parent check and the update all run inside syncLock. Other code
            // that locks syncLock cannot change groups between the check and the write.
            TemplateGroupSaveError moved = null;
            lock (syncLock)
            {
                // ListRecords gets this call's scope, so it skips its own session and rights
                // checks and reuses this connection. Its priority is the owner id, which may be
                // null.
                DiagnosticReply tree = ListRecords(new PriorityMessage(request.GetRevision(), request.GetPayload(), owner.GetRecordId()), scope);
                // A failed tree read is passed through with its own result code and description.
                if (tree.GetMode() != ResultCode.Success)
                {
                    return new BindingEntry(tree.GetMode(), tree.GetDescription(), null);
                }

                if (!IsAllowedParent(tree.GetNodes(), request.GetOptionalNumber(), request.GetNumber()))
                {
                    return new BindingEntry(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                }

                moved = GetStore().UpdateItem(request, scope);
                if (moved.HasError())
                {
                    ErrorInfo error = BuildErrorResult(moved);
                    return new BindingEntry(error.GetCode(), error.GetMessage(), null);
                }
            }

            // The event names the group number and ownerId, which is -1 for a group with no owner.
            BroadcastToSessions(new FlagItem(EventKind.ExpenseBudget, ActionKind2.Change, true, request.GetNumber(), ownerId), request.GetRevision());
            return new BindingEntry(ResultCode.Success, null, moved.GetGroup());
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Creates a group through InsertItem and broadcasts a Create event under ExpenseBudget. When
    /// request.GetEndIndex() has a value, it serves as the owner for both the rights check and the
    /// event, and that check applies to administrators too. Otherwise a non-administrator needs
    /// edit rights on income or on expense.
    /// </summary>
    public ReferenceRecord3 GetRecordTotal(PackedRecord request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        // Assigned only inside the branch with no scope. A call made with the caller's scope
        // therefore sends -1 as the owner even when an end index is given.
        int ownerId = -1;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ReferenceRecord3(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (request.GetEndIndex().HasValue)
            {
                ownerId = request.GetEndIndex().Value;
                EditMode2 rights = session.GetAccount().GetDirectionRights(request.GetEndIndex().Value);
                if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return new ReferenceRecord3(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else if (!session.GetAccount().IsAdministrator())
            {
                EditMode2 incomeRights = session.GetAccount().GetIncomeRights();
                EditMode2 expenseRights = session.GetAccount().GetExpenseRights();
                // Refused only when neither income nor expense allows editing. Income EditAndReady
                // with expense None passes.
                if (incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady && expenseRights != EditMode2.Edit && expenseRights != EditMode2.EditAndReady)
                {
                    return new ReferenceRecord3(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new ReferenceRecord3(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            FailureResult2 created = GetStore().InsertItem(request, scope);
            if (created.HasError())
            {
                ErrorInfo error = BuildErrorResult(created);
                return new ReferenceRecord3(error.GetCode(), error.GetMessage(), null);
            }

            // The new group's id is read through GetError().GetValue(), and the same object is
            // returned to the caller.
            BroadcastToSessions(new FlagItem(EventKind.ExpenseBudget, ActionKind2.Create, true, created.GetError().GetValue(), ownerId), request.GetRevision());
            return new ReferenceRecord3(ResultCode.Success, null, created.GetError());
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Deletes a group through DeleteWithLog, in the same order as RemoveRecord: owner lookup
    /// through LoadNullableValue, rights, busy check, then a GroupLock on request.GetRevision10().
    /// GroupLock is the key type SaveRecord uses. On success an ExpenseBudget Delete event is sent.
    /// </summary>
    public SourceNode ArchiveRecord(VersionedBlobRecord2 request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        // Remains -1 for a group with no owner, and also when the owner lookup fails before it is
        // set.
        int ownerId = -1;
        GroupLock lockKey = new GroupLock(request.GetRevision10());
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new SourceNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new SourceNode(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            TableException2 owner = GetStore().LoadNullableValue(request.GetRevision10(), scope);
            if (owner.HasError())
            {
                ErrorInfo error = BuildErrorResult(owner);
                return new SourceNode(error.GetCode(), error.GetMessage(), null);
            }

            if (owner.GetRecordId().HasValue)
            {
                ownerId = owner.GetRecordId().Value;
                // With an owner, direction rights are checked even for administrators. With no
                // session they default to EditAndReady.
                EditMode2 rights = session == null ? EditMode2.EditAndReady : session.GetAccount().GetDirectionRights(owner.GetRecordId().Value);
                if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return new SourceNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else if (session != null && !session.GetAccount().IsAdministrator())
            {
                EditMode2 incomeRights = session.GetAccount().GetIncomeRights();
                EditMode2 expenseRights = session.GetAccount().GetExpenseRights();
                if (incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady && expenseRights != EditMode2.Edit && expenseRights != EditMode2.EditAndReady)
                {
                    return new SourceNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // A true result from HasSessions refuses the delete with RecordCanBeBusy before any
            // lock is attempted.
            if (HasSessions())
            {
                return new SourceNode(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new SourceNode(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            DeletedRecordException3 removed = GetStore().DeleteWithLog(request, scope);
            if (removed.HasError())
            {
                ErrorInfo error = BuildErrorResult(removed);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    // Only DeletedRecordHaveReferenced returns the record together with the list
                    // of what references it.
                    return new SourceNode(error.GetCode(), error.GetMessage(), removed.GetRecord(), removed.GetReferencedBy());
                }

                return new SourceNode(error.GetCode(), error.GetMessage(), null);
            }

            // The event carries the deleted id from the request, a true flag and ownerId.
            BroadcastToSessions(new FlagItem(EventKind.ExpenseBudget, ActionKind2.Delete, true, request.GetRevision10(), ownerId), request.GetRevision());
            return new SourceNode(ResultCode.Success, null, removed.GetRecord());
        }
        finally
        {
            if (!scopeGiven)
            {
                // When this call opened the connection, the GroupLock mapping for the key is
                // removed on the way out, so the delete's lock does not outlive the call.
                RemoveSessionMapping(lockKey, session);
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Reads filtered items and the group list, then returns them combined by BuildGroups. With a
    /// session, the request's IsFlagged and IsPinned flags are set from the caller's rights before
    /// the read. Administrators get both flags. A non-administrator with no limit gets IsPinned
    /// from income rights and IsFlagged from expense rights.
    /// </summary>
    public TableDefinition5 ExportRecords(LimitedRecord request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new TableDefinition5(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }

            // Both flags are reset first, so flags arriving in the request are replaced whenever a
            // session is present. With a caller scope they reach ReadFiltered as received.
            request.SetIsFlagged(false);
            request.SetIsPinned(false);
            if (!session.GetAccount().IsAdministrator())
            {
                // With a limit, a non-administrator passes on any direction rights other than
                // None, and both flags stay false.
                if (request.GetLimit().HasValue)
                {
                    EditMode2 rights = session.GetAccount().GetDirectionRights(request.GetLimit().Value);
                    if (rights == EditMode2.None)
                    {
                        return new TableDefinition5(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                    }
                }
                else
                {
                    // For example, income Edit with expense None gives IsPinned true and IsFlagged
                    // false. Both None leave both flags false and end in NoRightsForOperation.
                    if (session.GetAccount().GetIncomeRights() != EditMode2.None)
                    {
                        request.SetIsPinned(true);
                    }

                    if (session.GetAccount().GetExpenseRights() != EditMode2.None)
                    {
                        request.SetIsFlagged(true);
                    }

                    if (!request.GetIsFlagged() && !request.GetIsPinned())
                    {
                        return new TableDefinition5(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                    }
                }
            }
            else
            {
                request.SetIsPinned(true);
                request.SetIsFlagged(true);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new TableDefinition5(openError.GetCode(), openError.GetMessage(), null, null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            // ReadFiltered receives the request with the flags set above.
            ItemsServiceException items = GetStore().ReadFiltered(request, scope);
            if (items.HasError())
            {
                ErrorInfo error = BuildErrorResult(items);
                return new TableDefinition5(error.GetCode(), error.GetMessage(), null, null);
            }

            // The group list is read with the same revision, payload and limit. It goes straight
            // through ReadPagedList, so no tree is built here.
            TemplateGroupViewException groups = GetStore().ReadPagedList(new PriorityMessage(request.GetRevision(), request.GetPayload(), request.GetLimit()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new TableDefinition5(error.GetCode(), error.GetMessage(), null, null);
            }

            // The template groups and the items are combined by BuildGroups, and the response
            // takes the second array before the first.
            PagedResult<TreeNode3, ErrorDetail> paged = BuildGroups<TreeNode3, ErrorDetail>(groups.GetTemplateGroups(), items.GetItems(), null, null, null);
            return new TableDefinition5(ResultCode.Success, null, paged.GetSecondArray(), paged.GetFirstArray());
        }
        finally
        {
            if (!scopeGiven)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Takes a PrimaryNotice lock on request.GetIndex() and reads through ReadDetail, keeping the
    /// lock on success until ReleaseApproval drops it. Non-administrators are checked through the
    /// direction or pay direction that the store reports for the index.
    /// </summary>
    public SessionResult ApproveRecord(IndexedPayload request, ConnectionScope scope)
    {
        bool scopeGiven = true;
        UserSession session = null;
        PrimaryNotice lockKey = new PrimaryNotice(request.GetIndex());
        bool lockTaken = false;
        if (scope == null)
        {
            scopeGiven = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new SessionResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo openError = BuildErrorResult(opened);
                return new SessionResult(openError.GetCode(), openError.GetMessage(), null);
            }

            scope = opened.GetPayload();
        }

        try
        {
            if (session != null && !session.GetAccount().IsAdministrator())
            {
                // A direction id, when present, takes precedence. Otherwise Expenditure needs
                // expense edit rights, Receipts needs income edit rights, and any other pay
                // direction is refused whatever the account's rights.
                PayDirectionResult3 direction = GetStore().LoadCountAndLimit(request.GetIndex(), scope);
                if (direction.HasError())
                {
                    ErrorInfo error = BuildErrorResult(direction);
                    return new SessionResult(error.GetCode(), error.GetMessage(), null);
                }

                if (direction.GetDirectionId().HasValue)
                {
                    EditMode2 rights = session.GetAccount().GetDirectionRights(direction.GetDirectionId().Value);
                    if (rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                    {
                        return new SessionResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else if (direction.GetPayDirection() == FMAPayDirection.Expenditure)
                {
                    EditMode2 expenseRights = session.GetAccount().GetExpenseRights();
                    if (expenseRights != EditMode2.Edit && expenseRights != EditMode2.EditAndReady)
                    {
                        return new SessionResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else if (direction.GetPayDirection() == FMAPayDirection.Receipts)
                {
                    EditMode2 incomeRights = session.GetAccount().GetIncomeRights();
                    if (incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady)
                    {
                        return new SessionResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else
                {
                    return new SessionResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            UserSession holder = session == null ? null : AddOrGetSession(lockKey, session);
            if (holder != null)
            {
                return new SessionResult(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);
            }

            // Set once the lock is held, so a failed or throwing ReadDetail releases the lock in
            // finally.
            lockTaken = true;
            PaymentRegisterTemplateFault saved = GetStore().ReadDetail(request, scope);
            if (saved.HasError())
            {
                ErrorInfo error = BuildErrorResult(saved);
                return new SessionResult(error.GetCode(), error.GetMessage(), null);
            }

            // Cleared before returning success, so the PrimaryNotice lock stays with this session.
            lockTaken = false;
            return new SessionResult(ResultCode.Success, null, saved.GetRequest());
        }
        finally
        {
            if (!scopeGiven)
            {
                if (lockTaken)
                {
                    RemoveSessionMapping(lockKey, session);
                }

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Drops the PrimaryNotice lock that a successful ApproveRecord kept. No connection is opened,
    /// and Success is returned whenever the session is found.
    /// </summary>
    public KeyedTextEntry ReleaseApproval(IndexedPayload request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new PrimaryNotice(request.GetIndex()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
}
