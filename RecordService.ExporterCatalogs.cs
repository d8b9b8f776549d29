/*
 * Serves catalog reads, catalog edits and payment schedule reallocations by checking the caller's
 * rights, loading the stored connection settings for the request and handing the work to
 * ExporterBridge. Every public method except QueryOperation uses the same frame. When no
 * ConnectionScope is passed in, it looks up an authorized session, checks account rights (and a
 * lock for ApplyChanges and ApplyAllocations), opens a scope through GetStore() and closes that
 * scope in a finally block. When a scope is passed in, those checks are skipped and the caller
 * keeps the scope. Inside the scope, most methods load a ConnectionInfo through LoadRecord, reject
 * unavailable connections or kinds the connection does not allow, and turn store failures into
 * their own result type through BuildErrorResult.
 */
using System;
using System.Collections.Generic;
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Returns the exported catalog of the requested kind as a grouped table. Rights are checked
    /// twice: once against the user's account and once against what the stored connection allows.
    /// Both checks accept either an edit or a view right for the kind.
    /// </summary>
    public ParameterTable ReadDocument(PayloadEnvelope request, ConnectionScope scope)
    {
        // Stays true when the caller supplied the scope, so the finally block leaves that scope
        // open; it becomes false only when this method opens its own scope.
        bool isExternalScope = true;
        UserSession session = null;
        // Kind validation comes before the scope check, so an invalid kind is rejected even when
        // the caller provides a scope.
        if (!PayloadEnvelope.IsKindValid(request.GetKind()))
        {
            return new ParameterTable(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Session lookup and the account checks below run only for calls that bring no scope;
        // calls with a scope skip them, and session then stays null.
        if (scope == null)
        {
            isExternalScope = false;
            // The session is found from the request's revision and payload; no session means the
            // user is not connected.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ParameterTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            // Administrators skip the per-kind rights check. Other accounts pass if they hold
            // either the edit or the view right for the kind; for example, an account with
            // CanViewPayments but not CanEditPayments may read MoneyMovement and CashMovement.
            // Kinds without a case here are not restricted by this switch.
            if (!session.GetAccount().IsAdministrator())
            {
                switch (request.GetKind())
                {
                    case CatalogKind.Entries:
                        if (!session.GetAccount().CanEditEntries() && !session.GetAccount().CanViewEntries())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                    case CatalogKind.MoneyMovement:
                        if (!session.GetAccount().CanEditPayments() && !session.GetAccount().CanViewPayments())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                    case CatalogKind.Expenditure:
                        if (!session.GetAccount().CanEditExpenditures() && !session.GetAccount().CanViewExpenditure())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                    case CatalogKind.BalanceChange:
                        if (!session.GetAccount().CanEditBudget() && !session.GetAccount().CanViewBalanceChange())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                    // CashAccrual is gated by the same pair of rights as BalanceChange:
                    // CanEditBudget or CanViewBalanceChange.
                    case CatalogKind.CashAccrual:
                        if (!session.GetAccount().CanEditBudget() && !session.GetAccount().CanViewBalanceChange())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                    case CatalogKind.CashMovement:
                        if (!session.GetAccount().CanEditPayments() && !session.GetAccount().CanViewPayments())
                        {
                            return new ParameterTable(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                        break;
                }
            }
            // Read paths open the connection with false, while ApplyChanges and ApplyAllocations,
            // which later call CommitTransaction, pass true.
            PayloadFault scopeResult = GetStore().OpenConnection(false);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new ParameterTable(error.GetCode(), error.GetMessage());
            }
            // From here on, the scope belongs to this call and is closed in the finally block.
            scope = scopeResult.GetPayload();
        }

        // Everything from here runs inside try, so a scope opened above is closed on every return
        // path, including the early error returns.
        try
        {
            // Loads the stored connection settings addressed by the request's revision and
            // payload; a store error is mapped through BuildErrorResult into this method's result
            // type.
            RecordResult2 connectionResult = GetStore().LoadRecord(new RawChunkBlob(request.GetRevision(), request.GetPayload()), scope);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new ParameterTable(error.GetCode(), error.GetMessage());
            }
            ConnectionInfo connectionInfo = connectionResult.GetConnectionInfo();
            // An unavailable connection ends the call with OneCConnectionError before any
            // kind-specific check.
            if (!connectionInfo.IsAvailable())
            {
                return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
            }
            // This second gate is on the connection rather than the account: the stored settings
            // must allow edit or view for the kind, and each kind reports its own message. Kinds
            // not listed pass through.
            switch (request.GetKind())
            {
                case CatalogKind.Entries:
                    if (!connectionInfo.AllowsEntriesEdit() && !connectionInfo.AllowsEntriesView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString003());
                    }
                    break;
                case CatalogKind.MoneyMovement:
                    if (!connectionInfo.AllowsMoneyMovementEdit() && !connectionInfo.AllowsMoneyMovementView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString026());
                    }
                    break;
                case CatalogKind.Expenditure:
                    if (!connectionInfo.AllowsExpenditureEdit() && !connectionInfo.AllowsExpenditureView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString062());
                    }
                    break;
                case CatalogKind.BalanceChange:
                    if (!connectionInfo.AllowsBalanceChangeEdit() && !connectionInfo.AllowsBalanceChangeView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString066());
                    }
                    break;
                case CatalogKind.CashAccrual:
                    if (!connectionInfo.AllowsCashAccrualEdit() && !connectionInfo.AllowsCashAccrualView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString129());
                    }
                    break;
                case CatalogKind.CashMovement:
                    if (!connectionInfo.AllowsCashMovementEdit() && !connectionInfo.AllowsCashMovementView())
                    {
                        return new ParameterTable(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString001());
                    }
                    break;
            }

            // The export task is built with -1, no bytes and no report options, so only the
            // connection settings travel with it to ExporterBridge.
            SaveRecord task = new SaveRecord(-1, (byte[])null, connectionResult.GetConnectionInfo(), (ReportOptions2[])null);
            ParameterTable exported = ExporterBridge.SendExportTask(request, task, scope);
            // A failed export is returned unchanged, keeping the exporter's own code and message.
            if (exported.GetMode() != ResultCode.Success)
            {
                return exported;
            }
            // BuildGroups turns the exported methods and parameters into a two-part paged result;
            // the three trailing nulls are passed as they stand.
            PagedResult<TreeNode4, OptionRecord> groups = BuildGroups<TreeNode4, OptionRecord>(exported.GetMethods(), exported.GetParameters(), null, null, null);
            // The grouped result's second array is passed before its first.
            return new ParameterTable(ResultCode.Success, (string)null, groups.GetSecondArray(), groups.GetFirstArray());
        }
        finally
        {
            // Only a scope this method opened is closed; a caller-supplied scope stays open.
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Applies header and footer edits to a catalog of the requested kind. A change whose value is
    /// null goes straight to the store through a kind-specific UpdatePageValue call with null. The
    /// remaining changes are repacked into a new LayoutPacket and sent, with kind-specific lookup
    /// data, to ExporterBridge.SendComplexTask. If no non-null changes remain, the transaction is
    /// committed here and Success is returned without calling the exporter.
    /// </summary>
    public TaggedValue ApplyChanges(LayoutPacket request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        if (!PayloadEnvelope.IsKindValid(request.GetKind()))
        {
            return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        // Both the header and footer arrays must be present, though either may be empty; a null
        // array gives InvalidRequest.
        if (request.GetHeaders() == null)
        {
            return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (request.GetFooters() == null)
        {
            return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new TaggedValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            // Editing requires the session to hold the lock for this catalog kind, keyed by the
            // kind's integer value. Without it, the call fails with NoLockError before any rights
            // or store work.
            SegmentKey lockKey = new SegmentKey((int)request.GetKind(), false);
            if (!ContainsSession(lockKey, session))
            {
                return new TaggedValue(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }
            // Unlike ReadDocument, only edit rights count here, and administrators pass every
            // case. BalanceChange and CashAccrual both require CanEditBudget; MoneyMovement and
            // CashMovement both require CanEditPayments.
            switch (request.GetKind())
            {
                case CatalogKind.Entries:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
                case CatalogKind.MoneyMovement:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditPayments())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
                case CatalogKind.Expenditure:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditExpenditures())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
                case CatalogKind.BalanceChange:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditBudget())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
                case CatalogKind.CashAccrual:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditBudget())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
                case CatalogKind.CashMovement:
                    if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditPayments())
                    {
                        return new TaggedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }
                    break;
            }
            // Opened with true, as in ApplyAllocations. This method calls CommitTransaction only
            // on the path where nothing is left to send to the exporter.
            PayloadFault scopeResult = GetStore().OpenConnection(true);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new TaggedValue(error.GetCode(), error.GetMessage());
            }
            scope = scopeResult.GetPayload();
        }

        try
        {
            RecordResult2 connectionResult = GetStore().LoadRecord(new RawChunkBlob(request.GetRevision(), request.GetPayload()), scope);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new TaggedValue(error.GetCode(), error.GetMessage());
            }
            // The task is built before the availability check and is used only by the
            // SendComplexTask calls further down.
            SaveRecord task = new SaveRecord(-1, (byte[])null, connectionResult.GetConnectionInfo(), (ReportOptions2[])null);
            if (!connectionResult.GetConnectionInfo().IsAvailable())
            {
                return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
            }
            // Starts true and is replaced in each case by the inverse of the connection's
            // read-only flag for that kind.
            bool canModify = true;
            switch (request.GetKind())
            {
                // Each case repeats one pattern. It requires the connection's edit permission for
                // the kind and reads its read-only flag. It then splits headers and footers into
                // null-valued changes, written to the store at once, and non-null ones, kept for
                // the exporter.
                case CatalogKind.Entries:
                {
                    // Only the edit permission is accepted here; a connection that only allows
                    // viewing entries is rejected with OneCConnectionError.
                    if (!connectionResult.GetConnectionInfo().AllowsEntriesEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString003());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsEntriesReadOnly();
                    // The capacity is the full header count, an upper bound because null-valued
                    // changes are not added.
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        // A null value is handled here and never reaches the exporter: its id is
                        // passed to the store with null. For headers with ids 4, 9 and 12 where
                        // only 9 has a null value, the store is called for 9 and the list ends up
                        // holding 4 and 12.
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue01(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    // A read-only catalog rejects any remaining non-null header with
                    // InvalidRequest. The null-valued headers were already sent to the store by
                    // the loop above, and footers are not subject to this check.
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    // Footers follow the same split, using the footer-specific store call for this
                    // kind.
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue02(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    // When every change was null-valued, or both arrays were empty, the store work
                    // is committed and the exporter is not called. Example: one null header and
                    // one null footer give two store calls, a commit and Success.
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    // The packet sent onward keeps the request's revision, payload and kind but
                    // holds only the non-null changes.
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    // Entries edits pass the current items as lookup data; session is null here
                    // when the caller supplied the scope.
                    TableRecord2 items = QueryItemsCore(new BlobRecord5(request.GetRevision(), request.GetPayload()), scope, session, false);
                    if (items.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(items.GetMode(), items.GetDescription());
                    }
                    // The exporter's result is returned as is; this method does not commit on this
                    // path.
                    return ExporterBridge.SendComplexTask(packet, task, items, scope, null, null);
                }
                // MoneyMovement follows the same pattern with its own store calls and read-only
                // flag, and uses a dependency graph from LoadDependencyGraph as lookup data.
                case CatalogKind.MoneyMovement:
                {
                    if (!connectionResult.GetConnectionInfo().AllowsMoneyMovementEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString026());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsMoneyMovementReadOnly();
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue03(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue04(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    ViewSchema graph = LoadDependencyGraph(new ByteBlobRecord(request.GetRevision(), request.GetPayload()), scope, false);
                    if (graph.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(graph.GetMode(), graph.GetDescription());
                    }
                    return ExporterBridge.SendComplexTask(packet, task, graph, scope, null, null);
                }
                // Expenditure passes a record graph and, when the connection is set up for them,
                // two optional lookups.
                case CatalogKind.Expenditure:
                {
                    if (!connectionResult.GetConnectionInfo().AllowsExpenditureEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString062());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsExpenditureReadOnly();
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue05(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue06(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, session, false);
                    if (graph.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(graph.GetMode(), graph.GetDescription());
                    }
                    TableRecord2 items = null;
                    // Items are loaded only when the connection allows entries edit and the
                    // entries catalog, key field and name field are all non-empty; otherwise null
                    // goes to the exporter. For example, an empty entries name field leaves items
                    // null even when edit is allowed.
                    if (connectionResult.GetConnectionInfo().AllowsEntriesEdit()
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetEntriesCatalog())
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetEntriesKeyField())
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetEntriesNameField()))
                    {
                        items = QueryItemsCore(new BlobRecord5(request.GetRevision(), request.GetPayload()), scope, session, false);
                        if (items.GetMode() != ResultCode.Success)
                        {
                            return new TaggedValue(items.GetMode(), items.GetDescription());
                        }
                    }
                    TableDefinition4 entries = null;
                    // Balance change entries are loaded under the same rule, using the balance
                    // change catalog, key field and name field.
                    if (connectionResult.GetConnectionInfo().AllowsBalanceChangeEdit()
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetBalanceChangeCatalog())
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetBalanceChangeKeyField())
                        && !string.IsNullOrEmpty(connectionResult.GetConnectionInfo().GetBalanceChangeNameField()))
                    {
                        entries = LoadEntriesCore(new ByteArrayRecord(request.GetRevision(), request.GetPayload()), scope, session, false);
                        if (entries.GetMode() != ResultCode.Success)
                        {
                            return new TaggedValue(entries.GetMode(), entries.GetDescription());
                        }
                    }
                    // Either optional lookup may reach the exporter as null, while graph has
                    // already passed its success check.
                    return ExporterBridge.SendComplexTask(packet, task, graph, scope, items, entries);
                }
                // BalanceChange uses the entries from LoadEntriesCore as its lookup data.
                case CatalogKind.BalanceChange:
                {
                    if (!connectionResult.GetConnectionInfo().AllowsBalanceChangeEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString066());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsBalanceChangeReadOnly();
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue07(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue08(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    TableDefinition4 entries = LoadEntriesCore(new ByteArrayRecord(request.GetRevision(), request.GetPayload()), scope, session, false);
                    if (entries.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(entries.GetMode(), entries.GetDescription());
                    }
                    return ExporterBridge.SendComplexTask(packet, task, entries, scope, null, null);
                }
                // CashAccrual uses the relations list from ListRelations as its lookup data.
                case CatalogKind.CashAccrual:
                {
                    if (!connectionResult.GetConnectionInfo().AllowsCashAccrualEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString129());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsCashAccrualReadOnly();
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue09(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue10(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    ItemSource relations = ListRelations(new RecordListRequest(request.GetRevision(), request.GetPayload()), scope, false);
                    if (relations.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(relations.GetMode(), relations.GetDescription());
                    }
                    return ExporterBridge.SendComplexTask(packet, task, relations, scope, null, null);
                }
                // CashMovement uses the records from QueryRecords as its lookup data.
                case CatalogKind.CashMovement:
                {
                    if (!connectionResult.GetConnectionInfo().AllowsCashMovementEdit())
                    {
                        return new TaggedValue(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString001());
                    }
                    canModify = !connectionResult.GetConnectionInfo().IsCashMovementReadOnly();
                    List<ItemChange> headers = new List<ItemChange>(request.GetHeaders().Length);
                    foreach (ItemChange change in request.GetHeaders())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue11(scope, change.GetId(), null);
                        }
                        else
                        {
                            headers.Add(change);
                        }
                    }
                    if (!canModify && headers.Count > 0)
                    {
                        return new TaggedValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString070());
                    }
                    List<ItemChange> footers = new List<ItemChange>(request.GetFooters().Length);
                    foreach (ItemChange change in request.GetFooters())
                    {
                        if (change.GetValue() == null)
                        {
                            GetStore().UpdatePageValue12(scope, change.GetId(), null);
                        }
                        else
                        {
                            footers.Add(change);
                        }
                    }
                    if (headers.Count == 0 && footers.Count == 0)
                    {
                        GetStore().CommitTransaction(scope);
                        return new TaggedValue(ResultCode.Success, (string)null);
                    }
                    LayoutPacket packet = new LayoutPacket(request.GetRevision(), request.GetPayload(), request.GetKind(), headers.ToArray(), footers.ToArray());
                    SchemaTable records = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
                    if (records.GetMode() != ResultCode.Success)
                    {
                        return new TaggedValue(records.GetMode(), records.GetDescription());
                    }
                    return ExporterBridge.SendComplexTask(packet, task, records, scope, null, null);
                }
                // Reached only for a kind that IsKindValid accepts but none of the six cases above
                // handles.
                default:
                    return new TaggedValue(ResultCode.UnforeseenBranch, LocalizedStrings.LocalizedString160());
            }
        }
        finally
        {
            // Only a scope opened by this method is closed; no explicit rollback is issued here.
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Accepts its arguments but does no work: every call returns OperationNotImplemented with a
    /// localized message.
    /// </summary>
    public ValueRecord2 QueryOperation(BatchPayload request, ConnectionScope scope)
    {
        return new ValueRecord2(ResultCode.OperationNotImplemented, LocalizedStrings.LocalizedString119());
    }

    /// <summary>
    /// Moves payment schedule entries to new dates and ordinals. The request's items are matched by
    /// id against the batch details stored under the request's revision8 value. Matched details
    /// take the new date and ordinal, their stored rows go through UpdatePageNumber, and the
    /// changed set is sent to ExporterBridge.SendImportTask as income or not. Any return before a
    /// successful commit leaves committed false, so the finally block rolls back a scope this
    /// method opened.
    /// </summary>
    public SavedState ApplyAllocations(ItemListRecord request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        // Set only after CommitTransaction succeeds; the finally block uses it to decide whether
        // to roll back.
        bool committed = false;
        // A null item array gives InvalidRequest; an empty one is accepted and produces an empty
        // changed set.
        if (request.GetItems() == null)
        {
            return new SavedState(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new SavedState(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            // The lock checked here is keyed by the request's revision8 value rather than by a
            // catalog kind.
            MaxSizeLimit lockKey = new MaxSizeLimit(request.GetRevision8());
            if (!ContainsSession(lockKey, session))
            {
                return new SavedState(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }
            // This is the first rights gate for non-administrators. The account needs the payments
            // edit or view right and also Edit or EditAndReady on expense or income rights. The
            // right for the specific direction is checked later, once the payment document has
            // been read.
            if (!session.GetAccount().IsAdministrator())
            {
                if (!session.GetAccount().CanEditPayments() && !session.GetAccount().CanViewPayments())
                {
                    return new SavedState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                // Passes if either side qualifies. For example, expense rights of Edit with income
                // rights that are neither Edit nor EditAndReady pass here, but fail later for any
                // payment whose direction is not Expenditure.
                if (session.GetAccount().GetExpenseRights() != EditMode2.Edit && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady
                    && session.GetAccount().GetIncomeRights() != EditMode2.Edit && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                {
                    return new SavedState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }
            PayloadFault scopeResult = GetStore().OpenConnection(true);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            // From here on, the scope belongs to this call, and the finally block rolls it back or
            // closes it.
            scope = scopeResult.GetPayload();
        }

        try
        {
            RecordResult2 connectionResult = GetStore().LoadRecord(new RawChunkBlob(request.GetRevision(), request.GetPayload()), scope);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            // Loads the report options stored under the connection's options key; they go into the
            // import task, while the export paths pass null.
            ListFailure optionsResult = GetStore().LoadPages(connectionResult.GetConnectionInfo().GetOptionsKey(), scope);
            if (optionsResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(optionsResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            ConnectionInfo connectionInfo = connectionResult.GetConnectionInfo();
            // Availability is checked only after the options have loaded, so an options error is
            // reported first even when the connection is unavailable.
            if (!connectionInfo.IsAvailable())
            {
                return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
            }
            // Reads the payment document addressed by revision, payload and revision8; its pay
            // direction decides which rights and which document settings apply.
            RecordResult3 paymentResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetRevision8()), scope);
            if (paymentResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(paymentResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            // The stored document's pay direction is converted to FMAPayDirection before
            // branching.
            FMAPayDirection direction = PayDirectionConverter.ToPayDirection(paymentResult.GetDocument().GetPayDirection());
            // Any direction other than Expenditure takes the income branch.
            if (direction == FMAPayDirection.Expenditure)
            {
                // The session != null guard skips this check when the caller supplied the scope,
                // because no session was looked up then.
                if (session != null && !session.GetAccount().IsAdministrator()
                    && session.GetAccount().GetExpenseRights() != EditMode2.Edit && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                {
                    return new SavedState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                // The connection must enable the expense document and give it a non-empty name;
                // each failure returns its own message.
                if (!connectionInfo.IsExpenseDocumentEnabled())
                {
                    return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString057());
                }
                if (string.IsNullOrEmpty(connectionInfo.GetExpenseDocumentName()))
                {
                    return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString108());
                }
            }
            else
            {
                if (session != null && !session.GetAccount().IsAdministrator()
                    && session.GetAccount().GetIncomeRights() != EditMode2.Edit && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                {
                    return new SavedState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                // The income document has the same two requirements, with its own messages.
                if (!connectionInfo.IsIncomeDocumentEnabled())
                {
                    return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString057());
                }
                if (string.IsNullOrEmpty(connectionInfo.GetIncomeDocumentName()))
                {
                    return new SavedState(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString105());
                }
            }

            // Indexes the requested entries by id; the indexer overwrites, so with duplicate ids
            // the last entry in the request wins.
            Dictionary<int, ScheduleEntry> entriesById = new Dictionary<int, ScheduleEntry>(request.GetItems().Length);
            foreach (ScheduleEntry entry in request.GetItems())
            {
                entriesById[entry.GetId()] = entry;
            }
            // Lists the stored batch details held under the same revision8 value used for the lock
            // and the document read.
            ItemsResult5 batchResult = GetStore().ListDetails(request.GetRevision8(), scope);
            if (batchResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(batchResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            // Sized by the number of distinct requested ids; the list grows if more stored details
            // match.
            List<BatchEntry> changed = new List<BatchEntry>(entriesById.Count);
            // Only stored details whose schedule id appears in the request are changed, and
            // requested ids with no stored detail are dropped. Example: request ids 5 and 7
            // against stored schedule ids 5, 6 and 7 give two changed entries, 5 and 7, each with
            // the requested date and ordinal; 6 is left alone.
            foreach (BatchEntry batchEntry in batchResult.GetItems())
            {
                ScheduleEntry match = null;
                if (entriesById.TryGetValue(batchEntry.GetScheduleId(), out match))
                {
                    batchEntry.SetDate(match.GetDate());
                    batchEntry.SetOrdinal(match.GetOrdinal());
                    changed.Add(batchEntry);
                }
            }
            // Each changed entry's schedule id goes to UpdatePageNumber before the import. The
            // first failure returns at once, and the finally block rolls back when this method
            // owns the scope.
            foreach (BatchEntry batchEntry in changed)
            {
                ErrorResult2 deleted = GetStore().UpdatePageNumber(scope, batchEntry.GetScheduleId());
                if (deleted.HasError())
                {
                    ErrorInfo error = BuildErrorResult(deleted);
                    return new SavedState(error.GetCode(), error.GetMessage());
                }
            }
            // isIncome is true only for Receipts; any other direction, including Expenditure,
            // sends false.
            bool isIncome = false;
            if (direction == FMAPayDirection.Receipts)
            {
                isIncome = true;
            }
            // The batch carries -1 and no bytes, together with the changed entries and the
            // direction flag.
            BatchPayload payload = new BatchPayload(-1, (byte[])null, changed.ToArray(), isIncome);
            // Unlike the export tasks, this task includes the loaded report options.
            SaveRecord task = new SaveRecord(-1, (byte[])null, connectionInfo, optionsResult.GetItems());
            SavedState imported = ExporterBridge.SendImportTask(payload, task);
            // An import failure is returned unchanged and, with committed still false, triggers
            // the rollback below.
            if (imported.GetMode() != ResultCode.Success)
            {
                return imported;
            }
            // The commit runs only after the store updates and the import have both succeeded; a
            // commit error is returned like any other store error.
            TableException commitResult = GetStore().CommitTransaction(scope);
            if (commitResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(commitResult);
                return new SavedState(error.GetCode(), error.GetMessage());
            }
            committed = true;
            return new SavedState(ResultCode.Success, (string)null);
        }
        finally
        {
            if (!isExternalScope)
            {
                // A scope opened here is rolled back unless the commit succeeded, then closed. A
                // caller-supplied scope is neither rolled back nor closed.
                if (!committed)
                {
                    GetStore().RollbackTransaction(scope);
                }
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Returns the value from the store's GetNextNumber call, wrapped as a CallResult.
    /// Non-administrators need CanListReferences. No ConnectionInfo is loaded, and the request
    /// supplies only the revision and payload used to find the session.
    /// </summary>
    public CallResult ListReferences(LockRequest request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new CallResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (NameHolder)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanListReferences())
            {
                return new CallResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (NameHolder)null);
            }
            PayloadFault scopeResult = GetStore().OpenConnection(false);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new CallResult(error.GetCode(), error.GetMessage(), (NameHolder)null);
            }
            scope = scopeResult.GetPayload();
        }

        try
        {
            // On error the third CallResult argument is null; on success it carries the store's
            // value.
            NextNumberResult numberResult = GetStore().GetNextNumber(scope);
            if (numberResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(numberResult);
                return new CallResult(error.GetCode(), error.GetMessage(), (NameHolder)null);
            }
            return new CallResult(ResultCode.Success, (string)null, numberResult.GetValue());
        }
        finally
        {
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Uses the same frame and the same CanListReferences check as ListReferences, but reads its
    /// value through GetNextNumberAgain.
    /// </summary>
    public CallResult ListHistory(LockRequest request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new CallResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (NameHolder)null);
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanListReferences())
            {
                return new CallResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (NameHolder)null);
            }
            PayloadFault scopeResult = GetStore().OpenConnection(false);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new CallResult(error.GetCode(), error.GetMessage(), (NameHolder)null);
            }
            scope = scopeResult.GetPayload();
        }

        try
        {
            NextNumberResult numberResult = GetStore().GetNextNumberAgain(scope);
            if (numberResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(numberResult);
                return new CallResult(error.GetCode(), error.GetMessage(), (NameHolder)null);
            }
            return new CallResult(ResultCode.Success, (string)null, numberResult.GetValue());
        }
        finally
        {
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Exports the balance change summary as columns and root nodes. Only view rights matter here.
    /// Non-administrator accounts need CanViewBalanceChange, and the connection must allow balance
    /// change view; edit permission alone does not pass.
    /// </summary>
    public SchemaDefinition ReadSummary(PayloadRecord4 request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new SchemaDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanViewBalanceChange())
            {
                return new SchemaDefinition(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }
            PayloadFault scopeResult = GetStore().OpenConnection(false);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new SchemaDefinition(error.GetCode(), error.GetMessage());
            }
            scope = scopeResult.GetPayload();
        }

        try
        {
            RecordResult2 connectionResult = GetStore().LoadRecord(new RawChunkBlob(request.GetRevision(), request.GetPayload()), scope);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new SchemaDefinition(error.GetCode(), error.GetMessage());
            }
            ConnectionInfo connectionInfo = connectionResult.GetConnectionInfo();
            if (!connectionInfo.IsAvailable())
            {
                return new SchemaDefinition(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
            }
            // Only the view permission is checked, whereas in ReadDocument the edit permission
            // alone would also pass.
            if (!connectionInfo.AllowsBalanceChangeView())
            {
                return new SchemaDefinition(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString068());
            }
            SaveRecord task = new SaveRecord(-1, (byte[])null, connectionResult.GetConnectionInfo(), (ReportOptions2[])null);
            SchemaDefinition exported = ExporterBridge.ExecuteExportTask(request, task, scope);
            if (exported.GetMode() != ResultCode.Success)
            {
                return exported;
            }
            // A successful export is rebuilt from its columns and root nodes with a null message.
            return new SchemaDefinition(ResultCode.Success, (string)null, exported.GetColumns(), exported.GetRootNodes());
        }
        finally
        {
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Returns entries as column and table definitions through ExporterBridge.ExecuteImportTask. As
    /// in ReadSummary, only view rights count: CanViewEntries on the account for
    /// non-administrators, and AllowsEntriesView on the connection.
    /// </summary>
    public DatabaseSchema ReadDetails(PayloadRecord4 request, ConnectionScope scope)
    {
        bool isExternalScope = true;
        UserSession session = null;
        if (scope == null)
        {
            isExternalScope = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new DatabaseSchema(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanViewEntries())
            {
                return new DatabaseSchema(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }
            PayloadFault scopeResult = GetStore().OpenConnection(false);
            if (scopeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(scopeResult);
                return new DatabaseSchema(error.GetCode(), error.GetMessage());
            }
            scope = scopeResult.GetPayload();
        }

        try
        {
            RecordResult2 connectionResult = GetStore().LoadRecord(new RawChunkBlob(request.GetRevision(), request.GetPayload()), scope);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new DatabaseSchema(error.GetCode(), error.GetMessage());
            }
            ConnectionInfo connectionInfo = connectionResult.GetConnectionInfo();
            if (!connectionInfo.IsAvailable())
            {
                return new DatabaseSchema(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString101());
            }
            if (!connectionInfo.AllowsEntriesView())
            {
                return new DatabaseSchema(ResultCode.OneCConnectionError, LocalizedStrings.LocalizedString005());
            }
            SaveRecord task = new SaveRecord(-1, (byte[])null, connectionResult.GetConnectionInfo(), (ReportOptions2[])null);
            DatabaseSchema imported = ExporterBridge.ExecuteImportTask(request, task, scope);
            if (imported.GetMode() != ResultCode.Success)
            {
                return imported;
            }
            // Success is rebuilt from the returned column and table definitions; failures were
            // already returned unchanged above.
            return new DatabaseSchema(ResultCode.Success, (string)null, imported.GetColumnDefinitions(), imported.GetTableDefinitions());
        }
        finally
        {
            if (!isExternalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }
}
