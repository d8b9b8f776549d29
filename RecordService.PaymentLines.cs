/*
 * Runs payment document operations against a store. Each public method either uses the caller's
 * connection or, when none is given, finds the session by revision and payload and opens its own
 * connection. On the own-connection path a method checks the session, its lock mapping and the
 * account's rights, then reads the document and calls the store. Write paths commit, set a
 * committed flag, then broadcast a change record to other sessions. Each method's finally block
 * undoes or releases what it took: it rolls back uncommitted work, drops lock mappings it should
 * not keep and closes only connections it opened. Locks are session mappings keyed either by a
 * two-value period key or by a record key; LoadPayment and ValidateAndSubmit can leave one held,
 * and the two Release methods drop it.
 */
using System;
using System.Collections.Generic;
using TortaRo.Common;
using System.Linq;

internal sealed partial class RecordService
{
    /// <summary>
    /// Copies stored summary lines into new line items for each id in the request's values. It
    /// returns the copied summaries, each carrying the number the insert assigned. Grouped
    /// documents, meaning those with a parent id, are refused. An empty values array commits with
    /// no inserts and returns an empty list.
    /// </summary>
    public ResourceState ProcessBatch(CodedRecord request, ConnectionScope connection)
    {
        // True unless this method opens the connection itself; finally closes the connection only
        // when this is false.
        bool isConnectionProvided = true;
        // Stays false until the commit succeeds, so every early return and any exception leads to
        // a rollback in finally.
        bool isCommitted = false;
        PeriodKey2 periodKey = null;
        UserSession session = null;

        // Only a null array is refused here; an empty one passes every check below.
        if (request.GetValues() == null)
        {
            return new ResourceState(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);
        }

        // A null connection means the method must authenticate and open its own; a caller's
        // connection skips the session, lock and rights checks.
        if (connection == null)
        {
            isConnectionProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ResourceState(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // The period key is built from the request's code and level. The session must already
            // hold this mapping, because the method only checks for it and never takes it.
            periodKey = new PeriodKey2(request.GetCode(), request.GetLevel());
            if (!ContainsSession(periodKey, session))
            {
                return new ResourceState(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            // Write methods here open with true; the read paths and CreateRecord pass false.
            PayloadFault connectionResult = GetStore().OpenConnection(true);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new ResourceState(error.GetCode(), error.GetMessage(), null);
            }
            connection = connectionResult.GetPayload();
        }
        // The try starts only after a connection exists, so finally never works on a null
        // connection.
        try
        {
            // The document is read by revision, payload and the request's flags value.
            RecordResult3 documentResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetFlags()), connection);

            if (documentResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(documentResult);
                return new ResourceState(error.GetCode(), error.GetMessage(), null);
            }

            // A document with a parent id is refused with the same invalid-request result as a
            // null values array.
            System.Nullable<int> groupId = documentResult.GetDocument().GetParentId();
            if (groupId.HasValue)
            {
                return new ResourceState(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);
            }

            // Revenue documents are gated by income access and every other direction by expense
            // access. An operator passes either way, and so do Edit or EditAndReady. A connection
            // passed in has no session and skips this check too.
            if (PayDirectionConverter.ToPayDirection(documentResult.GetDocument().GetPayDirection()) == FMAPayDirection.Receipts)
            {
                if (session != null && !session.GetAccount().IsOperator()
                    && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                    && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                {
                    return new ResourceState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else
            {
                if (session != null && !session.GetAccount().IsOperator()
                    && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                    && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                {
                    return new ResourceState(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // Collects the summaries of all ids in visit order; this list becomes the response.
            System.Collections.Generic.List<ExtendedRecord2> items = new System.Collections.Generic.List<ExtendedRecord2>();

            // For each id the note is updated first, then its summaries are listed and copied. A
            // failure at any step returns at once, and finally rolls back the writes already made.
            foreach (int id in request.GetValues())
            {
                ItemResult2 noteResult = GetStore().UpdateNote(new RangeRecord2(request.GetRevision(), request.GetPayload(), id, request.GetFlags()), connection);
                if (noteResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(noteResult);
                    return new ResourceState(error.GetCode(), error.GetMessage(), null);
                }
                ListResult3 summariesResult = GetStore().ListSummaries(id, connection);
                if (summariesResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(summariesResult);
                    return new ResourceState(error.GetCode(), error.GetMessage(), null);
                }
                // Each summary is added to the response before its insert. On a failed insert the
                // method returns an error, so the partly filled list is never sent.
                foreach (ExtendedRecord2 summary in summariesResult.GetRecords())
                {
                    items.Add(summary);
                    // The new line takes the request flags as its first value and the summary's
                    // fields for the rest, with false and null in two fixed positions.
                    StatusFailure insertResult = GetStore().InsertRecord(new LineItem(request.GetFlags(), summary.GetVersion(), summary.GetLimit(), summary.GetAmount(), summary.GetBalance(),
                                                          summary.GetLabel(), summary.GetReference(), summary.GetStatus(), false, summary.GetGroupId(), null, summary.GetCount()), connection);
                    if (insertResult.HasError())
                    {
                        ErrorInfo error = BuildErrorResult(insertResult);
                        return new ResourceState(error.GetCode(), error.GetMessage(), null);
                    }
                    // The status code from the insert is written back onto the summary, so the
                    // returned list shows the numbers of the new lines.
                    summary.SetNumber(insertResult.GetStatusCode());
                }
            }

            TableException commitResult = GetStore().CommitTransaction(connection);

            if (commitResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(commitResult);
                return new ResourceState(error.GetCode(), error.GetMessage(), null);
            }
            // The flag is set before the broadcast, so an exception during broadcasting cannot
            // roll back work that was already committed.
            isCommitted = true;
            // The change record carries the document date in two positions and the full list of
            // processed ids.
            BroadcastToSessions(new TimedIdListRecord(request.GetFlags(), documentResult.GetDocument().GetDate(), false, false, false, documentResult.GetDocument().GetDate(), request.GetValues()), request.GetRevision());
            return new ResourceState(ResultCode.Success, null, new ItemList(items.ToArray()));
        }
        finally
        {
            // This rollback runs on a caller's connection as well as on an owned one whenever the
            // commit was not reached.
            if (!isCommitted)
            {
                GetStore().RollbackTransaction(connection);
            }
            if (!isConnectionProvided)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Saves a document in one transaction: header fields, line inserts, line updates and line
    /// deletions. Before anything changes it checks rights, grouping, the lock and archive state.
    /// </summary>
    public ScalarEntry SavePayment(TableSnapshotRecord request, ConnectionScope connection)
    {
        bool isConnectionProvided = true;
        bool isCommitted = false;
        UserSession session = null;
        PeriodKey2 periodKey = null;

        // The line, detail and tag arrays must each be non-null. Empty arrays are allowed and
        // simply skip their loops.
        if (request.GetItems() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (request.GetDetails() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (request.GetTags() == null)
        {
            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        if (connection == null)
        {
            isConnectionProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ScalarEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            // The session must already hold the record lock for the document key built from the
            // priority value. This is the same kind of key LoadPayment takes and leaves held on
            // success.
            if (!ContainsSession(new MaxSizeLimit(request.GetPriority()), session))
            {
                return new ScalarEntry(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }

            PayloadFault connectionResult = GetStore().OpenConnection(true);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }
            connection = connectionResult.GetPayload();
        }

        try
        {
            // Here the document is read by the request's priority value, which later checks also
            // use as the document's own id.
            RecordResult3 documentResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetPriority()), connection);

            if (documentResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(documentResult);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }

            // isReady decides whether saved items and details are marked selected. isGrouped is
            // reported in the broadcast.
            bool isReady = false;
            bool isGrouped = false;

            System.Nullable<int> groupId = documentResult.GetDocument().GetParentId();
            // For a grouped document, rights come from the account's per-group entries. An
            // operator counts as EditAndReady, and so does a call on the caller's connection,
            // which has no session. If no entry matches, access stays None and the request is
            // refused.
            if (groupId.HasValue)
            {
                isGrouped = true;
                EditMode2 groupAccess = EditMode2.None;

                if (session == null || session.GetAccount().IsOperator())
                {
                    groupAccess = EditMode2.EditAndReady;
                }
                else
                {
                    // Only the first slot range whose index matches the parent id counts. Later
                    // ranges for the same group are ignored.
                    foreach (SlotRange range in session.GetAccount().GetSlotRanges())
                    {
                        if (range.GetIndex() == documentResult.GetDocument().GetParentId().Value)
                        {
                            groupAccess = range.GetEnd();
                            break;
                        }
                    }
                }

                if (groupAccess != EditMode2.Edit && groupAccess != EditMode2.EditAndReady)
                {
                    return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
                else
                {
                    // Locking a grouped document needs EditAndReady unless the caller is an
                    // operator or there is no session. Plain Edit is refused here.
                    if (request.GetIsLocked())
                    {
                        if (session != null && !session.GetAccount().IsOperator() && groupAccess != EditMode2.EditAndReady)
                            return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        else
                        {
                            // When the request is locked but not active, a document with an owner
                            // id is refused. Otherwise the period lock built from the request
                            // date's month and year is taken for this session.
                            if (!request.GetIsActive())
                            {
                                System.Nullable<int> linkedId = documentResult.GetDocument().GetOwnerId();
                                if (linkedId.HasValue)
                                {
                                    return new ScalarEntry(ResultCode.SpecialError, LocalizedStrings.LocalizedString022());
                                }
                                else
                                {
                                    System.DateTime date = request.GetDate();
                                    // Example: a request dated in March 2024 gives a period key of
                                    // (3, 2024). It is stored in periodKey before the lock attempt
                                    // so that finally removes the mapping on every outcome.
                                    periodKey = new PeriodKey2(date.Month, request.GetDate().Year);
                                    UserSession lockOwner = AddOrGetSession(periodKey, session);
                                    if (lockOwner != null)
                                    {
                                        // The message names the login of the session that already
                                        // holds the period.
                                        return new ScalarEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()));
                                    }
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                isGrouped = false;
                bool isIncome = false;

                // Here the test is for Expenditure, so any other direction takes the income path.
                // The other methods test for Receipts instead.
                if (PayDirectionConverter.ToPayDirection(documentResult.GetDocument().GetPayDirection()) == FMAPayDirection.Expenditure)
                {
                    isIncome = false;

                    if (
                        (session != null && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                        && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                        )
                    {
                        return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }

                    // Locking an ungrouped expense document needs EditAndReady unless the caller
                    // is an operator or there is no session.
                    if (request.GetIsLocked())
                    {
                        if (session != null && !session.GetAccount().IsOperator()
                            && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                        {
                            return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                    }

                    // isReady later marks every inserted item and updated detail as selected. It
                    // holds only for operators, EditAndReady or a call on the caller's connection
                    // (no session, rights checks skipped), so users with plain Edit save
                    // unselected lines.
                    if (session == null || session.GetAccount().IsOperator()
                        || session.GetAccount().GetExpenseRights() == EditMode2.EditAndReady)
                    {
                        isReady = true;
                    }
                }
                else
                {
                    isIncome = true;
                    if
                        (
                        session != null && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                        && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady
                        )
                    {
                        return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                    }

                    // This mirrors the expense branch but uses the account's income rights.
                    if (request.GetIsLocked())
                    {
                        if (session != null && !session.GetAccount().IsOperator()
                            && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                        {
                            return new ScalarEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                        }
                    }

                    if (session == null || session.GetAccount().IsOperator()
                        || session.GetAccount().GetIncomeRights() == EditMode2.EditAndReady)
                    {
                        isReady = true;
                    }
                }

                // The counter is cleared only if something changes: a non-empty array, or a title,
                // date or note that differs from the stored document. A resave with identical
                // header and three empty arrays leaves it untouched.
                if (request.GetItems().Length > 0
                    || request.GetDetails().Length > 0
                    || request.GetTags().Length > 0
                    || request.GetTitle() != documentResult.GetDocument().GetTitle()
                    || request.GetDate() != documentResult.GetDocument().GetDate()
                    || request.GetNote() != documentResult.GetDocument().GetNote())
                {
                    InternalFault2 clearResult = GetStore().ClearCounter(request.GetPriority(), connection);
                    if (clearResult.HasError())
                    {
                        ErrorInfo error = BuildErrorResult(clearResult);
                        return new ScalarEntry(error.GetCode(), error.GetMessage());
                    }
                }

                // Archiving needs an existing entry for this revision in the matching direction.
                // If none exists, the error message depends on the direction, and only then is
                // SaveOrUpdate called with true.
                if (request.GetIsArchived())
                {
                    FlagResult existsResult = GetStore().Exists(request.GetRevision(), isIncome, connection);

                    if (existsResult.HasError())
                    {
                        ErrorInfo error = BuildErrorResult(existsResult);
                        return new ScalarEntry(error.GetCode(), error.GetMessage());
                    }

                    if (existsResult.GetFlag() == false)
                    {
                        if (isIncome)
                        {
                            return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString175());
                        }
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString174());
                    }

                    InternalFault2 saveResult = GetStore().SaveOrUpdate(request.GetRevision(), request.GetPriority(), true, connection);

                    if (saveResult.HasError())
                    {
                        ErrorInfo error = BuildErrorResult(saveResult);
                        return new ScalarEntry(error.GetCode(), error.GetMessage());
                    }
                }

                // Locking an active document needs at least one enabled entry for the document in
                // its direction; otherwise the save is refused.
                if (request.GetIsLocked() && request.GetIsActive())
                {
                    BoolResult enabledResult = GetStore().AnyEnabled(request.GetPriority(), isIncome, connection);
                    if (enabledResult.HasError())
                    {
                        ErrorInfo error = BuildErrorResult(enabledResult);
                        return new ScalarEntry(error.GetCode(), error.GetMessage());
                    }
                    if (enabledResult.GetValue() == false)
                    {
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString019());
                    }
                }
            }

            // The active flag is set for grouped and ungrouped documents alike, from the request
            // object as a whole.
            if (request.GetIsLocked())
            {
                ItemResult2 activeResult = GetStore().SetActiveFlag(request, connection);

                if (activeResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(activeResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }
            }

            // The header update is built from the request's title, date and note, keyed by its
            // priority value.
            ItemResult2 updateResult = GetStore().UpdateRecord(new DatedRecord(request.GetRevision(), request.GetPayload(), request.GetPriority(), request.GetTitle(), request.GetDate(), request.GetNote()), connection);

            if (updateResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(updateResult);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }

            // Used only as a set of allowed product ids; the values are always null.
            System.Collections.Generic.Dictionary<int, string> allowedIndexes = new System.Collections.Generic.Dictionary<int, string>();

            ProductsException products = null;

            // Grouped documents take their products through the parent link, and ungrouped ones
            // take them from a general fetch.
            System.Nullable<int> documentGroupId = documentResult.GetDocument().GetParentId();
            if (documentGroupId.HasValue)
            {
                // The products are looked up by the document's parent id, with zeros and false in
                // the remaining positions.
                products = GetStore().LoadItemsByLink(new IndexedRecord(request.GetRevision(), request.GetPayload(), 0, 0, documentResult.GetDocument().GetParentId().Value, false), connection);
            }
            else
            {
                products = GetStore().FetchProducts(new ChunkBlob(request.GetRevision(), request.GetPayload()), connection);
            }
            if (products.HasError())
            {
                ErrorInfo error = BuildErrorResult(products);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }

            // A line index is allowed only if the account may use that product and the product's
            // level equals the document's pay direction. With a caller's connection the account is
            // looked up here, as BuildRecordGraph does.
            UserSession user = session ?? FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // This is reached when a caller's connection was given and no session matches the
            // revision and payload.
            if (user == null)
            {
                return new ScalarEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            foreach (TableDefinition3 definition in FilterAllowedIds(user.GetAccount(), products.GetProducts()))
            {
                // Example: a document with pay direction 2 admits a filtered product whose level
                // is 2 and skips one whose level is 1.
                if (documentResult.GetDocument().GetPayDirection() == definition.GetLevel())
                {
                    allowedIndexes[definition.GetIdentifier()] = null;
                }
            }

            // The full product list, not the filtered one, is indexed so that the error can name a
            // product the user may not use.
            TableDefinition3[] definitions = products.GetProducts();

            // The key selector delegate is cached in a field on first use and reused on later
            // calls.
            if (definitionKeySelector == null)
                definitionKeySelector = new Func<TableDefinition3, int>(GetPaymentDefinitionId);

            // ToDictionary throws ArgumentException if two definitions yield the same key. That
            // exception leaves the try, and finally rolls back.
            System.Collections.Generic.Dictionary<int, TableDefinition3> definitionsById = definitions.ToDictionary(definitionKeySelector);

            // Each item's selected flag is set from isReady before it is validated. The first
            // invalid item returns, and its earlier inserts are rolled back.
            foreach (LineItem item in request.GetItems())
            {
                if (isReady)
                {
                    item.SetIsSelected(true);
                }
                else
                {
                    item.SetIsSelected(false);
                }
                // Items already linked to another line are refused.
                System.Nullable<int> value = item.GetLinkedId();

                if (value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                value = item.GetLevel();

                // Rejects a missing level or one not equal to the document id. Example: with
                // priority 7, level 7 passes while 5 or null fail. A null level fails even when
                // the priority is 0, because of the HasValue test.
                if (value.GetValueOrDefault() != request.GetPriority() || !value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // An unknown table id gets the generic invalid-request message. A known product
                // outside the allowed set gets a message naming it.
                if (!allowedIndexes.ContainsKey(item.GetTableId()))
                {
                    TableDefinition3 missingDefinition = null;

                    definitionsById.TryGetValue(item.GetTableId(), out missingDefinition);

                    if (missingDefinition == null)
                    {
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                    }

                    return new ScalarEntry(ResultCode.InvalidRequest, string.Format(LocalizedStrings.LocalizedString060(), missingDefinition.GetName()));
                }

                StatusFailure insertResult = GetStore().InsertRecord(item, connection);

                if (insertResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(insertResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }
            }

            // Each detail must match a stored line that is unlinked and belongs to this document.
            // The detail itself must have no offset and must name this document as its parent
            // before it is updated.
            foreach (PaymentDetails detail in request.GetDetails())
            {
                if (isReady)
                {
                    detail.SetIsSelected(true);
                }
                else
                {
                    detail.SetIsSelected(false);
                }

                // The stored line is loaded by the detail's id, so ownership is checked against
                // stored data rather than only the incoming detail.
                LineRecordResult lineResult = GetStore().LoadNullableRange(detail.GetId(), connection);

                if (lineResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(lineResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }

                System.Nullable<int> value = lineResult.GetLinkedId();

                if (value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                value = detail.GetOffset();

                if (value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // Both the stored line's parent and the detail's own parent must equal the
                // document id.
                value = lineResult.GetParentId();

                if (value.GetValueOrDefault() != request.GetPriority() || !value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                value = detail.GetParentId();

                if (value.GetValueOrDefault() != request.GetPriority() || !value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // The detail's index is checked against the allowed set the same way an item's
                // table id is.
                if (!allowedIndexes.ContainsKey(detail.GetIndex()))
                {
                    TableDefinition3 missingDefinition = null;
                    definitionsById.TryGetValue(detail.GetIndex(), out missingDefinition);
                    if (missingDefinition == null)
                    {
                        return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                    }
                    return new ScalarEntry(ResultCode.InvalidRequest, string.Format(LocalizedStrings.LocalizedString060(), missingDefinition.GetName()));
                }

                InternalFailure updateDetailResult = GetStore().UpdateRecord(detail, connection);

                if (updateDetailResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(updateDetailResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }
            }

            // A deletion names only the line, so the document's stored lines give each deleted
            // line's product for the allowed-set check that inserts and updates get. A save
            // without deletions reads none.
            ListResult3 storedLines = request.GetTags().Length > 0 ? GetStore().ListEntries(request.GetPriority(), connection) : new ListResult3(new ExtendedRecord2[0]);

            // When there are no deletions this checks an empty in-memory result, which has no
            // error.
            if (storedLines.HasError())
            {
                ErrorInfo error = BuildErrorResult(storedLines);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }

            // Each deletion must name a stored line that is unlinked, belongs to this document and
            // whose product is allowed.
            foreach (DeleteRequest3 tag in request.GetTags())
            {

                LineRecordResult lineResult = GetStore().LoadNullableRange(tag.GetId(), connection);

                if (lineResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(lineResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }

                System.Nullable<int> value = lineResult.GetLinkedId();

                if (value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                value = lineResult.GetParentId();

                if (value.GetValueOrDefault() != request.GetPriority() || !value.HasValue)
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // Example: a tag with id 42 matches the stored line whose base number is 42, and
                // that line's version, say 5, must be an allowed product id.
                ExtendedRecord2 storedLine = storedLines.GetRecords().FirstOrDefault(line => line.GetBaseNumber() == tag.GetId());
                if (storedLine == null || !allowedIndexes.ContainsKey(storedLine.GetVersion()))
                {
                    return new ScalarEntry(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // The tag itself is passed to the store's delete.
                InternalFailure deleteResult = GetStore().DeleteRecord(tag, connection);

                if (deleteResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(deleteResult);
                    return new ScalarEntry(error.GetCode(), error.GetMessage());
                }
            }

            TableException commitResult = GetStore().CommitTransaction(connection);

            if (commitResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(commitResult);
                return new ScalarEntry(error.GetCode(), error.GetMessage());
            }

            // Set right after the commit so that finally skips the rollback even if the broadcast
            // throws.
            isCommitted = true;

            // The broadcast reports the lock, grouping and active state with the request date and
            // the stored document date.
            BroadcastToSessions(new AuditEntry(request.GetPriority(), request.GetDate(), request.GetIsLocked(), isGrouped, request.GetIsActive(), documentResult.GetDocument().GetDate()), request.GetRevision());

            return new ScalarEntry(ResultCode.Success, null);
        }
        finally
        {
            // A period lock taken during this call is always released here, whether the save
            // succeeds, fails or is blocked.
            if (periodKey != null)
            {
                RemoveSessionMapping(periodKey, session);
            }

            // Unlike ProcessBatch, this method rolls back only a connection it opened. Work on a
            // caller's connection is left for the caller to commit or undo.
            if (isConnectionProvided == false)
            {
                if (isCommitted == false)
                {
                    GetStore().RollbackTransaction(connection);
                }
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Runs a paged search. On the own-connection path it first checks rights, may adjust the
    /// request's visible and enabled flags, and may take a period lock. That lock is kept only when
    /// the search succeeds.
    /// </summary>
    public EntryListResponse ValidateAndSubmit(RangeRecord3 request, ConnectionScope connection)
    {
        bool isConnectionProvided = true;
        PeriodKey2 periodKey = null;
        // Cleared only on success, so a failed search drops any period lock it took.
        bool releaseLock = true;
        UserSession session = null;

        if (connection == null)
        {
            isConnectionProvided = false;

            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new EntryListResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // With no limit, rights come from the account's income and expense settings. With a
            // limit, they come from the group entry matching it.
            if (request.GetLimit() == null)
            {
                // Any of View, Edit or EditAndReady on either side, or operator status, is enough
                // to search.
                if (!session.GetAccount().IsOperator()
                    && session.GetAccount().GetIncomeRights() != EditMode2.View
                    && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                    && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady
                    && session.GetAccount().GetExpenseRights() != EditMode2.View
                    && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                    && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                {
                    return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }

                if (request.GetPinned())
                {
                    // A pinned search must choose exactly one side. Example: visible true and
                    // enabled false is valid; both true or both false is refused.
                    if ((request.GetVisible() && request.GetEnabled()) || (request.GetVisible() == false && request.GetEnabled() == false))
                    {
                        return new EntryListResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);
                    }
                    // Visible is checked against income rights and enabled against expense rights,
                    // each needing at least View.
                    if (request.GetVisible()
                        && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetIncomeRights() != EditMode2.View
                        && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                        && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                    {
                        return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }

                    if (request.GetEnabled()
                        && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetExpenseRights() != EditMode2.View
                        && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                        && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                    {
                        return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }

                    // The period key is built from the request's end and start values. Once taken,
                    // it stays held after a successful search.
                    periodKey = new PeriodKey2(request.GetEnd(), request.GetStart());

                    UserSession lockOwner = AddOrGetSession(periodKey, session);
                    if (lockOwner != null)
                    {
                        return new EntryListResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()), null);
                    }
                }
                else
                {
                    // Unpinned searches ignore the incoming flags. Visible is set from income
                    // access and enabled from expense access. Example: an operator gets both; an
                    // account with expense View only gets visible false and enabled true.
                    request.SetEnabled(false);
                    request.SetVisible(false);
                    if (session.GetAccount().IsOperator()
                        || session.GetAccount().GetIncomeRights() == EditMode2.View
                        || session.GetAccount().GetIncomeRights() == EditMode2.Edit
                        || session.GetAccount().GetIncomeRights() == EditMode2.EditAndReady)
                    {
                        request.SetVisible(true);
                    }
                    else
                    {
                        request.SetVisible(false);
                    }

                    if (session.GetAccount().IsOperator()
                        || session.GetAccount().GetExpenseRights() == EditMode2.View
                        || session.GetAccount().GetExpenseRights() == EditMode2.Edit
                        || session.GetAccount().GetExpenseRights() == EditMode2.EditAndReady)
                    {
                        request.SetEnabled(true);
                    }
                    else
                    {
                        request.SetEnabled(false);
                    }

                    if (request.GetEnabled() == false && request.GetVisible() == false)
                    {
                        return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
            }
            else
            {
                // Any matching group entry other than None is enough here, View included, unlike
                // the write methods.
                EditMode2 groupAccess = EditMode2.None;

                if (session.GetAccount().IsOperator())
                {
                    groupAccess = EditMode2.EditAndReady;
                }
                else
                {
                    foreach (SlotRange range in session.GetAccount().GetSlotRanges())
                    {
                        // The request's limit value serves as the group id for the match, and the
                        // first matching range wins.
                        if (range.GetIndex() == request.GetLimit().Value)
                        {
                            groupAccess = range.GetEnd();
                            break;
                        }
                    }
                }

                if (groupAccess == EditMode2.None)
                {
                    return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }

            // This code is outside the try, so finally does not run on this failure.
            PayloadFault connectionResult = GetStore().OpenConnection(false);
            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                if (periodKey != null)
                {
                    RemoveSessionMapping(periodKey, session);
                }
                return new EntryListResponse(error.GetCode(), error.GetMessage(), null);
            }

            connection = connectionResult.GetPayload();
        }

        try
        {
            // The search receives the request after any flag changes made above.
            CollectionFailure searchResult = GetStore().SearchPaged(request, connection);

            if (searchResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(searchResult);
                return new EntryListResponse(error.GetCode(), error.GetMessage(), null);
            }

            // Keeps the period lock held after success; ReleasePeriodLock drops it later.
            releaseLock = false;
            return new EntryListResponse(ResultCode.Success, null, searchResult.GetItems());
        }
        finally
        {
            if (periodKey != null)
            {
                if (releaseLock)
                {
                    RemoveSessionMapping(periodKey, session);
                }
            }
            // A caller's connection is left open.
            if (isConnectionProvided == false)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Drops this session's period mapping for the key built from the request's column and row.
    /// Only a connected session is needed, and no connection or rights check is involved.
    /// </summary>
    public KeyedTextEntry ReleasePeriodLock(PositionedPayload request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new PeriodKey2(request.GetColumn(), request.GetRow()), session);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Returns the item list and, for a non-negative version, the document itself after checking
    /// rights and taking its record lock. A successful load leaves that lock held for later saves.
    /// </summary>
    public GroupNode2 LoadPayment(VersionedMessage request, ConnectionScope connection)
    {
        bool isConnectionProvided = true;
        bool isLocked = false;
        // The same key is used for taking and releasing the lock. SavePayment and CreateRecord
        // check a key of this kind.
        MaxSizeLimit recordKey = new MaxSizeLimit(request.GetVersion());
        UserSession session = null;

        if (connection == null)
        {
            isConnectionProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new GroupNode2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }

            PayloadFault connectionResult = GetStore().OpenConnection(false);

            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new GroupNode2(error.GetCode(), error.GetMessage(), null, null);
            }

            connection = connectionResult.GetPayload();
        }

        try
        {
            RecordResult3 documentResult = null;

            // A negative version, for example -1, skips the document read, the rights checks and
            // the lock. Only the item list is returned, with a null document.
            if (request.GetVersion() >= 0)
            {
                // Получить опердокумент, если request.GetVersion() >= 0.
                documentResult = GetStore().ReadVersioned(request, connection);

                if (documentResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(documentResult);
                    return new GroupNode2(error.GetCode(), error.GetMessage(), null, null);
                }

                System.Nullable<int> groupId = documentResult.GetDocument().GetParentId();

                if (groupId.HasValue)
                {
                    // Group rights follow the same first-match rule as SavePayment and need Edit
                    // or EditAndReady even to load.
                    EditMode2 groupAccess = EditMode2.None;

                    if (session == null || session.GetAccount().IsOperator())
                    {
                        groupAccess = EditMode2.EditAndReady;
                    }
                    else
                    {
                        foreach (SlotRange range in session.GetAccount().GetSlotRanges())
                        {
                            if (range.GetIndex() == documentResult.GetDocument().GetParentId().Value)
                            {
                                groupAccess = range.GetEnd();
                                break;
                            }
                        }
                    }

                    if (groupAccess != EditMode2.Edit && groupAccess != EditMode2.EditAndReady)
                    {
                        return new GroupNode2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                    }
                }
                else
                {
                    if (PayDirectionConverter.ToPayDirection(documentResult.GetDocument().GetPayDirection()) == FMAPayDirection.Receipts)
                    {
                        if (session != null && !session.GetAccount().IsOperator()
                            && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                            && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                        {
                            return new GroupNode2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                        }
                    }
                    else
                    {
                        if (session != null && !session.GetAccount().IsOperator()
                            && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                            && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                        {
                            return new GroupNode2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
                        }
                    }
                }


                // The record lock is taken after the rights checks. If another session holds it,
                // the request is reported as blocked by that user. A call on the caller's
                // connection has no session, skips the rights checks above and takes no lock.
                UserSession lockOwner = session == null ? null : AddOrGetSession(recordKey, session);

                // The lock is held by another session, so nothing was taken and isLocked stays
                // false.
                if (lockOwner != null)
                {
                    return new GroupNode2(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()), null, null);
                }

                // Set once the lock is held, so a failure while listing items releases the lock in
                // finally.
                isLocked = true;
            }

            // Items are listed by revision and payload whether or not a document was read.
            ListResult itemsResult = GetStore().ListItems(new PlainBlobRecord(request.GetRevision(), request.GetPayload()), connection);

            if (itemsResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(itemsResult);
                return new GroupNode2(error.GetCode(), error.GetMessage(), null, null);
            }

            // Cleared on success so that finally keeps the record lock. ReleaseRecordLock drops it
            // later.
            isLocked = false;

            if (documentResult != null)
            {
                return new GroupNode2(ResultCode.Success, null, documentResult.GetDocument(), itemsResult.GetPayDirections());
            }

            return new GroupNode2(ResultCode.Success, null, null, itemsResult.GetPayDirections());
        }
        finally
        {
            // Reached with isLocked true only when listing the items failed or threw after the
            // lock was taken.
            if (isLocked)
            {
                RemoveSessionMapping(recordKey, session);
            }

            if (isConnectionProvided == false)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }

    /// <summary>
    /// Drops this session's record lock for the key built from the request version, the counterpart
    /// of a successful LoadPayment.
    /// </summary>
    public KeyedTextEntry ReleaseRecordLock(VersionedMessage request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new MaxSizeLimit(request.GetVersion()), session);

        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Writes a document header through UpdateRecord after loading the document and checking
    /// grouping rights and the record lock. This method makes no commit or rollback call of its
    /// own.
    /// </summary>
    public ReferenceNode CreateRecord(DatedRecord request, ConnectionScope connection)
    {
        bool isConnectionProvided = true;
        UserSession session = null;

        if (connection == null)
        {
            isConnectionProvided = false;
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ReferenceNode(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            PayloadFault connectionResult = GetStore().OpenConnection(false);

            if (connectionResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(connectionResult);
                return new ReferenceNode(error.GetCode(), error.GetMessage(), null);
            }

            connection = connectionResult.GetPayload();
        }

        try
        {

            // The document is read by the request's third revision value, which also builds the
            // lock key below.
            RecordResult3 documentResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetRevision3()), connection);

            if (documentResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(documentResult);
                return new ReferenceNode(error.GetCode(), error.GetMessage(), null);
            }

            bool isGrouped = false;
            System.Nullable<int> groupId = documentResult.GetDocument().GetParentId();

            // The grouped and ungrouped rights checks follow the same rules as in LoadPayment;
            // isGrouped feeds the broadcast.
            if (groupId.HasValue)
            {
                isGrouped = true;

                EditMode2 groupAccess = EditMode2.None;

                if (session == null || session.GetAccount().IsOperator())
                {
                    groupAccess = EditMode2.EditAndReady;
                }
                else
                {
                    foreach (SlotRange range in session.GetAccount().GetSlotRanges())
                    {
                        if (range.GetIndex() == documentResult.GetDocument().GetParentId().Value)
                        {
                            groupAccess = range.GetEnd();
                            break;
                        }
                    }
                }

                if (groupAccess != EditMode2.Edit && groupAccess != EditMode2.EditAndReady)
                {
                    return new ReferenceNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                }
            }
            else
            {
                isGrouped = false;
                if (PayDirectionConverter.ToPayDirection(documentResult.GetDocument().GetPayDirection()) == FMAPayDirection.Receipts)
                {
                    if (session != null && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetIncomeRights() != EditMode2.Edit
                        && session.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                    {
                        return new ReferenceNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
                else
                {
                    if (session != null && !session.GetAccount().IsOperator()
                        && session.GetAccount().GetExpenseRights() != EditMode2.Edit
                        && session.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                    {
                        return new ReferenceNode(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
                    }
                }
            }

            // The lock is checked only after the document has loaded and the rights checks have
            // passed. A call on the caller's connection has no session and skips both.
            if (session != null && !ContainsSession(new MaxSizeLimit(request.GetRevision3()), session))
            {
                return new ReferenceNode(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null);
            }

            ItemResult2 updateResult = GetStore().UpdateRecord(request, connection);

            if (updateResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(updateResult);

                // On a duplicate-key error the response also carries the record and display name
                // returned by the failed update.
                if (error.GetCode() == ResultCode.DuplicateUniqueKey)
                {
                    return new ReferenceNode(error.GetCode(), error.GetMessage(), updateResult.GetRecord(), updateResult.GetDisplayName());
                }

                return new ReferenceNode(error.GetCode(), error.GetMessage(), null);
            }

            // The broadcast always reports false for the lock and active state, with the request
            // date and the stored document date.
            BroadcastToSessions(new AuditEntry(request.GetRevision3(), request.GetDate(), false, isGrouped, false, documentResult.GetDocument().GetDate()), request.GetRevision());

            return new ReferenceNode(ResultCode.Success, null, updateResult.GetRecord());
        }
        finally
        {
            // Only a connection opened here is closed; a caller's connection stays open.
            if (isConnectionProvided == false)
            {
                GetStore().CloseConnection(connection);
            }
        }
    }
}
