/*
 * Implements request handlers for transaction documents, record relations and reports, each
 * returning a result object that carries a ResultCode, an optional message and a payload. Most
 * handlers share one shape: with no ConnectionScope they find the caller's session, check rights
 * and locks, open their own scope and close it in finally. With a scope passed in, those checks
 * are skipped, which lets SetRelation call LoadDependencies and PublishReport call CreateRecord
 * and UpdateRecords. Edit locks are kept in a session map keyed by PrimaryNotice, ShortSaltKey or
 * MaxSizeLimit2: LockRecord, UnlockRecord, ClaimRecord and ReleaseRecord take and release them
 * across requests, while SaveDocument, SetRelation and SubmitRequest require them to be held
 * already. Successful writes are announced through BroadcastToSessions.
 */
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Saves a transaction document. With s null it authenticates the caller, opens and closes its
    /// own scope, and requires the caller to already hold the lock on e.GetKey(). With a scope
    /// passed in, container stays null and the session, rights and lock checks are skipped.
    /// </summary>
    public ObjectRecord SaveDocument(BatchKey e, ConnectionScope s)
    {
        // externalTransaction records whether the scope came from the caller, and finally uses it
        // to decide whether this method closes s. itemId stays -1 unless the stored record has a
        // direction id, and it is sent in the broadcast either way.
        bool externalTransaction = true;
        UserSession container = null;
        int itemId = -1;
        if (s == null)
        {
            externalTransaction = false;
            // FindAuthorizedSession resolves the caller from the revision and payload in the
            // request. A null result ends the call with UserNotConnected before any scope is
            // opened, so there is nothing to close.
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new ObjectRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            // The scope is opened only after authentication succeeds. The false argument matches
            // every other handler except PublishReport, which passes true and later commits or
            // rolls back.
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new ObjectRecord(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // LoadCountAndLimit reads the stored record's direction id and pay direction by key,
            // so the rights below are judged from the saved record, not from fields of the
            // incoming document.
            PayDirectionResult3 sar = GetStore().LoadCountAndLimit(e.GetKey(), s);
            if (sar.HasError())
            {
                ErrorInfo se = BuildErrorResult(sar);
                return new ObjectRecord(se.GetCode(), se.GetMessage(), null);
            }
            int? aix = sar.GetDirectionId();
            if (aix != null)
            {
                // itemId goes into the broadcast FlagItem at the end. For a record without a
                // direction it keeps -1.
                itemId = sar.GetDirectionId().Value;
                // container is null with a caller-supplied scope, which skips the rights checks.
                EditMode2 mode = container == null ? EditMode2.Edit : container.GetAccount().GetDirectionRights(sar.GetDirectionId().Value);
                // Only Edit and EditAndReady permit the write; every other mode returns
                // NoRightsForOperation.
                if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
                {
                    return new ObjectRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else
            {
                // Without a direction id, users with GetCanEditAll skip the check. Otherwise
                // Expenditure is judged by expense rights, Receipts by income rights, and any
                // other pay direction is refused outright.
                if (container != null && !container.GetAccount().GetCanEditAll())
                {
                    if (sar.GetPayDirection() == FMAPayDirection.Expenditure)
                    {
                        EditMode2 tmp = container.GetAccount().GetExpenseRights();
                        if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                        {
                            return new ObjectRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                        }
                    }
                    else if (sar.GetPayDirection() == FMAPayDirection.Receipts)
                    {
                        EditMode2 tmp = container.GetAccount().GetIncomeRights();
                        if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                        {
                            return new ObjectRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                        }
                    }
                    else
                    {
                        return new ObjectRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
            }
            // The PrimaryNotice lock on this key is only checked here, never taken. Because the
            // check follows the rights checks, a user lacking rights gets NoRightsForOperation
            // rather than NoLockError.
            if (container != null && !ContainsSession(new PrimaryNotice(e.GetKey()), container))
            {
                return new ObjectRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            // UpdateLink writes the document, and its payload becomes the success payload.
            ErrorResult3 actr = GetStore().UpdateLink(e, s);
            if (actr.HasError())
            {
                ErrorInfo se = BuildErrorResult(actr);
                return new ObjectRecord(se.GetCode(), se.GetMessage(), null);
            }
            // The Add event carries the document key and itemId and is scoped by the request
            // revision. It is sent only after the write succeeded.
            BroadcastToSessions(new FlagItem(EventKind.TransactionManagement, ActionKind2.Add, false, e.GetKey(), itemId), e.GetRevision());
            return new ObjectRecord(ResultCode.Success, null, actr.GetPayload());
        }
        finally
        {
            // Every exit closes the scope, including the early returns from the rights and lock
            // checks, but only when this method opened it.
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Writes a transaction document through InsertLink. Unlike SaveDocument, rights are checked
    /// before the scope is opened and are taken from the request itself (its optional limit and
    /// index), and no lock is required.
    /// </summary>
    public UpdateResult2 ReadRecord(DetailedRecord4 e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        int itemId = -1;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new UpdateResult2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            // A present optional limit is treated as the direction id. It picks the rights and
            // also becomes itemId; for example, limit 7 checks GetDirectionRights(7) and
            // broadcasts itemId 7.
            int? aix = e.GetOptionalLimit();
            if (aix != null)
            {
                itemId = e.GetOptionalLimit().Value;
                EditMode2 mode = container.GetAccount().GetDirectionRights(e.GetOptionalLimit().Value);
                if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
                {
                    return new UpdateResult2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else if (!container.GetAccount().GetCanEditAll())
            {
                // GetIndex is converted to a pay direction. As in SaveDocument, Expenditure maps
                // to expense rights, Receipts maps to income rights, and any other value is
                // refused.
                if (PayDirectionConverter.ToPayDirection(e.GetIndex()) == FMAPayDirection.Expenditure)
                {
                    EditMode2 tmp = container.GetAccount().GetExpenseRights();
                    if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                    {
                        return new UpdateResult2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else if (PayDirectionConverter.ToPayDirection(e.GetIndex()) == FMAPayDirection.Receipts)
                {
                    EditMode2 tmp = container.GetAccount().GetIncomeRights();
                    if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                    {
                        return new UpdateResult2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else
                {
                    return new UpdateResult2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // The scope opens only after all checks pass, so a rejected request never reaches the
            // store.
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new UpdateResult2(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // InsertLink returns the saved record. The Edit event uses that record's own index,
            // not a request field.
            ResponseError ebtr = GetStore().InsertLink(e, s);
            if (ebtr.HasError())
            {
                ErrorInfo se = BuildErrorResult(ebtr);
                return new UpdateResult2(se.GetCode(), se.GetMessage(), null);
            }
            BroadcastToSessions(new FlagItem(EventKind.TransactionManagement, ActionKind2.Edit, false, ebtr.GetPayload().GetIndex(), itemId), e.GetRevision());
            return new UpdateResult2(ResultCode.Success, null, ebtr.GetPayload());
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Deletes a transaction document under a PrimaryNotice lock that it takes and releases within
    /// this one call.
    /// </summary>
    public ValueTextRecord DeleteDocument(VersionedChunk e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        int itemId = -1;
        // The key is built once, so the same PrimaryNotice is used both to take the lock and to
        // remove it in finally.
        PrimaryNotice notice = new PrimaryNotice(e.GetVersion());
        // needUnlock turns true only after AddOrGetSession grants the lock. Early returns before
        // that point therefore never remove a lock held by another session.
        bool needUnlock = false;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new ValueTextRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new ValueTextRecord(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // The rights check mirrors SaveDocument and reads the stored record's direction by
            // version.
            PayDirectionResult3 sr = GetStore().LoadCountAndLimit(e.GetVersion(), s);
            if (sr.HasError())
            {
                ErrorInfo se = BuildErrorResult(sr);
                return new ValueTextRecord(se.GetCode(), se.GetMessage(), null);
            }
            int? aix = sr.GetDirectionId();
            if (aix != null)
            {
                itemId = sr.GetDirectionId().Value;
                // container is null with a caller-supplied scope, which skips the rights checks.
                EditMode2 mode = container == null ? EditMode2.Edit : container.GetAccount().GetDirectionRights(sr.GetDirectionId().Value);
                if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
                {
                    return new ValueTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else
            {
                if (container != null && !container.GetAccount().GetCanEditAll())
                {
                    if (sr.GetPayDirection() == FMAPayDirection.Expenditure)
                    {
                        EditMode2 tmp = container.GetAccount().GetExpenseRights();
                        if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                        {
                            return new ValueTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                        }
                    }
                    else if (sr.GetPayDirection() == FMAPayDirection.Receipts)
                    {
                        EditMode2 tmp = container.GetAccount().GetIncomeRights();
                        if (tmp != EditMode2.Edit && tmp != EditMode2.EditAndReady)
                        {
                            return new ValueTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                        }
                    }
                    else
                    {
                        return new ValueTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
            }
            // If HasSessions reports true, the delete is refused with RecordCanBeBusy before any
            // lock is attempted.
            if (HasSessions())
            {
                return new ValueTextRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            // AddOrGetSession returns null when it records this session as the holder. Otherwise
            // it returns the session already holding the key, and that session's full name fills
            // the RecordBlocked message.
            UserSession blockingUser = AddOrGetSession(notice, container);
            if (blockingUser != null)
            {
                return new ValueTextRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingUser.GetAccount().GetFullName()), null);
            }
            else
            {
                needUnlock = true;
                TemplateDeleteError dair = GetStore().DeleteLink(e, s);
                if (dair.HasError())
                {
                    ErrorInfo se = BuildErrorResult(dair);
                    // When the store refuses because other data refers to the record, the template
                    // and reference from the store result are returned together with the error.
                    // Other errors carry no payload.
                    if (se.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                    {
                        return new ValueTextRecord(se.GetCode(), se.GetMessage(), dair.GetTemplate(), dair.GetReference());
                    }
                    else
                    {
                        return new ValueTextRecord(se.GetCode(), se.GetMessage(), null);
                    }
                }
                // The Delete event carries the version used as the lock key, together with itemId.
                BroadcastToSessions(new FlagItem(EventKind.TransactionManagement, ActionKind2.Delete, false, e.GetVersion(), itemId), e.GetRevision());
                return new ValueTextRecord(ResultCode.Success, null, dair.GetTemplate());
            }
        }
        finally
        {
            // Unlocking happens before the scope closes, on both paths: with a caller-supplied
            // scope the lock was taken for the null container.
            if (needUnlock)
            {
                RemoveSessionMapping(notice, container);
            }
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Reads the folder list and returns it as a tree. When called with a scope, as SetRelation
    /// does, it skips the session and view-mode checks and leaves the scope open.
    /// </summary>
    public LoadResult LoadDependencies(SelectableRecord e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new LoadResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            // Users without edit-all rights are refused only when their view mode is Node; every
            // other view mode may read.
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() == ViewMode.Node)
                {
                    return new LoadResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new LoadResult(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // The forceRefresh field is written into the request on every call, replacing whatever
            // the caller had set.
            e.SetIsSelected(forceRefresh);
            ListResult2 gdrr = GetStore().ReadList(e, s);
            if (gdrr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gdrr);
                return new LoadResult(se.GetCode(), se.GetMessage(), null);
            }
            FolderNode[] list = gdrr.GetItems();
            // BuildTree turns the array read by ReadList into the tree form that is returned on
            // success.
            list = BuildTree<FolderNode>(list);
            return new LoadResult(ResultCode.Success, null, list);
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Takes an edit lock on a record, keyed by ShortSaltKey, and returns the record's options.
    /// After success the lock outlives the call: SetRelation requires it, and UnlockRecord removes
    /// it.
    /// </summary>
    public StreamResult LockRecord(OrdinalMessage e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        ShortSaltKey key = new ShortSaltKey(e.GetOrdinal());
        bool needUnlock = false;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new StreamResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            // Users without edit-all rights need view mode Edit to take the lock.
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new StreamResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // The lock is taken before the scope opens. A failure to open the scope releases it
            // again before returning; needUnlock covers the failures inside the try block.
            UserSession blockingUser = AddOrGetSession(key, container);
            // A non-null result is the session already holding the key. Nothing was added in that
            // case, so the RecordBlocked return removes nothing.
            if (blockingUser != null)
            {
                return new StreamResult(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingUser.GetAccount().GetFullName()), null);
            }
            needUnlock = true;
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                RemoveSessionMapping(key, container);
                return new StreamResult(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            DetailResult2 arr = GetStore().ReadDetailRow(e, s);
            if (arr.HasError())
            {
                ErrorInfo se = BuildErrorResult(arr);
                return new StreamResult(se.GetCode(), se.GetMessage(), null);
            }
            // A hidden record is rejected with InvalidResponse. needUnlock is still true at that
            // point, so finally drops the lock that was just taken.
            if (arr.GetOptions().GetIsHidden())
            {
                return new StreamResult(ResultCode.InvalidResponse, LocalizedStrings.LocalizedString016(), null);
            }
            // Clearing needUnlock on success is what keeps the lock in place after finally runs.
            needUnlock = false;
            return new StreamResult(ResultCode.Success, null, arr.GetOptions());
        }
        finally
        {
            if (!externalTransaction)
            {
                // Unlocking is nested under externalTransaction because no lock is taken when the
                // caller supplies the scope.
                if (needUnlock)
                {
                    RemoveSessionMapping(key, container);
                }
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Releases the ShortSaltKey lock that LockRecord took. It needs only an authenticated session
    /// and no scope, and it returns Success without looking at any result from
    /// RemoveSessionMapping.
    /// </summary>
    public KeyedTextEntry UnlockRecord(OrdinalMessage e)
    {
        UserSession container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (container == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new ShortSaltKey(e.GetOrdinal()), container);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    /// <summary>
    /// Changes a record's parent, given by GetLimit. The caller must hold the LockRecord lock on
    /// the record, and a parent that would create a cycle is refused.
    /// </summary>
    public ValueReference SetRelation(ModelPacket e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new ValueReference(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new ValueReference(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // The ShortSaltKey for e.GetNumber() must already belong to this session; it is
            // checked here, not taken.
            if (!ContainsSession(new ShortSaltKey(e.GetNumber()), container))
            {
                return new ValueReference(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new ValueReference(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            TagUpdateResult2 asr = null;
            // syncRoot serialises the reread, the cycle check and the update, so two SetRelation
            // calls cannot both pass the check against a tree the other is changing. Returning
            // from inside the block releases the lock.
            lock (syncRoot)
            {
                // The record is reread inside the lock, and a hidden record is refused with
                // InvalidResponse, just as in LockRecord.
                DetailResult2 fr = GetStore().ReadDetailRow(new OrdinalMessage(e.GetRevision(), e.GetPayload(), e.GetNumber()), s);
                if (fr.HasError())
                {
                    ErrorInfo se = BuildErrorResult(fr);
                    return new ValueReference(se.GetCode(), se.GetMessage(), null);
                }
                if (fr.GetOptions().GetIsHidden())
                {
                    return new ValueReference(ResultCode.InvalidResponse, LocalizedStrings.LocalizedString016(), null);
                }
                SelectableRecord ai = new SelectableRecord(e.GetRevision(), e.GetPayload());
                ai.SetIsSelected(forceRefresh);
                // LoadDependencies receives this method's scope, so it skips its own session
                // checks and does not close s. Its error code and description are passed through
                // unchanged.
                LoadResult dependencies = LoadDependencies(ai, s);
                if (dependencies.GetMode() != ResultCode.Success)
                {
                    return new ValueReference(dependencies.GetMode(), dependencies.GetDescription(), null);
                }
                // IsAllowedParent gets the folder tree, the requested parent and the record's own
                // number. A false answer is reported as RecursiveDependencyFound.
                if (!IsAllowedParent(dependencies.GetFolders(), e.GetLimit(), e.GetNumber()))
                {
                    return new ValueReference(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                }
                asr = GetStore().UpdateTag(e, s);
                if (asr.HasError())
                {
                    ErrorInfo se = BuildErrorResult(asr);
                    return new ValueReference(se.GetCode(), se.GetMessage(), null);
                }
            }
            // The broadcast is sent after syncRoot is released, as an Add event with the flag true
            // and the record number.
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Add, true, e.GetNumber()), e.GetRevision());
            return new ValueReference(ResultCode.Success, null, asr.GetResult());
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Inserts through InsertTag after the session and Edit view-mode checks. No lock is required,
    /// and the id of the returned owner is broadcast as an Edit event.
    /// </summary>
    public QueryReply ConfirmRecord(NamedBlobEntry e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new QueryReply(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new QueryReply(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new QueryReply(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // forceRefresh is copied into the request's locked flag before the insert.
            e.SetLocked(forceRefresh);
            global::ExecutionResult efdr = GetStore().InsertTag(e, s);
            if (efdr.HasError())
            {
                ErrorInfo se = BuildErrorResult(efdr);
                return new QueryReply(se.GetCode(), se.GetMessage(), null);
            }
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Edit, true, efdr.GetOwner().GetId()), e.GetRevision());
            return new QueryReply(ResultCode.Success, null, efdr.GetOwner());
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Deletes a record under a ShortSaltKey lock that it takes itself. When it opened the scope,
    /// finally removes that lock whether the delete succeeded or not.
    /// </summary>
    public ItemResponse RemoveRecord(ListRequest2 e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        ShortSaltKey key = new ShortSaltKey(e.GetListId());
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new ItemResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new ItemResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // As in DeleteDocument, a true HasSessions refuses the delete before any lock is
            // taken.
            if (HasSessions())
            {
                return new ItemResponse(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            UserSession blockingUser = AddOrGetSession(key, container);
            if (blockingUser != null)
            {
                return new ItemResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingUser.GetAccount().GetFullName()), null);
            }
            // This failure happens before the try block, so the lock granted just above has to be
            // removed here by hand.
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                RemoveSessionMapping(key, container);
                return new ItemResponse(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            DeleteReferenceException dar = GetStore().DeleteTag(e, s);
            if (dar.HasError())
            {
                ErrorInfo se = BuildErrorResult(dar);
                // A refusal caused by referencing data returns the payload and the referenced
                // name. Every other error returns no payload.
                if (se.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new ItemResponse(se.GetCode(), se.GetMessage(), dar.GetPayload(), dar.GetReferencedName());
                }
                else
                {
                    return new ItemResponse(se.GetCode(), se.GetMessage(), null);
                }
            }
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Delete, true, e.GetListId()), e.GetRevision());
            return new ItemResponse(ResultCode.Success, null, dar.GetPayload());
        }
        finally
        {
            // No needUnlock flag is needed here: reaching the try block with an own scope means
            // the lock was granted, and with a caller-supplied scope none was taken.
            if (!externalTransaction)
            {
                RemoveSessionMapping(key, container);
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Reads all rows with SelectAll and the folder list with ReadList in one scope, then groups
    /// the rows under the folders with BuildGroups. Beyond an authenticated session, no rights are
    /// checked.
    /// </summary>
    public TableDefinition LoadAttachments(FlaggedRecord2 e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new TableDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new TableDefinition(se.GetCode(), se.GetMessage(), null, null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            // forceRefresh is applied to both the row query and the folder query, so both reads
            // use the same setting.
            e.SetFlagged(forceRefresh);
            TableReportResult tr = GetStore().SelectAll(e, s);
            if (tr.HasError())
            {
                ErrorInfo se = BuildErrorResult(tr);
                return new TableDefinition(se.GetCode(), se.GetMessage(), null, null);
            }
            SelectableRecord ai = new SelectableRecord(e.GetRevision(), e.GetPayload());
            ai.SetIsSelected(forceRefresh);
            ListResult2 gdrr = GetStore().ReadList(ai, s);
            if (gdrr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gdrr);
                return new TableDefinition(se.GetCode(), se.GetMessage(), null, null);
            }
            // BuildGroups receives the folders and rows, with its three remaining arguments null.
            // Its second array fills the first result slot of TableDefinition and its first array
            // fills the second.
            PagedResult<FolderNode, ProfileEntry> groups = BuildGroups<FolderNode, ProfileEntry>(gdrr.GetItems(), tr.GetRows(), null, null, null);
            return new TableDefinition(ResultCode.Success, null, groups.GetSecondArray(), groups.GetFirstArray());
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Takes the MaxSizeLimit2 lock on a report and returns the report for editing. As with
    /// LockRecord, the lock survives a successful call: SubmitRequest requires it, and
    /// ReleaseRecord removes it.
    /// </summary>
    public ComplexResult ClaimRecord(SequencedRecord e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        MaxSizeLimit2 key = new MaxSizeLimit2(e.GetSequence());
        bool needUnlock = false;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new ComplexResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new ComplexResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // Unlike DeleteDocument, RemoveRecord and ArchiveRecord, no HasSessions check comes
            // before this lock is taken.
            UserSession blockingUser = AddOrGetSession(key, container);
            if (blockingUser != null)
            {
                return new ComplexResult(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingUser.GetAccount().GetFullName()), null);
            }
            needUnlock = true;
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                RemoveSessionMapping(key, container);
                return new ComplexResult(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            ReportEditFailure arr = GetStore().EditReport(e, s);
            if (arr.HasError())
            {
                ErrorInfo se = BuildErrorResult(arr);
                return new ComplexResult(se.GetCode(), se.GetMessage(), null);
            }
            // Success clears needUnlock, leaving the report locked for this session. A store error
            // leaves it set, so finally releases the lock.
            needUnlock = false;
            return new ComplexResult(ResultCode.Success, null, arr.GetReport());
        }
        finally
        {
            if (!externalTransaction)
            {
                if (needUnlock)
                {
                    RemoveSessionMapping(key, container);
                }
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Counterpart of ClaimRecord: after authentication it removes the MaxSizeLimit2 lock for the
    /// sequence and returns Success.
    /// </summary>
    public KeyedTextEntry ReleaseRecord(SequencedRecord e)
    {
        UserSession container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
        if (container == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new MaxSizeLimit2(e.GetSequence()), container);
        return new KeyedTextEntry(ResultCode.Success, null);
    }
    /// <summary>
    /// Updates a report that the caller has locked through ClaimRecord, but only while the stored
    /// report's GetIsEditable is false.
    /// </summary>
    public StatusResult SubmitRequest(TransferRequest3 e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new StatusResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new StatusResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // The lock is checked, not taken, using the same MaxSizeLimit2 key type that
            // ClaimRecord adds.
            if (!ContainsSession(new MaxSizeLimit2(e.GetReportId()), container))
            {
                return new StatusResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new StatusResult(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            ReportEditRequest fr = GetStore().ReadReport(e.GetReportId(), s);
            if (fr.HasError())
            {
                ErrorInfo se = BuildErrorResult(fr);
                return new StatusResult(se.GetCode(), se.GetMessage(), null);
            }
            // A report whose GetIsEditable is true is refused with InvalidRequest; UpdateRecord
            // runs only when it is false.
            if (fr.GetIsEditable())
            {
                return new StatusResult(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString015(), null);
            }
            ReportError asr = GetStore().UpdateRecord(e, s);
            if (asr.HasError())
            {
                ErrorInfo se = BuildErrorResult(asr);
                return new StatusResult(se.GetCode(), se.GetMessage(), null);
            }
            // The Add event uses the flag false and the report id, unlike the true flag used by
            // the relation handlers.
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Add, false, e.GetReportId()), e.GetRevision());
            return new StatusResult(ResultCode.Success, null, asr.GetReport());
        }
        finally
        {
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Creates a report and its initial layout in one store transaction. The layout is either
    /// copied from a template or built as a default table with three columns, and the whole
    /// transaction is then committed.
    /// </summary>
    public TargetedMessage PublishReport(ConfigRequest2 e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        // committed becomes true only after CommitTransaction succeeds. Until then, finally rolls
        // back, whether the scope is this method's own or the caller's.
        bool committed = false;
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new TargetedMessage(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new TargetedMessage(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            // This is the only OpenConnection call in these handlers with true, and this is the
            // only method that commits or rolls back.
            PayloadFault gstr = GetStore().OpenConnection(true);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            e.SetForceRefresh(forceRefresh);
            // InsertRecord creates the report row. Its row index is the id the layout or default
            // table is attached to, and the id that is broadcast.
            ReportInsertError arr = GetStore().InsertRecord(e, s);
            if (arr.HasError())
            {
                ErrorInfo se = BuildErrorResult(arr);
                return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
            }
            int? templateId = e.GetTemplateId();
            if (templateId != null)
            {
                // CreateRecord and UpdateRecords receive this method's scope s. If either returns
                // an error, this method returns early, and because committed is still false,
                // finally rolls back, including the inserted report row.
                ReportPackage template = CreateRecord(new AccessCheckRequest(e.GetRevision(), e.GetPayload(), e.GetTemplateId().Value, false, false), s);
                if (template.GetMode() != ResultCode.Success)
                {
                    return new TargetedMessage(template.GetMode(), template.GetDescription(), null);
                }
                // The definition takes the new row index and the request's name, title and
                // description. Every other setting is copied from the template, with forceRefresh
                // as the last argument.
                ReportDefinition definition = new ReportDefinition(arr.GetRecord().GetRowIndex(), e.GetName(), e.GetTitle(), null, e.GetDescription(),
                    template.GetSettings().GetDefaultRule(), template.GetSettings().GetActiveRule(), template.GetSettings().GetFallbackRule(),
                    template.GetSettings().GetOverrideRule(), template.GetSettings().GetExtraRule(), template.GetSettings().GetBlocks(),
                    template.GetSettings().GetEntries(), template.GetSettings().GetIndexes(), template.GetSettings().GetOffsets(),
                    template.GetSettings().GetLengths(), template.GetSettings().GetWidths(), template.GetSettings().GetHeights(),
                    template.GetSettings().GetFlags(), template.GetSettings().GetMarks(), template.GetSettings().GetOrders(),
                    template.GetSettings().GetSizes(), template.GetSettings().GetCounts(), template.GetSettings().GetOwnerRule(),
                    template.GetSettings().GetKeys(), template.GetSettings().GetGroups(), template.GetSettings().GetPrimaryLevel(),
                    template.GetSettings().GetSecondaryLevel(), template.GetSettings().GetStatus(), template.GetSettings().GetMode(),
                    template.GetSettings().GetTags(), template.GetSettings().GetWeights(), template.GetSettings().GetReferenceRule(), forceRefresh);
                ScalarNode layout = UpdateRecords(new ReportLayoutRecord(e.GetRevision(), e.GetPayload(), definition), s);
                if (layout.GetMode() != ResultCode.Success)
                {
                    return new TargetedMessage(layout.GetMode(), layout.GetDescription(), null);
                }
            }
            else
            {
                // Without a template, a table with a monthly period is inserted for the new
                // report. Three columns are then added to it: MonthPlan with both flags false, and
                // Fact and YearPlan with both flags true. The first failing insert returns, and
                // the rollback undoes the earlier ones.
                ErrorCodeException table = GetStore().InsertPairAndGetId(LocalizedStrings.LocalizedString150(), arr.GetRecord().GetRowIndex(), ColumnInfo.ToPeriodValue(PeriodType.Month), s);
                if (table.HasError())
                {
                    ErrorInfo se = BuildErrorResult(table);
                    return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
                }
                ErrorCodeException column = GetStore().InsertReportColumnAndGetId(LocalizedStrings.LocalizedString151(), table.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.MonthPlan), false, false, ReportColumnSegmentationType.NoSegmentation, s);
                if (column.HasError())
                {
                    ErrorInfo se = BuildErrorResult(column);
                    return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
                }
                column = GetStore().InsertReportColumnAndGetId(LocalizedStrings.LocalizedString149(), table.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.Fact), true, true, ReportColumnSegmentationType.NoSegmentation, s);
                if (column.HasError())
                {
                    ErrorInfo se = BuildErrorResult(column);
                    return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
                }
                column = GetStore().InsertReportColumnAndGetId(LocalizedStrings.LocalizedString152(), table.GetId(), ReportColumnInfo.ToColumnTypeValue(ReportColumnType.YearPlan), true, true, ReportColumnSegmentationType.NoSegmentation, s);
                if (column.HasError())
                {
                    ErrorInfo se = BuildErrorResult(column);
                    return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
                }
            }
            // The commit comes last, so nothing is kept unless the report and its layout or table
            // were all written.
            TableException commit = GetStore().CommitTransaction(s);
            if (commit.HasError())
            {
                ErrorInfo se = BuildErrorResult(commit);
                return new TargetedMessage(se.GetCode(), se.GetMessage(), null);
            }
            committed = true;
            // The Edit event is sent only after the commit, carrying the new row index.
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Edit, false, arr.GetRecord().GetRowIndex()), e.GetRevision());
            return new TargetedMessage(ResultCode.Success, null, arr.GetRecord());
        }
        finally
        {
            // The rollback runs on every early return. With a caller-supplied scope it acts on
            // that scope before control goes back to the caller.
            if (!committed)
            {
                GetStore().RollbackTransaction(s);
            }
            if (!externalTransaction)
            {
                GetStore().CloseConnection(s);
            }
        }
    }
    /// <summary>
    /// Deletes a report under its MaxSizeLimit2 lock, which is taken here after the HasSessions
    /// check. The store delete runs only when the stored report's GetIsEditable is false.
    /// </summary>
    public TargetNode ArchiveRecord(ChunkRecord e, ConnectionScope s)
    {
        bool externalTransaction = true;
        UserSession container = null;
        MaxSizeLimit2 key = new MaxSizeLimit2(e.GetChunkIndex());
        if (s == null)
        {
            externalTransaction = false;
            container = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (container == null)
            {
                return new TargetNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            if (!container.GetAccount().GetCanEditAll())
            {
                if (container.GetAccount().GetViewMode() != ViewMode.Edit)
                {
                    return new TargetNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            if (HasSessions())
            {
                return new TargetNode(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }
            UserSession blockingUser = AddOrGetSession(key, container);
            if (blockingUser != null)
            {
                return new TargetNode(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), blockingUser.GetAccount().GetFullName()), null);
            }
            PayloadFault gstr = GetStore().OpenConnection(false);
            if (gstr.HasError())
            {
                ErrorInfo se = BuildErrorResult(gstr);
                RemoveSessionMapping(key, container);
                return new TargetNode(se.GetCode(), se.GetMessage(), null);
            }
            s = gstr.GetPayload();
        }
        try
        {
            ReportEditRequest fr = GetStore().ReadReport(e.GetChunkIndex(), s);
            if (fr.HasError())
            {
                ErrorInfo se = BuildErrorResult(fr);
                return new TargetNode(se.GetCode(), se.GetMessage(), null);
            }
            // This is the same GetIsEditable gate as in SubmitRequest, with its own message.
            if (fr.GetIsEditable())
            {
                return new TargetNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString014(), null);
            }
            DeleteResult2 dar = GetStore().DeleteRecord(e, s);
            if (dar.HasError())
            {
                ErrorInfo se = BuildErrorResult(dar);
                // A refusal caused by referencing data returns the payload and the referenced
                // name. Every other error returns no payload.
                if (se.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new TargetNode(se.GetCode(), se.GetMessage(), dar.GetPayload(), dar.GetReferencedName());
                }
                else
                {
                    return new TargetNode(se.GetCode(), se.GetMessage(), null);
                }
            }
            BroadcastToSessions(new AuditEntry2(EventKind.ReportManagement, ActionKind2.Delete, false, e.GetChunkIndex()), e.GetRevision());
            return new TargetNode(ResultCode.Success, null, dar.GetPayload());
        }
        finally
        {
            if (!externalTransaction)
            {
                // The lock is removed unconditionally, as in RemoveRecord, because reaching the
                // try block with an own scope means it was granted.
                RemoveSessionMapping(key, container);
                GetStore().CloseConnection(s);
            }
        }
    }
}
