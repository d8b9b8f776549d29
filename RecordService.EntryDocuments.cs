/*
 * Loads payment documents for a connected session and posts changes to them. It combines
 * per-account rights checks, an in-memory edit lock per document, and store calls that share one
 * connection scope. SaveDocument and SavePeriodDocument open or reuse a scope, work out read-only
 * from rights, the closed state and request flags, then take a lock keyed by PrimaryNotice or
 * MaxSizeLimit; the lock stays held only when the snapshot is built successfully. ReleaseLock
 * drops the MaxSizeLimit lock and notifies other sessions. PostDocument needs the PrimaryNotice
 * lock that SaveDocument takes, writes inserts, updates and deletions in one transaction, and then
 * broadcasts a change. Store results that report HasError are turned into a result code and
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Every failure snapshot is read-only and carries no data, a zero amount, and -1 in the slot
    /// that validation.GetCode() fills on success, so callers must check the code before reading
    /// any other field.
    /// </summary>
    private static RecordSnapshot FailedSnapshot(ResultCode code, string message)
    {
        return new RecordSnapshot(code, message, true, null, null, null, null, null, null, null, 0m, null, -1, null, null, null, null, null);
    }

    /// <summary>
    /// Despite its name, this method loads a document for viewing or editing and writes nothing. It
    /// checks rights, may take the document's edit lock, reads the detail and entries, and returns
    /// them with the read-only state and the login of any other lock holder.
    /// </summary>
    public RecordSnapshot SaveDocument(FlagRecord2 request, ConnectionScope scope)
    {
        // Stays true when the caller passed a scope, and then the finally block leaves that scope
        // open for the caller to close.
        bool usesExternalScope = true;
        bool readOnly = false;
        string lockedBy = null;
        // Both modes are set from the account when this method opens the scope. With a caller's
        // scope there is no session and the rights checks are skipped.
        EditMode2 incomeRights = EditMode2.EditAndReady;
        EditMode2 expenditureRights = EditMode2.EditAndReady;
        // Set only when this call newly took the lock, so the finally block can release it if a
        // later step fails.
        bool lockAcquired = false;
        UserSession user = null;
        if (scope == null)
        {
            usesExternalScope = false;
            // A session is looked up only when this method opens its own scope, so user stays null
            // on the caller-scope path.
            user = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (user == null)
            {
                return FailedSnapshot(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (user.GetAccount().IsAdministrator())
            {
                incomeRights = EditMode2.EditAndReady;
                expenditureRights = EditMode2.EditAndReady;
            }
            else
            {
                incomeRights = user.GetAccount().GetIncomeRights();
                expenditureRights = user.GetAccount().GetExpenseRights();
            }
            // Opened with false; PostDocument passes true and later commits or rolls back on the
            // scope it opens.
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo connectionError = BuildErrorResult(connection);
                return FailedSnapshot(connectionError.GetCode(), connectionError.GetMessage());
            }
            scope = connection.GetPayload();
        }
        try
        {
            // The direction result decides which rights apply: a direction id means per-direction
            // rights, otherwise the income or expenditure rights chosen by pay direction.
            PayDirectionResult3 direction = GetStore().LoadCountAndLimit(request.GetIndex(), scope);
            if (direction.HasError())
            {
                ErrorInfo directionError = BuildErrorResult(direction);
                return FailedSnapshot(directionError.GetCode(), directionError.GetMessage());
            }
            if (direction.GetDirectionId().HasValue)
            {
                EditMode2 rights = EditMode2.None;
                // A null user occurs only with a caller's scope, and it gets full rights here.
                if (user == null || user.GetAccount().IsAdministrator())
                {
                    rights = EditMode2.EditAndReady;
                }
                else
                {
                    rights = user.GetAccount().GetDirectionRights(direction.GetDirectionId().Value);
                }
                // Only View, Edit and EditAndReady let the document open. For example, None is
                // refused, while View passes the check and then makes the view read-only.
                if (rights != EditMode2.View && rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                // View is the only accepted mode that is neither Edit nor EditAndReady, so it is
                // the only one that sets readOnly here.
                readOnly = rights != EditMode2.EditAndReady && rights != EditMode2.Edit;
            }
            else if (direction.GetPayDirection() == FMAPayDirection.Expenditure)
            {
                if (expenditureRights != EditMode2.View && expenditureRights != EditMode2.Edit && expenditureRights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                readOnly = expenditureRights != EditMode2.Edit && expenditureRights != EditMode2.EditAndReady;
            }
            else
            {
                if (incomeRights != EditMode2.View && incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                readOnly = incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady;
            }
            // The Selected flag forces read-only even for a user with edit rights. The read-only
            // branch below then drops any lock this user already holds on the document.
            if (request.GetSelected())
            {
                readOnly = true;
            }
            // This key is the one PostDocument checks with ContainsSession, so posting needs a
            // lock taken by an editable load here.
            PrimaryNotice notice = new PrimaryNotice(request.GetIndex());
            if (!readOnly)
            {
                // A null result means this call took the lock and must release it if the load
                // fails. A different holder turns the view read-only and reports that holder's
                // login. The same user already holding it keeps edit mode, but lockAcquired stays
                // false, so a failure here never drops a lock taken by an earlier call. A call on
                // a caller's scope has no session to hold it and takes none.
                UserSession holder = user == null ? null : AddOrGetSession(notice, user);
                if (holder != null)
                {
                    if (!ReferenceEquals(holder, user))
                    {
                        readOnly = true;
                        lockedBy = holder.GetAccount().GetLogin();
                    }
                }
                else
                {
                    lockAcquired = true;
                }
            }
            else if (ContainsSession(notice, user))
            {
                RemoveSessionMapping(notice, user);
            }
            // The detail, the entry list and the validation all run after the lock is taken, so a
            // failure in any of them releases a newly taken lock through the finally block.
            PaymentRegisterTemplateFault detail = GetStore().ReadDetail(new IndexedPayload(request.GetRevision(), request.GetPayload(), request.GetIndex()), scope);
            if (detail.HasError())
            {
                ErrorInfo detailError = BuildErrorResult(detail);
                return FailedSnapshot(detailError.GetCode(), detailError.GetMessage());
            }
            ListResult3 records = GetStore().ListEntries(request.GetIndex(), scope);
            if (records.HasError())
            {
                ErrorInfo recordsError = BuildErrorResult(records);
                return FailedSnapshot(recordsError.GetCode(), recordsError.GetMessage());
            }
            ExecutionResult validation = ValidateAndResolve(request.GetRevision(), request.GetPayload(), user, scope);
            if (validation.GetStatus() != ResultCode.Success)
            {
                return FailedSnapshot(validation.GetStatus(), validation.GetDetail());
            }
            // Clearing the flag before the success return keeps the lock in place for later calls,
            // such as PostDocument's lock check.
            lockAcquired = false;
            return new RecordSnapshot(ResultCode.Success, null, readOnly, lockedBy, null, records.GetRecords(), null, null, null, null, 0m, detail.GetRequest(), validation.GetCode(), validation.GetReason(), null, null, null, null);
        }
        finally
        {
            // Runs on every failure return after the lock was taken by this call, and never on
            // success.
            if (lockAcquired)
            {
                RemoveSessionMapping(new PrimaryNotice(request.GetIndex()), user);
            }
            if (!usesExternalScope)
            {
                // Only a connection opened by this method is closed here.
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Loads a period document by priority. Rights come from the stored header, and a closed header
    /// needs EditAndReady to stay editable. A direction-specific document returns without balance,
    /// schema and rows; any other document also gets those. Locking and cleanup follow
    /// SaveDocument, but use a MaxSizeLimit key.
    /// </summary>
    public RecordSnapshot SavePeriodDocument(PrioritizedRecord2 request, ConnectionScope scope)
    {
        bool usesExternalScope = true;
        bool readOnly = false;
        string lockedBy = null;
        // Both modes are set from the account when this method opens the scope. With a caller's
        // scope there is no session and the rights checks are skipped.
        EditMode2 incomeRights = EditMode2.EditAndReady;
        EditMode2 expenditureRights = EditMode2.EditAndReady;
        bool lockAcquired = false;
        UserSession user = null;
        if (scope == null)
        {
            usesExternalScope = false;
            user = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (user == null)
            {
                return FailedSnapshot(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (user.GetAccount().IsAdministrator())
            {
                incomeRights = EditMode2.EditAndReady;
                expenditureRights = EditMode2.EditAndReady;
            }
            else
            {
                incomeRights = user.GetAccount().GetIncomeRights();
                expenditureRights = user.GetAccount().GetExpenseRights();
            }
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo connectionError = BuildErrorResult(connection);
                return FailedSnapshot(connectionError.GetCode(), connectionError.GetMessage());
            }
            scope = connection.GetPayload();
        }
        try
        {
            // The header is read before any rights check because both the parent id and the pay
            // direction that pick the rights come from it.
            RecordResult3 recordResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetPriority()), scope);
            if (recordResult.HasError())
            {
                ErrorInfo recordError = BuildErrorResult(recordResult);
                return FailedSnapshot(recordError.GetCode(), recordError.GetMessage());
            }
            DocumentHeader header = recordResult.GetDocument();
            bool isDirectionSpecific = false;
            bool isIncome = false;
            if (header.GetParentId().HasValue)
            {
                // Marks the document for the shorter result at the end, which skips balance,
                // schema and rows.
                isDirectionSpecific = true;
                EditMode2 rights = EditMode2.None;
                if (user == null || user.GetAccount().IsAdministrator())
                {
                    rights = EditMode2.EditAndReady;
                }
                else
                {
                    // The first slot range whose index matches the parent id supplies the rights.
                    // If none matches, rights stay None and the request is refused.
                    foreach (SlotRange range in user.GetAccount().GetSlotRanges())
                    {
                        if (range.GetIndex() == header.GetParentId().Value)
                        {
                            rights = range.GetEnd();
                            break;
                        }
                    }
                }
                if (rights != EditMode2.View && rights != EditMode2.Edit && rights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                readOnly = rights != EditMode2.EditAndReady && rights != EditMode2.Edit;
                // A closed document needs EditAndReady to be edited. For example, Edit on a closed
                // header passes the check above but still ends read-only.
                if (header.IsClosed() && rights != EditMode2.EditAndReady)
                {
                    readOnly = true;
                }
            }
            else if (PayDirectionConverter.ToPayDirection(header.GetPayDirection()) == FMAPayDirection.Expenditure)
            {
                // isIncome is used only for ListRecordsByFlag on the non-direction path.
                isIncome = false;
                if (expenditureRights != EditMode2.View && expenditureRights != EditMode2.Edit && expenditureRights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                readOnly = expenditureRights != EditMode2.Edit && expenditureRights != EditMode2.EditAndReady;
                if (header.IsClosed() && expenditureRights != EditMode2.EditAndReady)
                {
                    readOnly = true;
                }
            }
            else
            {
                isIncome = true;
                if (incomeRights != EditMode2.View && incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady)
                {
                    return FailedSnapshot(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                readOnly = incomeRights != EditMode2.Edit && incomeRights != EditMode2.EditAndReady;
                if (header.IsClosed() && incomeRights != EditMode2.EditAndReady)
                {
                    readOnly = true;
                }
            }
            // The IsRequired flag forces read-only whatever the rights, which then drops any lock
            // this user holds on the document.
            if (request.GetIsRequired())
            {
                readOnly = true;
            }
            MaxSizeLimit limit = new MaxSizeLimit(request.GetPriority());
            if (!readOnly)
            {
                // The lock is handled by the same rules as in SaveDocument: a null holder means
                // newly taken, another holder makes the view read-only and reports that holder's
                // login, and a caller's scope takes no lock.
                UserSession holder = user == null ? null : AddOrGetSession(limit, user);
                if (holder != null)
                {
                    if (!ReferenceEquals(holder, user))
                    {
                        readOnly = true;
                        lockedBy = holder.GetAccount().GetLogin();
                    }
                }
                else
                {
                    lockAcquired = true;
                }
            }
            else if (ContainsSession(limit, user))
            {
                RemoveSessionMapping(limit, user);
            }
            // The header's period feeds the year and month of the record search, the entry load
            // and the id-pair lookup.
            DateTime period = header.GetPeriod();
            ListResult3 records = GetStore().SearchRecords(period.Year, period.Month, request.GetPriority(), false, scope);
            if (records.HasError())
            {
                ErrorInfo recordsError = BuildErrorResult(records);
                return FailedSnapshot(recordsError.GetCode(), recordsError.GetMessage());
            }
            NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, user, false);
            if (graph.GetMode() != ResultCode.Success)
            {
                return FailedSnapshot(graph.GetMode(), graph.GetDescription());
            }
            // The year is narrowed to short and the month to byte for this request; FindIdPairs
            // below takes them as they are.
            FmaViewFault entries = GetStore().LoadEntries(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)period.Year, (byte)period.Month, true, request.GetIsLocked()), scope);
            if (entries.HasError())
            {
                ErrorInfo entriesError = BuildErrorResult(entries);
                return FailedSnapshot(entriesError.GetCode(), entriesError.GetMessage());
            }
            CreateResult3 idPairs = GetStore().FindIdPairs(new ConfigRequest4(request.GetRevision(), request.GetPayload(), period.Month, period.Year, request.GetIsLocked()), scope);
            if (idPairs.HasError())
            {
                ErrorInfo idPairsError = BuildErrorResult(idPairs);
                return FailedSnapshot(idPairsError.GetCode(), idPairsError.GetMessage());
            }
            ExecutionResult validation = ValidateAndResolve(request.GetRevision(), request.GetPayload(), user, scope);
            if (validation.GetStatus() != ResultCode.Success)
            {
                return FailedSnapshot(validation.GetStatus(), validation.GetDetail());
            }
            // A direction-specific document returns here with a total of 0m and null amounts,
            // tables, columns and rows. Clearing lockAcquired keeps the lock held.
            if (isDirectionSpecific)
            {
                lockAcquired = false;
                return new RecordSnapshot(ResultCode.Success, null, readOnly, lockedBy, header, records.GetRecords(), entries.GetItems(), graph.GetChildren(), graph.GetLinks(), idPairs.GetErrors(), 0m, null, validation.GetCode(), validation.GetReason(), null, null, null, null);
            }
            // Balance, schema and rows are loaded only for documents without a parent id.
            BalanceResult balance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)period.Year, (byte)period.Month, true, request.GetIsLocked()), scope);
            if (balance.HasError())
            {
                ErrorInfo balanceError = BuildErrorResult(balance);
                return FailedSnapshot(balanceError.GetCode(), balanceError.GetMessage());
            }
            SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
            if (schema.GetMode() != ResultCode.Success)
            {
                return FailedSnapshot(schema.GetMode(), schema.GetDescription());
            }
            // isIncome was set from the header's pay direction: false for expenditure, true
            // otherwise.
            RowsResult rows = GetStore().ListRecordsByFlag(request.GetPriority(), isIncome, scope);
            if (rows.HasError())
            {
                ErrorInfo rowsError = BuildErrorResult(rows);
                return FailedSnapshot(rowsError.GetCode(), rowsError.GetMessage());
            }
            lockAcquired = false;
            return new RecordSnapshot(ResultCode.Success, null, readOnly, lockedBy, header, records.GetRecords(), entries.GetItems(), graph.GetChildren(), graph.GetLinks(), idPairs.GetErrors(), balance.GetTotal(), null, validation.GetCode(), validation.GetReason(), balance.GetAmounts(), schema.GetTables(), schema.GetColumns(), rows.GetRows());
        }
        finally
        {
            // Rebuilds the same MaxSizeLimit key from the priority, releasing a lock that this
            // call took before it failed.
            if (lockAcquired)
            {
                RemoveSessionMapping(new MaxSizeLimit(request.GetPriority()), user);
            }
            if (!usesExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Releases the caller's MaxSizeLimit lock on a period document. For a document without a
    /// parent id it also broadcasts a ValueStamp carrying the document's period to sessions.
    /// </summary>
    public KeyedTextEntry ReleaseLock(PrioritizedRecord2 request)
    {
        UserSession user = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (user == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        // The lock is removed before the connection opens, so it is dropped even if the connection
        // or the header read fails.
        RemoveSessionMapping(new MaxSizeLimit(request.GetPriority()), user);
        PayloadFault connection = GetStore().OpenConnection(false);
        if (connection.HasError())
        {
            ErrorInfo connectionError = BuildErrorResult(connection);
            return new KeyedTextEntry(connectionError.GetCode(), connectionError.GetMessage());
        }
        try
        {
            RecordResult3 recordResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetPriority()), connection.GetPayload());
            if (recordResult.HasError())
            {
                ErrorInfo recordError = BuildErrorResult(recordResult);
                return new KeyedTextEntry(recordError.GetCode(), recordError.GetMessage());
            }
            // A direction-specific document succeeds here without any broadcast.
            if (recordResult.GetDocument().GetParentId().HasValue)
            {
                return new KeyedTextEntry(ResultCode.Success, null);
            }
            BroadcastToSessions(new ValueStamp(request.GetPriority(), recordResult.GetDocument().GetPeriod(), true), request.GetRevision());
        }
        finally
        {
            // The connection is closed on every path after it opened, including the early success
            // return above.
            GetStore().CloseConnection(connection.GetPayload());
        }
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Always returns a failure: UserNotConnected when no session matches, otherwise
    /// InvalidRequest. The scope is not used.
    /// </summary>
    public RecordSnapshot DenyRequest(FlaggedPayload request, ConnectionScope scope)
    {
        UserSession user = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (user == null)
        {
            return FailedSnapshot(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        return FailedSnapshot(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
    }

    /// <summary>
    /// Posts changes to a document in one transaction. The header is updated through UpdateLink,
    /// new entries are inserted, lines are updated and tagged rows are deleted, each checked
    /// against the document level, link state and the tables the poster may use. After the commit a
    /// change is broadcast. With its own scope, a failure before the commit rolls everything back.
    /// </summary>
    public ScalarEntry PostDocument(DocumentPayload document, ConnectionScope scope)
    {
        bool usesExternalScope = true;
        // Set only after CommitTransaction succeeds, so every earlier return leads to a rollback
        // of a scope this method opened.
        bool committed = false;
        UserSession user = null;
        // Null collections are rejected before any session or store call; empty collections are
        // accepted and skip their loops.
        if (document.GetEntries() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (document.GetLines() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (document.GetTags() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (scope == null)
        {
            usesExternalScope = false;
            user = FindAuthorizedSession(document.GetRevision(), document.GetPayload());
            if (user == null)
            {
                return new ScalarEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            // Posting on this path needs the PrimaryNotice lock that an editable SaveDocument call
            // took for the same level.
            if (!ContainsSession(new PrimaryNotice(document.GetLevel()), user))
            {
                return new ScalarEntry(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }
            PayloadFault connection = GetStore().OpenConnection(true);
            if (connection.HasError())
            {
                ErrorInfo connectionError = BuildErrorResult(connection);
                return new ScalarEntry(connectionError.GetCode(), connectionError.GetMessage());
            }
            scope = connection.GetPayload();
        }
        try
        {
            PayDirectionResult3 direction = GetStore().LoadCountAndLimit(document.GetLevel(), scope);
            if (direction.HasError())
            {
                ErrorInfo directionError = BuildErrorResult(direction);
                return new ScalarEntry(directionError.GetCode(), directionError.GetMessage());
            }
            // user is null with a caller-supplied scope, which skips the rights checks, as it skips
            // the session and lock checks.
            bool hasRights;
            if (direction.GetDirectionId().HasValue)
            {
                EditMode2 rights = EditMode2.None;
                if (user == null || user.GetAccount().IsAdministrator())
                {
                    rights = EditMode2.EditAndReady;
                }
                else
                {
                    rights = user.GetAccount().GetDirectionRights(direction.GetDirectionId().Value);
                }
                // Posting needs Edit or EditAndReady. View, which lets the load methods open a
                // document, is refused here.
                hasRights = rights == EditMode2.Edit || rights == EditMode2.EditAndReady;
            }
            else if (direction.GetPayDirection() == FMAPayDirection.Expenditure)
            {
                hasRights = user == null || user.GetAccount().IsAdministrator() || user.GetAccount().GetExpenseRights() == EditMode2.Edit || user.GetAccount().GetExpenseRights() == EditMode2.EditAndReady;
            }
            else
            {
                hasRights = user == null || user.GetAccount().IsAdministrator() || user.GetAccount().GetIncomeRights() == EditMode2.Edit || user.GetAccount().GetIncomeRights() == EditMode2.EditAndReady;
            }
            if (!hasRights)
            {
                return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }
            // Used as a set of table ids the poster may write; the stored values are never read.
            Dictionary<int, string> allowedIds = new Dictionary<int, string>();
            ProductsException products = null;
            // With a direction id, products come from LoadItemsByLink for that direction;
            // otherwise all products are fetched.
            if (direction.GetDirectionId().HasValue)
            {
                products = GetStore().LoadItemsByLink(new IndexedRecord(document.GetRevision(), document.GetPayload(), 0, 0, direction.GetDirectionId().Value, false), scope);
            }
            else
            {
                products = GetStore().FetchProducts(new ChunkBlob(document.GetRevision(), document.GetPayload()), scope);
            }
            if (products.HasError())
            {
                ErrorInfo productsError = BuildErrorResult(products);
                return new ScalarEntry(productsError.GetCode(), productsError.GetMessage());
            }
            // With a caller's scope the account that narrows the tables is looked up here, as
            // BuildRecordGraph does.
            UserSession poster = user ?? FindAuthorizedSession(document.GetRevision(), document.GetPayload());
            if (poster == null)
            {
                return new ScalarEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            // Only tables that pass FilterAllowedIds and whose level equals the direction's
            // GetDirection value join the allowed set.
            foreach (TableDefinition3 table in FilterAllowedIds(poster.GetAccount(), products.GetProducts()))
            {
                if (direction.GetDirection() == table.GetLevel())
                {
                    allowedIds[table.GetIdentifier()] = null;
                }
            }
            // The key selector is stored in a field on first use and reused by later calls.
            if (itemKeySelector == null)
            {
                itemKeySelector = new Func<TableDefinition3, int>(GetEntryDefinitionId);
            }
            // ToDictionary throws ArgumentException if two products share an id. The map is used
            // only to name a known but disallowed table in error messages.
            Dictionary<int, TableDefinition3> tablesById = products.GetProducts().ToDictionary(itemKeySelector);
            // The header is updated before any rows, so a later row failure rolls this update back
            // too when this method owns the scope.
            ErrorResult3 linkResult = GetStore().UpdateLink(new BatchKey(document.GetRevision(), document.GetPayload(), document.GetLevel(), document.GetTitle(), document.GetCode(), document.GetNote()), scope);
            if (linkResult.HasError())
            {
                ErrorInfo linkError = BuildErrorResult(linkResult);
                return new ScalarEntry(linkError.GetCode(), linkError.GetMessage());
            }
            // New entries must be unlinked, must belong to the posted level, and must use an
            // allowed table. The first entry that fails returns at once and leaves earlier inserts
            // uncommitted.
            foreach (LineItem entry in document.GetEntries())
            {
                if (entry.GetLinkedId().HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                if (entry.GetLevel() != document.GetLevel())
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                // A table that is missing from the allowed set but known in tablesById gets a
                // message naming it. An unknown id gets the generic invalid-request message.
                if (!allowedIds.ContainsKey(entry.GetTableId()))
                {
                    TableDefinition3 table = null;
                    tablesById.TryGetValue(entry.GetTableId(), out table);
                    if (table == null)
                    {
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                    }
                    return new ScalarEntry(ResultCode.InvalidRequest, string.Format(LocalizedStrings.LocalizedString060(), table.GetName()));
                }
                StatusFailure insertResult = GetStore().InsertRecord(entry, scope);
                if (insertResult.HasError())
                {
                    ErrorInfo insertError = BuildErrorResult(insertResult);
                    return new ScalarEntry(insertError.GetCode(), insertError.GetMessage());
                }
            }
            // Each updated line is checked against its stored row. The stored row must be unlinked
            // and belong to this level, and the incoming line must have no parent and an offset
            // equal to the level.
            foreach (PaymentDetails line in document.GetLines())
            {
                LineRecordResult existing = GetStore().LoadNullableRange(line.GetId(), scope);
                if (existing.HasError())
                {
                    ErrorInfo existingError = BuildErrorResult(existing);
                    return new ScalarEntry(existingError.GetCode(), existingError.GetMessage());
                }
                if (existing.GetLinkedId().HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                if (line.GetParentId().HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                // For example, with the document at level 5, a stored parent of 5 and a line
                // offset of 4 fail this check.
                if (existing.GetParentId() != document.GetLevel() || line.GetOffset() != document.GetLevel())
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                if (!allowedIds.ContainsKey(line.GetIndex()))
                {
                    TableDefinition3 table = null;
                    tablesById.TryGetValue(line.GetIndex(), out table);
                    if (table == null)
                    {
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                    }
                    return new ScalarEntry(ResultCode.InvalidRequest, string.Format(LocalizedStrings.LocalizedString060(), table.GetName()));
                }
                InternalFailure updateResult = GetStore().UpdateRecord(line, scope);
                if (updateResult.HasError())
                {
                    ErrorInfo updateError = BuildErrorResult(updateResult);
                    return new ScalarEntry(updateError.GetCode(), updateError.GetMessage());
                }
            }
            // A deletion names only the row, so the document's stored rows give each deleted row's
            // table for the allowed-set check that inserts and updates get. A post without
            // deletions reads none.
            ListResult3 storedRows = document.GetTags().Length > 0 ? GetStore().ListEntries(document.GetLevel(), scope) : new ListResult3(new ExtendedRecord2[0]);
            if (storedRows.HasError())
            {
                ErrorInfo storedError = BuildErrorResult(storedRows);
                return new ScalarEntry(storedError.GetCode(), storedError.GetMessage());
            }
            // Each deletion must name an unlinked stored row of this level whose table, read from
            // GetVersion of the matching stored row, is in the allowed set.
            foreach (DeleteRequest3 deletion in document.GetTags())
            {
                LineRecordResult existing = GetStore().LoadNullableRange(deletion.GetId(), scope);
                if (existing.HasError())
                {
                    ErrorInfo existingError = BuildErrorResult(existing);
                    return new ScalarEntry(existingError.GetCode(), existingError.GetMessage());
                }
                if (existing.GetLinkedId().HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                if (existing.GetParentId() != document.GetLevel())
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                // The match is by base number against the id. A row missing from the listed
                // entries is refused like a disallowed table.
                ExtendedRecord2 stored = storedRows.GetRecords().FirstOrDefault(row => row.GetBaseNumber() == deletion.GetId());
                if (stored == null || !allowedIds.ContainsKey(stored.GetVersion()))
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
                InternalFailure deleteResult = GetStore().DeleteRecord(deletion, scope);
                if (deleteResult.HasError())
                {
                    ErrorInfo deleteError = BuildErrorResult(deleteResult);
                    return new ScalarEntry(deleteError.GetCode(), deleteError.GetMessage());
                }
            }
            // A failed commit leaves committed false, so the finally block still rolls back a
            // scope this method opened.
            TableException commitResult = GetStore().CommitTransaction(scope);
            if (commitResult.HasError())
            {
                ErrorInfo commitError = BuildErrorResult(commitResult);
                return new ScalarEntry(commitError.GetCode(), commitError.GetMessage());
            }
            committed = true;
            // -1 stands for "no direction" in the broadcast when the document has no direction id.
            int directionId = -1;
            if (direction.GetDirectionId().HasValue)
            {
                directionId = direction.GetDirectionId().Value;
            }
            BroadcastToSessions(new FlagItem(EventKind.Document, ActionKind2.Changed, false, document.GetLevel(), directionId), document.GetRevision());
            return new ScalarEntry(ResultCode.Success, null);
        }
        finally
        {
            // Rollback and close happen only for a connection opened here. A caller's scope is
            // left open, and on the failure paths above it is not rolled back by this method.
            if (!usesExternalScope)
            {
                if (!committed)
                {
                    GetStore().RollbackTransaction(scope);
                }
                GetStore().CloseConnection(scope);
            }
        }
    }
}
