internal sealed partial class RecordService {

    /// <summary>
    /// Reads one entity detail through the store. A session caller also takes a lock keyed by the
    /// request index and keeps it only when the read succeeds; ChangeRecord then requires that lock
    /// and RemoveRecord releases it. When actionsLogger is supplied, the method skips the session
    /// lookup, the rights check and the lock, and leaves the connection open for the caller to
    /// close.
    /// </summary>
    public ExtendedRecord4 AddRecord(IndexedChunkBlob e, ConnectionScope actionsLogger)
    {
        // isHotUser stays true only when the caller hands in its own connection. The finally block
        // reads it to decide whether this method owns cleanup of the lock and the connection.
        bool isHotUser = true;

        UserSession context = null;
        // The key is built before the branch so that the lock step and the finally block use the
        // same key value.
        LongCommandTimeout lockKey = new LongCommandTimeout(e.GetIndex());

        // needLogAction is true only between taking the lock and a successful read. While it is
        // true, the finally block releases the lock so that a failed read leaves no lock behind.
        bool needLogAction = false;
        if (actionsLogger == null) {
            isHotUser = false;
            // The session is looked up from the request's revision and payload. A null result ends
            // the call before any lock or connection is acquired.
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ExtendedRecord4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // Only administrators or superusers pass. Every other account gets
            // NoRightsForOperation, still before any lock is taken.
            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().IsSuperUser()) {
                return new ExtendedRecord4(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // A non-null result from AddOrGetSession is treated as the current holder of the key.
            // The request is refused, and that holder's login is formatted into the message.
            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new ExtendedRecord4(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            needLogAction = true;
            // A connection failure happens before the try block, so the finally block will not
            // run. The lock taken just above has to be released here by hand.
            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                RemoveSessionMapping(lockKey, context);
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ExtendedRecord4(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var openRegResult = GetStore().SelectEntityDetail(e, actionsLogger);
            if (openRegResult.HasError()) {
                var exceptionInfo = BuildErrorResult(openRegResult);
                return new ExtendedRecord4(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // Clearing the flag on success keeps the lock registered for this session after the
            // method returns. It stays until RemoveRecord releases it.
            needLogAction = false;
            return new ExtendedRecord4(ResultCode.Success, null, openRegResult.GetPayload());
        }
        finally {
            // Both the lock release and the connection close apply only when this method opened
            // the connection itself. A caller-supplied connection is never closed here.
            if (!isHotUser) {
                if (needLogAction) {
                    RemoveSessionMapping(lockKey, context);
                }
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Releases the lock that AddRecord took, keyed by the same request index. The only check is
    /// that the session exists; the result is Success after the release call whatever the mapping
    /// held.
    /// </summary>
    public KeyedTextEntry RemoveRecord(IndexedChunkBlob e)
    {
        UserSession context;
        if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new LongCommandTimeout(e.GetIndex()), context);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Updates an entity detail. It neither takes nor releases a lock, but a session caller must
    /// already hold the LongCommandTimeout lock for the file container id, as AddRecord leaves it.
    /// On success, an Edit event is broadcast and the contractor from the store result is returned.
    /// </summary>
    public PayloadRecord ChangeRecord(LogRequest e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new PayloadRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().IsSuperUser()) {
                return new PayloadRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // If the lock is missing for this session, the call is refused with NoLockError before
            // any connection is opened.
            if (!ContainsSession(new LongCommandTimeout(e.GetFileContainerId()), context)) {
                return new PayloadRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            // No lock was taken in this method, so a connection failure needs no release before
            // returning.
            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new PayloadRecord(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getFileContainerResult = GetStore().UpdateEntityDetail(e, actionsLogger);
            if (getFileContainerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getFileContainerResult);
                return new PayloadRecord(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // The broadcast runs only after the store reports success. It also runs for callers
            // that supplied their own connection, and it carries the container id from the
            // request.
            BroadcastToSessions(new AuditEntry2(EventKind.AsocList, ActionKind2.Edit,
                false, e.GetFileContainerId()), e.GetRevision());
            return new PayloadRecord(ResultCode.Success, null, getFileContainerResult.GetContractor());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Asks the store for an entity detail through InsertEntityDetail, with the same
    /// administrator-or-superuser rule as AddRecord but no lock. On success it broadcasts a View
    /// event and returns the contractor from the store result.
    /// </summary>
    public AmountRecord2 ReadRecord(ExtendedRecord5 e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new AmountRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().IsSuperUser()) {
                return new AmountRecord2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new AmountRecord2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getBinaryDataResult = GetStore().InsertEntityDetail(e, actionsLogger);
            if (getBinaryDataResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getBinaryDataResult);
                return new AmountRecord2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // The broadcast id is the key of the contractor returned by the store, not a value
            // taken from the request.
            BroadcastToSessions(new AuditEntry2(EventKind.AsocList, ActionKind2.View,
                false, getBinaryDataResult.GetContractor().GetKey()), e.GetRevision());
            return new AmountRecord2(ResultCode.Success, null, getBinaryDataResult.GetContractor());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Removes an entity detail under a lock that lasts one call. A session caller takes the lock
    /// keyed by the request index, and the finally block releases it whatever the outcome. When the
    /// store reports referencing records, their details are handed back.
    /// </summary>
    public CalibrationResponse DeleteRecord(IndexedPayload2 e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;
        LongCommandTimeout lockKey = new LongCommandTimeout(e.GetIndex());

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new CalibrationResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().IsSuperUser()) {
                return new CalibrationResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // When HasSessions reports true, the delete is refused with RecordCanBeBusy before any
            // lock is taken, so nothing needs releasing.
            if (HasSessions()) {
                return new CalibrationResponse(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            // If another session already holds the key, the method returns before the try block.
            // The finally block therefore never releases a lock owned by someone else.
            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new CalibrationResponse(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                // This return is outside the try block, so the freshly taken lock is released
                // explicitly before it.
                RemoveSessionMapping(lockKey, context);
                return new CalibrationResponse(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var deleteResult = GetStore().RemoveEntityDetail(e, actionsLogger);
            if (deleteResult.HasError()) {
                var exceptionInfo = BuildErrorResult(deleteResult);
                // Only DeletedRecordHaveReferenced keeps the store's contractor record and note in
                // the response. Every other error code returns a null payload.
                if (exceptionInfo.GetCode() == ResultCode.DeletedRecordHaveReferenced) {
                    return new CalibrationResponse(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), deleteResult.GetContractorRecord(),
                        deleteResult.GetContractorNote());
                }
                return new CalibrationResponse(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocList, ActionKind2.Delete,
                false, e.GetIndex()), e.GetRevision());
            return new CalibrationResponse(ResultCode.Success, null, deleteResult.GetContractorRecord());
        }
        finally {
            // Unlike AddRecord, the release here is unconditional for session callers, so a
            // successful delete leaves no lock behind.
            if (!isHotUser) {
                RemoveSessionMapping(lockKey, context);
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Lists entries from the store and arranges them with BuildTree before returning. For a
    /// session caller, rights follow a different rule from the other checks here: an account that
    /// is neither an administrator nor holds edit rights gets Success with an empty array rather
    /// than an error.
    /// </summary>
    public DataResponse2 ListRecords(BinaryBlob2 e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new DataResponse2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // For example, a non-administrator without edit rights receives ResultCode.Success and
            // zero nodes. The caller cannot tell this apart from a store that holds no entries.
            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new DataResponse2(ResultCode.Success, null, new TreeNode2[0]);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new DataResponse2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getAsocRecordsPropResult = GetStore().SelectEntryList(e, actionsLogger);
            if (getAsocRecordsPropResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getAsocRecordsPropResult);
                return new DataResponse2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // The store result exposes its entries through GetErrors. The flat array is passed to
            // BuildTree, and its result replaces the array that is returned.
            TreeNode2[] result = getAsocRecordsPropResult.GetErrors();
            result = BuildTree<TreeNode2>(result);
            return new DataResponse2(ResultCode.Success, null, result);
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Adds a relation and takes a lock keyed by its id. RemoveRelation releases the lock
    /// with the same key.
    /// </summary>
    public AltValueRecord AddRelation(ControlRequest e, ConnectionScope actionsLogger)
    {
        // The state kept here mirrors AddRecord: isHotUser marks who owns cleanup, and
        // needLogAction marks a lock taken but not yet confirmed by a successful read.
        bool isHotUser = true;

        UserSession context = null;
        RelationLockKey lockKey = new RelationLockKey(e.GetId());

        bool needLogAction = false;
        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new AltValueRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // Relations require administrator or edit rights, a wider rule than the superuser
            // requirement in the record methods above.
            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new AltValueRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new AltValueRecord(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            needLogAction = true;
            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                // The connection failure happens before the try block, so the relation lock is
                // released here rather than in the finally block.
                RemoveSessionMapping(lockKey, context);
                return new AltValueRecord(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getAsocRecordFondResult = GetStore().SelectEntry(e, actionsLogger);
            if (getAsocRecordFondResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getAsocRecordFondResult);
                return new AltValueRecord(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // On success the lock stays with the session. CreateDependency requires it, and
            // RemoveRelation releases it.
            needLogAction = false;
            return new AltValueRecord(ResultCode.Success, null, getAsocRecordFondResult.GetContext());
        }
        finally {
            if (!isHotUser) {
                if (needLogAction) {
                    RemoveSessionMapping(lockKey, context);
                }
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Releases the RelationLockKey built from the request id, the same key that AddRelation takes.
    /// Only the session lookup can fail.
    /// </summary>
    public KeyedTextEntry RemoveRelation(ControlRequest e)
    {
        UserSession context;
        if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new RelationLockKey(e.GetId()), context);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Updates a project group after checking it against the current entry tree. A session caller
    /// must hold the RelationLockKey for the request id. The check and the write run under
    /// dependencyLock, and an Edit event is broadcast on success.
    /// </summary>
    public TemplateResponse CreateDependency(TimedRecord e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new TemplateResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new TemplateResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // The lock is only checked here, never taken or released, so a caller must have run
            // AddRelation first.
            if (!ContainsSession(new RelationLockKey(e.GetId()), context)) {
                return new TemplateResponse(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new TemplateResponse(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            ProjectGroupError resultAddNewType = null;
            // Holding dependencyLock across the tree read, the IsAllowedParent check and the store
            // update means no other caller that holds this same lock can change the tree between
            // the check and the write.
            lock (dependencyLock) {
                // Passing actionsLogger makes ListRecords take its caller-supplied path. It does
                // no session or rights check, so the full tree comes back, and it leaves the
                // shared connection open.
                var result = ListRecords(new BinaryBlob2(e.GetRevision(), e.GetPayload()), actionsLogger);

                // A failure from ListRecords is passed on with its own code and description rather
                // than being rebuilt with BuildErrorResult.
                if (result.GetMode() != ResultCode.Success) {
                    return new TemplateResponse(result.GetMode(), result.GetDescription(), null);
                }

                // If IsAllowedParent rejects the version and id against the node tree, the call
                // returns RecursiveDependencyFound and the store is never written.
                if (!IsAllowedParent(result.GetNodes(), e.GetVersion(), e.GetId())) {
                    return new TemplateResponse(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                }
                resultAddNewType = GetStore().UpdateProjectGroup(e, actionsLogger);
                if (resultAddNewType.HasError()) {
                    var exceptionInfo = BuildErrorResult(resultAddNewType);
                    return new TemplateResponse(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
                }
            }

            // The broadcast runs after the monitor is released. It uses the request id, with the
            // flag set to true.
            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.Edit,
                true, e.GetId()), e.GetRevision());
            return new TemplateResponse(ResultCode.Success, null, resultAddNewType.GetProjectGroup());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Asks the store through InsertRecord and returns the group from the result, with no lock. On
    /// success it broadcasts a View event whose id is the index of the returned group.
    /// </summary>
    public ObjectRecord2 ReadRelation(InsertRequest e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ObjectRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new ObjectRecord2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ObjectRecord2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getTypeResult = GetStore().InsertRecord(e, actionsLogger);
            if (getTypeResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getTypeResult);
                return new ObjectRecord2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.View,
                true, getTypeResult.GetGroup().GetIndex()), e.GetRevision());
            return new ObjectRecord2(ResultCode.Success, null, getTypeResult.GetGroup());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Follows the same one-call lock pattern as DeleteRecord but under the edit-rights rule. The
    /// lock key is built from GetRevision4, and the finally block releases it for every session
    /// caller that reaches the try block.
    /// </summary>
    public AttachmentLink DeleteRelation(SavedRecord e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;
        RelationLockKey lockKey = new RelationLockKey(e.GetRevision4());

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new AttachmentLink(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new AttachmentLink(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // HasSessions is checked before the lock, as in the other deletes. A true result
            // refuses the call without side effects.
            if (HasSessions()) {
                return new AttachmentLink(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new AttachmentLink(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                // This is released by hand because the return comes before the try block whose
                // finally would otherwise release it.
                RemoveSessionMapping(lockKey, context);
                return new AttachmentLink(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var deleteResult = GetStore().DeleteRecord(e, actionsLogger);
            if (deleteResult.HasError()) {
                var exceptionInfo = BuildErrorResult(deleteResult);
                // On DeletedRecordHaveReferenced, the project group and group name from the store
                // are returned with the error. Other codes carry no payload.
                if (exceptionInfo.GetCode() == ResultCode.DeletedRecordHaveReferenced) {
                    return new AttachmentLink(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), deleteResult.GetProjectGroup(),
                        deleteResult.GetGroupName());
                }
                return new AttachmentLink(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.Delete,
                true, e.GetRevision4()), e.GetRevision());
            return new AttachmentLink(ResultCode.Success, null, deleteResult.GetProjectGroup());
        }
        finally {
            if (!isHotUser) {
                RemoveSessionMapping(lockKey, context);
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Loads relation types and the entry list through the same connection, then groups them with
    /// BuildGroups. The session is needed in every case, for the account's privilege and
    /// distribution filter groups. A restricting filter is applied only to accounts that are
    /// neither administrators nor hold edit rights, unless forceNotCheckRights is set.
    /// </summary>
    public ItemSource ListRelations(RecordListRequest e, ConnectionScope actionsLogger, bool forceNotCheckRights)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            // Unlike the other methods, this one applies no rights check before opening the
            // connection; rights only shape the filter further down.
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ItemSource(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ItemSource(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null, null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getRelationTypesResult = GetStore().SelectRecordList(e, actionsLogger);
            if (getRelationTypesResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getRelationTypesResult);
                return new ItemSource(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null, null);
            }

            // The entry request is rebuilt from the relation request's revision and payload so
            // that both reads use the same session identity.
            var getAsocRecordsPropResult = GetStore().SelectEntryList(new BinaryBlob2(e.GetRevision(), e.GetPayload()), actionsLogger);
            if (getAsocRecordsPropResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getAsocRecordsPropResult);
                return new ItemSource(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null, null);
            }
            Pipeline<ReportRow, TreeNode2> filter = null;
            // On the caller-supplied connection path, context is still null here. The session is
            // looked up now because the account's filter groups are required below; a missing
            // session gives UserNotConnected even though the connection stays open.
            if (context == null) {
                if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                    return new ItemSource(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
                }
            }

            // For example, a non-administrator without edit rights and with forceNotCheckRights
            // false gets the Pipeline filter. With forceNotCheckRights true, filter stays null and
            // BuildGroups receives no filter.
            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights() && !forceNotCheckRights) {
                filter = new Pipeline<ReportRow, TreeNode2>(AcceptAnyReportRow, CloneReportRow, CloneTreeNode2);
            }

            // The response takes the second array from the BuildGroups result before the first;
            // the order is as the ItemSource constructor receives it.
            var validRelations = BuildGroups<TreeNode2, ReportRow>(getAsocRecordsPropResult.GetErrors(), getRelationTypesResult.GetRecords(), filter,
                context.GetAccount().GetFilterPrivilegesGroup(), context.GetAccount().GetFilterDistributionGroup());
            return new ItemSource(ResultCode.Success, null, validRelations.GetSecondArray(), validRelations.GetFirstArray());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Reads a record through SelectRecord under a LegacyVersionRecord lock keyed by the request's
    /// kind name. The lock is kept on success and dropped on failure, through the same
    /// needLogAction pattern as AddRecord and AddRelation.
    /// </summary>
    public SingleResult AddAttachment(RecordIdRequest e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;
        LegacyVersionRecord lockKey = new LegacyVersionRecord(e.GetKindName());

        bool needLogAction = false;
        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new SingleResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new SingleResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new SingleResult(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            // From this point on, any failure before the flag is cleared makes the finally block
            // release the lock.
            needLogAction = true;
            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                RemoveSessionMapping(lockKey, context);
                return new SingleResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getAsocReferencedInfoResult = GetStore().SelectRecord(e, actionsLogger);
            if (getAsocReferencedInfoResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getAsocReferencedInfoResult);
                return new SingleResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // Success leaves the lock for UpdateAttachment to check and RemoveAttachment to
            // release.
            needLogAction = false;
            return new SingleResult(ResultCode.Success, null, getAsocReferencedInfoResult.GetRequest());
        }
        finally {
            if (!isHotUser) {
                if (needLogAction) {
                    RemoveSessionMapping(lockKey, context);
                }
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Releases the LegacyVersionRecord key built from GetKindName, the same request value that
    /// AddAttachment locks.
    /// </summary>
    public KeyedTextEntry RemoveAttachment(RecordIdRequest e)
    {
        UserSession context;
        if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new LegacyVersionRecord(e.GetKindName()), context);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Modifies a record through the store. It requires the session to already hold the
    /// LegacyVersionRecord lock for the request id, and broadcasts an Edit event with the flag set
    /// to false on success.
    /// </summary>
    public ModifyResult UpdateAttachment(ModifyRequest e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ModifyResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new ModifyResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // This check is the only lock interaction here: a missing lock yields NoLockError
            // before a connection is opened.
            if (!ContainsSession(new LegacyVersionRecord(e.GetId()), context)) {
                return new ModifyResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ModifyResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var result = GetStore().ModifyRecord(e, actionsLogger);
            if (result.HasError()) {
                var exceptionInfo = BuildErrorResult(result);
                return new ModifyResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.Edit,
                false, e.GetId()), e.GetRevision());
            // The payload returned is whatever the store result's Project call yields.
            return new ModifyResult(ResultCode.Success, null, result.Project());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Adds a record through the store with no lock, under the edit-rights rule. The broadcast id
    /// is taken from GetCount of the returned request object.
    /// </summary>
    public ReferenceEntry2 ReadAttachment(AddRequest2 e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ReferenceEntry2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new ReferenceEntry2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ReferenceEntry2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var result = GetStore().AddRecord(e, actionsLogger);
            if (result.HasError()) {
                var exceptionInfo = BuildErrorResult(result);
                return new ReferenceEntry2(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.View,
                false, result.GetRequest().GetCount()), e.GetRevision());
            return new ReferenceEntry2(ResultCode.Success, null, result.GetRequest());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Removes a record under a lock that lasts one call, keyed by the target id. It is refused
    /// while HasSessions is true, and the finally block releases the lock for session callers that
    /// reach the try block.
    /// </summary>
    public AttachmentDeleteResult DeleteAttachment(RemoveRequest e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;
        LegacyVersionRecord lockKey = new LegacyVersionRecord(e.GetTargetId());

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new AttachmentDeleteResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator() && !context.GetAccount().GetHasEditRights()) {
                return new AttachmentDeleteResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            if (HasSessions()) {
                return new AttachmentDeleteResult(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), null);
            }

            UserSession busyTempContext = AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new AttachmentDeleteResult(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                // Release before returning, because this path never enters the try block whose
                // finally would release the lock.
                RemoveSessionMapping(lockKey, context);
                return new AttachmentDeleteResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var deleteResult = GetStore().RemoveRecord(e, actionsLogger);
            if (deleteResult.HasError()) {
                var exceptionInfo = BuildErrorResult(deleteResult);
                // The referenced-record case returns the store's value and record name so the
                // caller can report what blocks the delete. Other errors return null.
                if (exceptionInfo.GetCode() == ResultCode.DeletedRecordHaveReferenced) {
                    return new AttachmentDeleteResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), deleteResult.GetValue(),
                        deleteResult.GetRecordName());
                }
                return new AttachmentDeleteResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.AsocRecord, ActionKind2.Delete,
                false, e.GetTargetId()), e.GetRevision());
            return new AttachmentDeleteResult(ResultCode.Success, null, deleteResult.GetValue());
        }
        finally {
            if (!isHotUser) {
                // This release runs after success and after any store error alike, so the lock
                // never outlives the call.
                RemoveSessionMapping(lockKey, context);
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Searches records and builds a tree from the returned columns. A session caller that is not
    /// an administrator needs rights for e.GetStart() that are anything other than EditMode2.None.
    /// This is a looser rule than the Edit or EditAndReady required by StartEdit, ApplyEdit and
    /// CheckOutRecord.
    /// </summary>
    public TreeNode5 ListDependencies(RangeMessage e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new TreeNode5(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator())
            {
                var fileDataAccess = context.GetAccount().GetDirectionRights(e.GetStart());
                // For example, rights of Edit or EditAndReady pass here, and only EditMode2.None
                // is refused.
                if (fileDataAccess == EditMode2.None)
                {
                    return new TreeNode5(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new TreeNode5(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getKindDocumentExtendResult = GetStore().SearchRecords(e, actionsLogger);
            if (getKindDocumentExtendResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getKindDocumentExtendResult);
                return new TreeNode5(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // The flat column array from the store is passed to BuildTree, and its result replaces
            // the array that is returned.
            CategoryNode2[] result = getKindDocumentExtendResult.GetColumns();
            result = BuildTree<CategoryNode2>(result);
            return new TreeNode5(ResultCode.Success, null, result);
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Starts an edit of a versioned group. The connection is opened first, because the rights
    /// check needs the document's file id from the store. A HighThresholdSetting lock keyed by the
    /// version is then taken and kept on success, for ApplyEdit to check and CloseEdit to release.
    /// </summary>
    public ContractorInfoResult StartEdit(VersionedBlobRecord e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;
        HighThresholdSetting lockKey = new HighThresholdSetting(e.GetVersion());

        bool needLogAction = false;
        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new ContractorInfoResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new ContractorInfoResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            EditMode2 dataAccess;
            // The rights check runs inside the try block because it needs the logger to look up
            // the document's file id first. A caller's logger comes with no session, and the
            // check and the lock are skipped.
            if (context != null && !context.GetAccount().IsAdministrator())
            {
                // LoadFlagRecord supplies the row used as the key for the account's direction
                // rights.
                var getFileIdResult = GetStore().LoadFlagRecord(e.GetVersion(), actionsLogger);
                if (getFileIdResult.HasError()) {
                    var exceptionInfo = BuildErrorResult(getFileIdResult);
                    return new ContractorInfoResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
                }

                dataAccess = context.GetAccount().GetDirectionRights(getFileIdResult.GetRow());
                // For example, EditMode2.None fails this test and returns NoRightsForOperation.
                // Only Edit or EditAndReady pass.
                if (dataAccess != EditMode2.Edit && dataAccess != EditMode2.EditAndReady)
                {
                    return new ContractorInfoResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // On the caller-supplied connection path, context is null, so no lock is taken and
            // busyTempContext stays null.
            UserSession busyTempContext = context == null ? null : AddOrGetSession(lockKey, context);
            if (busyTempContext != null) {
                return new ContractorInfoResult(ResultCode.RecordBlocked,
                    string.Format(LocalizedStrings.LocalizedString132(), busyTempContext.GetAccount().GetLogin()), null);
            }

            // The flag is set only after the lock is taken. Earlier returns inside the try block,
            // including the refusal when another session holds the key, leave it false, so the
            // finally block never removes a mapping this call did not add.
            needLogAction = true;
            var getVersionResult = GetStore().EditBudgetTemplateGroup(e, actionsLogger);
            if (getVersionResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getVersionResult);
                return new ContractorInfoResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // Clearing the flag on success keeps the edit lock for the session until CloseEdit.
            needLogAction = false;
            return new ContractorInfoResult(ResultCode.Success, null, getVersionResult.GetGroup());
        }
        finally {
            if (!isHotUser) {
                if (needLogAction) {
                    RemoveSessionMapping(lockKey, context);
                }
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Releases the HighThresholdSetting key built from the request version, matching the lock
    /// StartEdit takes.
    /// </summary>
    public KeyedTextEntry CloseEdit(VersionedBlobRecord e)
    {
        UserSession context;
        if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new HighThresholdSetting(e.GetVersion()), context);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Applies an edit to a group. It loads the file record, checks rights and the edit lock for
    /// session callers, and then, under attachmentLock, validates the dependency tree and writes
    /// the change. A Document Edit event is broadcast on success; the lock itself is left for
    /// CloseEdit.
    /// </summary>
    public EditApplyResult ApplyEdit(NullableLabelRecord e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new EditApplyResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new EditApplyResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            EditMode2 dataAccess;
            // LoadFlagRecord runs for every caller, including ones that supply a connection. Its
            // row, column and flag feed the rights check, the ListDependencies request and the
            // broadcast.
            var getFileIdResult = GetStore().LoadFlagRecord(e.GetIndex(), actionsLogger);
            if (getFileIdResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getFileIdResult);
                return new EditApplyResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // A caller's logger comes with no session, and the rights and lock checks are skipped.
            if (context != null && !context.GetAccount().IsAdministrator())
            {
                dataAccess = context.GetAccount().GetDirectionRights(getFileIdResult.GetRow());
                if (dataAccess != EditMode2.Edit && dataAccess != EditMode2.EditAndReady)
                {
                    return new EditApplyResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // The lock must already be held, as left by StartEdit, keyed by the request index. It
            // is only checked here.
            if (context != null && !ContainsSession(new HighThresholdSetting(e.GetIndex()), context)) {
                return new EditApplyResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            BudgetTemplateGroupResponse saveChangedResult = null;
            // The dependency read, the IsAllowedParent check and the store write all happen under
            // attachmentLock. Another caller that uses the same monitor cannot change the tree
            // between the check and the write.
            lock (attachmentLock)
            {
                // Calling ListDependencies with the shared connection takes its caller-supplied
                // path: no session or rights check, and no close of the connection.
                var buildUpdateElementResult = ListDependencies(new RangeMessage(e.GetRevision(), e.GetPayload(),
                    getFileIdResult.GetRow(), getFileIdResult.GetColumn(), getFileIdResult.GetFlag()), actionsLogger);
                if (buildUpdateElementResult.GetMode() != ResultCode.Success) {
                    return new EditApplyResult(buildUpdateElementResult.GetMode(), buildUpdateElementResult.GetDescription(), null);
                }

                // The optional count from the request and its index are checked against the node
                // tree. A rejection returns RecursiveDependencyFound before ChangeRecord writes
                // anything.
                if (!IsAllowedParent(buildUpdateElementResult.GetNodes(), e.GetOptionalCount(), e.GetIndex())) {
                    return new EditApplyResult(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), null);
                }

                saveChangedResult = GetStore().ChangeRecord(e, actionsLogger);
                if (saveChangedResult.HasError()) {
                    var exceptionInfo = BuildErrorResult(saveChangedResult);
                    return new EditApplyResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
                }
            }

            // The FlagItem event carries both the edited index and the row loaded by
            // LoadFlagRecord. It is sent after the monitor is released.
            BroadcastToSessions(new FlagItem(EventKind.Document, ActionKind2.Edit,
                true, e.GetIndex(), getFileIdResult.GetRow()), e.GetRevision());
            return new EditApplyResult(ResultCode.Success, null, saveChangedResult.GetGroup());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }

    /// <summary>
    /// Creates a record for a document kind. A non-administrator session needs Edit or EditAndReady
    /// rights for the kind id, and this check runs before any connection is opened. It takes no
    /// lock, and on success it broadcasts a View event for the new document's ordinal.
    /// </summary>
    public CheckOutResult CheckOutRecord(CreateRequest2 e, ConnectionScope actionsLogger)
    {
        bool isHotUser = true;

        UserSession context = null;

        if (actionsLogger == null) {
            isHotUser = false;
            if ((context = FindAuthorizedSession(e.GetRevision(), e.GetPayload())) == null) {
                return new CheckOutResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            if (!context.GetAccount().IsAdministrator())
            {
                // Rights are looked up by the request's document kind id, not by a stored record,
                // so no store access is needed for the check.
                var dataAccess = context.GetAccount().GetDirectionRights(e.GetDocumentKindId());
                if (dataAccess != EditMode2.Edit && dataAccess != EditMode2.EditAndReady)
                {
                    return new CheckOutResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            var getActionsLoggerResult = GetStore().OpenConnection(false);
            if (getActionsLoggerResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getActionsLoggerResult);
                return new CheckOutResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            actionsLogger = getActionsLoggerResult.GetPayload();
        }

        try {
            var getKindNewDocumentResult = GetStore().CreateRecord(e, actionsLogger);
            if (getKindNewDocumentResult.HasError()) {
                var exceptionInfo = BuildErrorResult(getKindNewDocumentResult);
                return new CheckOutResult(exceptionInfo.GetCode(), exceptionInfo.GetMessage(), null);
            }

            // The event carries the new document's ordinal from the store result together with the
            // document kind id from the request.
            BroadcastToSessions(new FlagItem(EventKind.Document, ActionKind2.View,
                true, getKindNewDocumentResult.GetDocument().GetOrdinal(), e.GetDocumentKindId()), e.GetRevision());
            return new CheckOutResult(ResultCode.Success, null, getKindNewDocumentResult.GetDocument());
        }
        finally {
            if (!isHotUser) {
                GetStore().CloseConnection(actionsLogger);
            }
        }
    }
}
