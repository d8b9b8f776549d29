/*
 * Implements three report operations on a store reached through GetStore(). CreateRecord reads a
 * report with its related id lists and, on request, its sections. UpdateRecords checks a new
 * layout and then rewrites the report's stored data. FetchRecords lists the profiles a session may
 * see, grouped under folders. Each method either works inside a ConnectionScope supplied by the
 * caller or, when scope is null, finds the user session itself, checks rights, opens its own
 * connection and closes it in a finally block. CreateRecord can take a per-record lock, and
 * UpdateRecords refuses to run on its own connection unless the session holds that lock; every
 * store call is checked with HasError, and the first error becomes the result through
 * BuildErrorResult.
 */
using System.Collections.Generic;

internal sealed partial class RecordService {

    /// <summary>
    /// Returns a ReportPackage with the report definition for request.GetRecordId(), plus the
    /// section payloads when GetIncludeSections is set. A failure comes back as a package holding a
    /// result code, a message and a null definition, so callers must check the code before using
    /// the definition.
    /// </summary>
    public ReportPackage CreateRecord(AccessCheckRequest request, ConnectionScope scope) {
        // False means this method opened the connection, so the finally block must close it and
        // release any lock taken here.
        bool scopeProvided = true;
        RecordService.UserSession session = null;
        // Built from the record id; UpdateRecords builds the same key type from its layout kind to
        // check that the session still holds this lock.
        MaxSizeLimit2 lockKey = new MaxSizeLimit2(request.GetRecordId());
        // True only while a lock taken here must be released on exit. It is cleared just before
        // the successful return, so the lock outlives a successful call.
        bool locked = false;

        // With a caller-supplied scope, the session, rights and lock steps are all skipped, and
        // the connection is left for the caller to close.
        if (scope == null) {
            scopeProvided = false;
            // The session is found from the request's revision and payload; a null result means no
            // matching logged-in user, and nothing has been locked or opened yet.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ReportPackage(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);

            // Administrators skip the view-mode check. Any other account must be in ViewMode.Edit,
            // so a read-only user cannot open the record here even when no lock is requested.
            if (!session.GetAccount().IsAdministrator()) {
                ViewMode mode = session.GetAccount().GetViewMode();
                if (mode != ViewMode.Edit)
                    return new ReportPackage(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // Locking is optional per request. AddOrGetSession registers this session under the
            // key, and a non-null return is treated as the session that already holds it; that
            // holder's login goes into the blocked message.
            if (request.GetLockRecord()) {
                RecordService.UserSession holder = AddOrGetSession(lockKey, session);
                if (holder != null)
                    return new ReportPackage(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), holder.GetAccount().GetLogin()), null);

                // From here, any exit that does not clear this flag releases the lock again.
                locked = true;
            }

            // The connection is opened after the lock is taken. If opening fails, the return
            // happens outside the try block, so the lock taken above is released here.
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError()) {
                if (locked)
                    RemoveSessionMapping(lockKey, session);
                RecordService.ErrorInfo error = BuildErrorResult(connection);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            // From here, scope refers to the connection this method opened, which the finally
            // block closes.
            scope = connection.GetPayload();
        }

        // Every return inside this block, including the error returns, runs the finally block.
        // That is how a failed read releases the lock taken above.
        try {
            TableDefinition4 tableSection = null;
            TableRecord2 recordSection = null;
            NestedGraphRecord graphSection = null;
            ViewSchema viewSection = null;
            ItemSource itemSection = null;
            SchemaTable schemaSection = null;
            TableDefinition2 definitionSection = null;

            // Sections are loaded only on request. A non-success status ends the call before the
            // report itself is read.
            if (request.GetIncludeSections()) {
                // The false argument is passed unchanged to LoadSections. Its seven parts are
                // copied into locals for the final package.
                RecordService.ImportBatch sections = LoadSections(request.GetRevision(), request.GetPayload(), scope, false);
                if (sections.status != ResultCode.Success)
                    return new ReportPackage(sections.status, sections.message, null);

                tableSection = sections.payload;
                recordSection = sections.details;
                graphSection = sections.history;
                viewSection = sections.entries;
                itemSection = sections.errors;
                schemaSection = sections.profile;
                definitionSection = sections.meta;
            }

            // Reads the report row and then sixteen related lists for the same record id. The
            // first error aborts the call, and when a lock is held the finally block releases it.
            ReportEditRequest report = GetStore().ReadReport(request.GetRecordId(), scope);
            if (report.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(report);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            TableQueryFailure records = GetStore().GetItemList(request.GetRecordId(), scope);
            if (records.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(records);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            ChildRecords children = GetStore().GetSegmentList(request.GetRecordId(), scope);
            if (children.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(children);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult indexes = GetStore().GetIdList(request.GetRecordId(), scope);
            if (indexes.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(indexes);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            // Each local name decides where its list lands in the ReportDefinition constructor
            // below, so swapping two reads here changes which field each list fills.
            IdListResult offsets = GetStore().ReadIntList01(request.GetRecordId(), scope);
            if (offsets.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(offsets);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult lengths = GetStore().ReadIntList02(request.GetRecordId(), scope);
            if (lengths.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(lengths);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult widths = GetStore().ReadIntList03(request.GetRecordId(), scope);
            if (widths.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(widths);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult heights = GetStore().ReadIntList04(request.GetRecordId(), scope);
            if (heights.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(heights);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult flags = GetStore().ReadIntList05(request.GetRecordId(), scope);
            if (flags.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(flags);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult marks = GetStore().ReadIntList06(request.GetRecordId(), scope);
            if (marks.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(marks);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult orders = GetStore().ReadIntList07(request.GetRecordId(), scope);
            if (orders.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(orders);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult sizes = GetStore().ReadIntList08(request.GetRecordId(), scope);
            if (sizes.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(sizes);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult counts = GetStore().ReadIntList09(request.GetRecordId(), scope);
            if (counts.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(counts);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult keys = GetStore().ReadIntList10(request.GetRecordId(), scope);
            if (keys.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(keys);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult groups = GetStore().ReadIntList11(request.GetRecordId(), scope);
            if (groups.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(groups);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult tags = GetStore().ReadIntList12(request.GetRecordId(), scope);
            if (tags.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(tags);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            IdListResult weights = GetStore().ReadIntList13(request.GetRecordId(), scope);
            if (weights.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(weights);
                return new ReportPackage(error.GetCode(), error.GetMessage(), null);
            }

            // The arguments are positional: report values, then the record and child lists, then
            // the id lists, with more report values mixed in. The order must match the
            // ReportDefinition constructor exactly. The forceRefresh member is passed through
            // unchanged.
            ReportDefinition definition = new ReportDefinition(request.GetRecordId(), report.GetTitle(), report.GetSortOrder(), report.GetSubtitle(), report.GetFooter(), report.GetLeftOperand(), report.GetRightOperand(), report.GetMinimum(), report.GetMaximum(), report.GetDefaultValue(),
                records.GetRecords(), children.GetItems(), indexes.GetIds(), offsets.GetIds(), lengths.GetIds(), widths.GetIds(), heights.GetIds(), flags.GetIds(), marks.GetIds(), orders.GetIds(), sizes.GetIds(),
                counts.GetIds(), report.GetAlternateValue(), keys.GetIds(), groups.GetIds(), report.GetStartTime(), report.GetEndTime(), report.GetView(), report.GetSource(), tags.GetIds(), weights.GetIds(), report.GetExtraValue(),
                forceRefresh);
            // Clearing the flag keeps the lock after a successful read, so the session goes on
            // holding it for a later UpdateRecords call, which checks for it.
            locked = false;
            // Without sections the short package form is used. With them, fourteen section arrays
            // follow the definition in a fixed order, two from each loaded section.
            if (!request.GetIncludeSections())
                return new ReportPackage(ResultCode.Success, null, definition);
            else
                return new ReportPackage(ResultCode.Success, null, definition, tableSection.GetColumns(), tableSection.GetNodes(), recordSection.GetColumns(), recordSection.GetRows(), graphSection.GetChildren(), graphSection.GetLinks(), viewSection.GetViewColumns(), viewSection.GetViewRelations(),
                    itemSection.GetRows(), itemSection.GetTreeNodes(), schemaSection.GetColumns(), schemaSection.GetTables(), definitionSection.GetColumnDefinitions(), definitionSection.GetIndexDefinitions());
        } finally {
            // Cleanup applies only to a connection opened here. The lock is released if still
            // flagged, and then the connection is closed.
            if (!scopeProvided) {
                if (locked)
                    RemoveSessionMapping(lockKey, session);

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Replaces the stored layout of the report whose id is request.GetLayout().GetKind(). It
    /// checks the layout, deletes fifteen kinds of existing data for that id, updates the report,
    /// reinserts its columns and relinks fourteen id lists, then commits when it owns the
    /// connection. The ScalarNode result carries only a code and a message.
    /// </summary>
    public ScalarNode UpdateRecords(ReportLayoutRecord request, ConnectionScope scope) {
        bool scopeProvided = true;
        RecordService.UserSession session = null;
        // Set only after a successful commit. While it is false, the finally block rolls back the
        // transaction opened here.
        bool committed = false;
        // Maps each block's order value to its binding. Entries use it to find their block, and
        // later passes use it to check coverage and to carry the inserted ids.
        Dictionary<int, RecordService.ItemBinding> bindings = new Dictionary<int, RecordService.ItemBinding>();

        // All fourteen id lists must be non-null, though an empty list passes and simply links
        // nothing. These checks run before any session lookup, so they also apply when the caller
        // supplies a scope.
        if (request.GetLayout().GetKeys() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetGroups() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetLengths() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetWidths() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetMarks() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetOrders() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetFlags() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetHeights() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetOffsets() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetIndexes() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetSizes() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetCounts() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetTags() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        if (request.GetLayout().GetWeights() == null)
            return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

        // On its own connection this method does not take a lock as CreateRecord does; it requires
        // one the session already holds.
        if (scope == null) {
            scopeProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new ScalarNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());

            if (!session.GetAccount().IsAdministrator()) {
                ViewMode mode = session.GetAccount().GetViewMode();
                if (mode != ViewMode.Edit)
                    return new ScalarNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            // The lock key comes from the layout kind, which is also the report id used below. If
            // this session does not hold that key, the update is refused with NoLockError. This
            // method never releases the lock.
            if (!ContainsSession(new MaxSizeLimit2(request.GetLayout().GetKind()), session))
                return new ScalarNode(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());

            // The connection is opened with true and paired with CommitTransaction or
            // RollbackTransaction below. On this path, all deletes, inserts and links are
            // committed or rolled back together.
            PayloadFault connection = GetStore().OpenConnection(true);
            if (connection.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(connection);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            scope = connection.GetPayload();
        }

        try {
            // These checks sit inside the try block, so a rejected layout still passes through
            // finally, which rolls back and closes the connection opened above.
            if (!ReportDefinition.IsValidLevel(request.GetLayout().GetPrimaryLevel()))
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (!ReportDefinition.IsValidLevel(request.GetLayout().GetSecondaryLevel()))
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (!ReportDefinition.IsValidStatus(request.GetLayout().GetStatus()))
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (!ReportDefinition.IsValidMode(request.GetLayout().GetMode()))
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

            // Blocks and entries must both be present and non-empty; an empty array is rejected
            // like a null one.
            if (request.GetLayout().GetBlocks() == null)
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (request.GetLayout().GetBlocks().Length == 0)
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (request.GetLayout().GetEntries() == null)
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            if (request.GetLayout().GetEntries().Length == 0)
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

            // At least one of the six rules must have a non-negative root id. For example, roots
            // of -1, -1, 0, -1, -1, -1 pass because the third is 0, while six roots of -1 are
            // rejected.
            if (request.GetLayout().GetDefaultRule().GetRootId() < 0 && request.GetLayout().GetActiveRule().GetRootId() < 0 && request.GetLayout().GetFallbackRule().GetRootId() < 0 && request.GetLayout().GetOverrideRule().GetRootId() < 0 && request.GetLayout().GetExtraRule().GetRootId() < 0 && request.GetLayout().GetOwnerRule().GetRootId() < 0)
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

            // First pass: each block is keyed by its order. Two blocks with the same order, such
            // as 3 and 3, make the request invalid.
            foreach (ColumnInfo column in request.GetLayout().GetBlocks()) {
                if (bindings.ContainsKey(column.GetOrder()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                if (!ColumnInfo.IsValidKind(column.GetKind()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                RecordService.ItemBinding binding = new RecordService.ItemBinding();
                binding.owner = column;
                // isReady stays false until an entry refers to this block.
                binding.isReady = false;

                bindings[column.GetOrder()] = binding;
            }

            // Second pass: each entry must name an existing block order and have a valid column
            // type value and segmentation. Its block's period type must also suit the entry's
            // column type.
            foreach (ReportColumnInfo reportColumn in request.GetLayout().GetEntries()) {
                if (!bindings.ContainsKey(reportColumn.GetOrder()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                if (!ReportColumnInfo.IsValidSegmentationIndex(reportColumn.GetColumnTypeValue()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                if (!ReportColumnInfo.IsValidSegmentationType(reportColumn.GetSegmentation()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                // Any segmentation other than NoSegmentation is allowed only when the layout has
                // exactly one entry. With two entries, one segmented entry makes the whole request
                // invalid.
                if (reportColumn.GetSegmentation() != TortaRo.Common.ReportColumnSegmentationType.NoSegmentation && request.GetLayout().GetEntries().Length != 1)
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                RecordService.ItemBinding binding = bindings[reportColumn.GetOrder()];

                if (!ReportColumnInfo.IsPeriodApplicable(binding.owner.GetPeriodType(), reportColumn.GetColumnType()))
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

                // Several entries may refer to one block, and any one of them marks it ready.
                binding.isReady = true;
            }

            // Third pass: every block needs at least one entry. For blocks with orders 1 and 2 and
            // entries that refer only to 1, block 2 is still not ready and the request fails.
            foreach (RecordService.ItemBinding binding in bindings.Values) {
                if (!binding.isReady)
                    return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }

            // The layout kind serves as the report id for every read, delete and link that
            // follows.
            int reportId = request.GetLayout().GetKind();

            ReportEditRequest report = GetStore().ReadReport(reportId, scope);
            if (report.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(report);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }
            // A report whose GetIsEditable is true is refused with its own message, before
            // anything is deleted.
            if (report.GetIsEditable())
                return new ScalarNode(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString015());

            // Fifteen delete calls clear the report's existing data by id before it is written
            // again. On an owned connection, any failure returns and the finally block rolls back
            // the deletions already made.
            GeneralFault cleared = GetStore().DeleteNoteById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteTagById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteLinkById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteFileById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteChunkById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteBlobById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteVoteById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteBadgeById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteRuleById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteQuotaById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteTokenById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteGroupById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteSlotById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteTopicById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            cleared = GetStore().DeleteStampById(reportId, scope);
            if (cleared.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(cleared);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            // The report row is updated from the layout only after every deletion has succeeded.
            ReportError updated = GetStore().UpdateReport(request.GetLayout(), scope);
            if (updated.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(updated);
                return new ScalarNode(error.GetCode(), error.GetMessage());
            }

            // Each block is inserted as a name, report id and kind, and the new id is stored in
            // binding.retries. The entry loop next uses that value as the parent id for its
            // columns.
            foreach (RecordService.ItemBinding binding in bindings.Values) {
                ErrorCodeException added = GetStore().InsertPairAndGetId(binding.owner.GetName(), reportId, binding.owner.GetKind(), scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }

                binding.retries = added.GetId();
            }

            // Entries are inserted in request order, each under the id stored for its block. The
            // checks above guarantee the dictionary lookup finds a key.
            foreach (ReportColumnInfo reportColumn in request.GetLayout().GetEntries()) {
                RecordService.ItemBinding binding = bindings[reportColumn.GetOrder()];
                ErrorCodeException added = GetStore().InsertReportColumnAndGetId(reportColumn.GetTitle(), binding.retries, reportColumn.GetColumnTypeValue(), reportColumn.GetIsHidden(), reportColumn.GetIsSummed(), reportColumn.GetSegmentation(), scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            // Fourteen loops link each id of a layout list to the report, and each loop stops at
            // its first failed link. The pairing of list and Link method is fixed here; for
            // example, GetIndexes goes to LinkUnit and GetWeights to LinkOwner.
            foreach (int id in request.GetLayout().GetIndexes()) {
                ReportAddFailure added = GetStore().LinkUnit(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetOffsets()) {
                ReportAddFailure added = GetStore().LinkSection(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetLengths()) {
                ReportAddFailure added = GetStore().LinkBlock(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetWidths()) {
                ReportAddFailure added = GetStore().LinkRegion(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetHeights()) {
                ReportAddFailure added = GetStore().LinkAccount(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetFlags()) {
                ReportAddFailure added = GetStore().LinkSource(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetMarks()) {
                ReportAddFailure added = GetStore().LinkMetric(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetOrders()) {
                ReportAddFailure added = GetStore().LinkFilter(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetSizes()) {
                ReportAddFailure added = GetStore().LinkCompany(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetCounts()) {
                ReportAddFailure added = GetStore().LinkContractor(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetKeys()) {
                ReportAddFailure added = GetStore().LinkPeriod(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetGroups()) {
                ReportAddFailure added = GetStore().LinkProject(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetTags()) {
                ReportAddFailure added = GetStore().LinkTarget(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            foreach (int id in request.GetLayout().GetWeights()) {
                ReportAddFailure added = GetStore().LinkOwner(reportId, id, scope);
                if (added.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(added);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }
            }

            // Commits only on an owned connection; with a caller's scope, committing is left to
            // the caller.
            if (!scopeProvided) {
                TableException commit = GetStore().CommitTransaction(scope);
                if (commit.HasError()) {
                    RecordService.ErrorInfo error = BuildErrorResult(commit);
                    return new ScalarNode(error.GetCode(), error.GetMessage());
                }

                committed = true;
            }

            // The update event is broadcast with the request revision after the commit. With a
            // caller's scope, it is sent without this method having committed anything.
            BroadcastToSessions(new AuditEntry2(EventKind.Department, ActionKind2.Update, false, request.GetLayout().GetKind()), request.GetRevision());

            return new ScalarNode(ResultCode.Success, null);
        } finally {
            // Only an owned connection is cleaned up. Any exit before committed is set, whether
            // from a check or a store failure, rolls back before the connection closes.
            if (!scopeProvided) {
                if (!committed)
                    GetStore().RollbackTransaction(scope);

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Returns the profiles the session may see, grouped under the folder list, as a
    /// TableDefinition. Errors return a code and a message with both arrays null. No view-mode
    /// check is made, so any logged-in session can read.
    /// </summary>
    public TableDefinition FetchRecords(FlaggedRecord2 request, ConnectionScope scope) {
        bool scopeProvided = true;
        RecordService.UserSession session = null;

        if (scope == null) {
            scopeProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
                return new TableDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);

            // The connection is opened with false and is never committed or rolled back; the
            // finally block only closes it.
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(connection);
                return new TableDefinition(error.GetCode(), error.GetMessage(), null, null);
            }

            scope = connection.GetPayload();
        }

        try {
            // The folder selection is built from the request's revision and payload, and its
            // selected flag is set from forceRefresh.
            SelectableRecord selection = new SelectableRecord(request.GetRevision(), request.GetPayload());
            selection.SetIsSelected(forceRefresh);

            ListResult2 folders = GetStore().ReadList(selection, scope);
            if (folders.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(folders);
                return new TableDefinition(error.GetCode(), error.GetMessage(), null, null);
            }

            // This writes the forceRefresh value into the caller's request object before it is
            // passed to ReadRecords.
            request.SetFlagged(forceRefresh);
            TableReportResult profiles = GetStore().ReadRecords(request, scope);
            if (profiles.HasError()) {
                RecordService.ErrorInfo error = BuildErrorResult(profiles);
                return new TableDefinition(error.GetCode(), error.GetMessage(), null, null);
            }

            List<ProfileEntry> visible = new List<ProfileEntry>();
            // Administrators see every profile. Other users see only the profiles whose identifier
            // their account can access. With a caller's scope the session is looked up here, as
            // BuildRecordGraph does.
            session = session ?? FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // With a caller's scope, an unknown session returns UserNotConnected here, after the
            // folder and profile reads, and the caller's connection stays open.
            if (session == null)
                return new TableDefinition(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            if (session.GetAccount().IsAdministrator()) {
                visible.AddRange(profiles.GetRows());
            } else {
                // Filtering keeps the order of the profile rows and drops only those whose
                // identifier this account cannot access.
                foreach (ProfileEntry profile in profiles.GetRows()) {
                    if (session.GetAccount().CanAccess(profile.GetIdentifier2()))
                        visible.Add(profile);
                }
            }

            // BuildGroups gets the folders as its first type and the filtered profiles as its
            // second, with its three remaining arguments null.
            RecordService.PagedResult<FolderNode, ProfileEntry> grouped = BuildGroups<FolderNode, ProfileEntry>(folders.GetItems(), visible.ToArray(), null, null, null);

            // GetSecondArray is passed before GetFirstArray, so the result lists the array order
            // opposite to BuildGroups' type parameters.
            return new TableDefinition(ResultCode.Success, null, grouped.GetSecondArray(), grouped.GetFirstArray());
        } finally {
            // Closes only a connection that this method opened.
            if (!scopeProvided) {
                GetStore().CloseConnection(scope);
            }
        }
    }
}
