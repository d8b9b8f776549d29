/*
 * Payment documents are served here: data for entering a new document, the contents of an existing
 * one, saving changes, releasing a document lock, and loading a payment form. SavePayment,
 * ReadPayment, UpdatePayment and LoadPaymentForm all take an optional ConnectionScope. When it is
 * null they find the user's session, check rights, open their own connection and close it in a
 * finally block. When the caller supplies it, the caller owns the connection. Store failures are
 * turned into the method's own result type through BuildErrorResult, and the first failing step
 * ends the call. UpdatePayment also does its writes inside a transaction, commits once at the end
 * and rolls back on any early exit, and it needs the session to hold a lock key of the kind
 * UnlockDocument removes.
 */
using System.Collections;

internal sealed partial class RecordService
{
    #region Методы
    #region Извенения в БД
    /// <summary>
    /// Возвращает все данные необходимые для ввода нового документа
    /// </summary>
    public DataModel SavePayment(ScheduleRecord e, ConnectionScope scope)
    {
        // When a caller passes its own scope, the rights checks are skipped and the connection is
        // left open for the caller to close. The session is then looked up only for the groups.
        bool externalScope = true;

        // This is filled on the own-connection path and reused later for the groups, so the
        // session lookup is not repeated there.
        RecordService.UserSession session = null;

        if (scope == null)
        {
            externalScope = false;

            // The session is found from the request's revision and payload. A null result means no
            // authorized user, and the call ends before any connection is opened.
            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());

            if (session == null)
            {
                var failure = new DataModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // Both rights are checked before OpenConnection, so a refused caller never reaches the
            // store.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditPayments())
            {
                var failure = new DataModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // UpdatePayment passes true here and later commits or rolls back; this method passes
            // false and never commits.
            var connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                var error = BuildErrorResult(connection);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                // The connection failed to open, so there is no scope yet and this return happens
                // outside the try block that would close it.
                return failure;
            }

            // From here on scope is set on both paths. The finally block closes it only when
            // externalScope is false, so an own connection is closed on every return inside try,
            // including failures.
            scope = connection.GetPayload();
        }

        try
        {
            // Each store load is checked at once, and the first error becomes the result, so later
            // loads are not queried. Failure results carry the same fillers throughout: nulls,
            // false, 0m and -1.
            var entries = GetStore().LoadEntriesByDirectory(e, scope);
            if (entries.HasError())
            {
                var error = BuildErrorResult(entries);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            var products = GetStore().LoadItemsByParent(e, scope);
            if (products.HasError())
            {
                var error = BuildErrorResult(products);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // Field records are searched by revision and payload only, not by the schedule record
            // used for the two loads above.
            var fields = GetStore().SearchRecords(new DataBlockRecord
                (e.GetRevision(), e.GetPayload()), scope);
            if (fields.HasError())
            {
                var error = BuildErrorResult(fields);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // session is set above only when this method opened the connection. With an external
            // scope it is looked up here, as BuildRecordGraph does, since the groups are still
            // narrowed to the user's account.
            session = session ?? FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                var failure = new DataModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }
            // The two group arrays come from the fields, the products and a helper made for this
            // account. The first array is passed through RemoveEmptyGroups, and then both go into
            // the result.
            var groups = BuildGroups<CategoryNode3, TableDefinition3>(fields.GetFields(), products.GetProducts(), CreateGroupHelper(session.GetAccount()), null, null);
            groups.SetFirstArray(RemoveEmptyGroups<CategoryNode3>(groups.GetFirstArray()));

            // The request's flags and code are cast to int for ConfigRequest4. The result keeps
            // only what GetErrors returns from this lookup.
            var pairs = GetStore().FindIdPairs(new ConfigRequest4
                (e.GetRevision(), e.GetPayload(), (int)e.GetFlags(), (int)e.GetCode(), e.GetEnabled()), scope);
            if (pairs.HasError())
            {
                var error = BuildErrorResult(pairs);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // QueryRecords reports through GetMode rather than HasError, so its failure copies the
            // mode and description directly instead of going through BuildErrorResult.
            var schema = QueryRecords(new BytePayload(e.GetRevision(), e.GetPayload()),
                scope, false);
            if (schema.GetMode() != ResultCode.Success)
            {
                var failure = new DataModel(schema.GetMode(), schema.GetDescription(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // The success result has a null message and holds the entries, both group arrays, the
            // pair lookup and the schema tables and columns. The remaining slots hold the same
            // fillers as the failure results.
            var success = new DataModel(ResultCode.Success, null, true, null, entries.GetItems(), groups.GetSecondArray(),
                groups.GetFirstArray(), true, pairs.GetErrors(), 0m, false, null, -1, null, null, schema.GetTables(), schema.GetColumns());
            return success;
        }
        finally
        {
            // A caller-supplied scope is left open here.
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Возвращает все данные документа
    /// </summary>
    public DataModel ReadPayment(IndexedRecord e, ConnectionScope scope)
    {
        // This follows the same scope rule as SavePayment: with an external scope the rights checks
        // are skipped, the session is looked up only for the groups, and the connection is not
        // closed here.
        bool externalScope = true;

        // This stays null when the caller supplies a scope, and the rights loop below then never
        // runs.
        RecordService.UserSession session = null;

        if (scope == null)
        {
            externalScope = false;

            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());

            if (session == null)
            {
                var failure = new DataModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // The mode starts at None, so an account with no slot range for this record's offset
            // is refused unless it is an administrator.
            EditMode2 mode = EditMode2.None;

            var ranges = session.GetAccount().GetSlotRanges();
            // The slot ranges are scanned for one whose index equals the record's offset, and
            // break keeps the first match. For example, with ranges indexed 3, 5 and 5 and offset
            // 5, the start of the first range with index 5 becomes the mode.
            for (int index = 0; index < ranges.Length; index++)
            {
                SlotRange range = ranges[index];

                if (range.GetIndex() == e.GetOffset())
                {
                    mode = range.GetStart();
                    break;
                }
            }

            // Reading needs View, Edit or EditAndReady. None or any other mode returns
            // NoRightsForOperation. Administrators pass whatever the mode is.
            if (!session.GetAccount().IsAdministrator() && mode != EditMode2.View &&
                mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
            {
                var failure = new DataModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // The connection is opened only after the rights check has passed.
            var connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                var error = BuildErrorResult(connection);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            scope = connection.GetPayload();
        }

        try
        {
            // Entries and products are loaded by link here, where SavePayment loads them by
            // directory and by parent.
            var entries = GetStore().LoadEntriesByLink(
                e, scope);
            if (entries.HasError())
            {
                var error = BuildErrorResult(entries);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            var products = GetStore().LoadItemsByLink(e, scope);
            if (products.HasError())
            {
                var error = BuildErrorResult(products);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            var fields = GetStore().SearchRecords(new DataBlockRecord
                (e.GetRevision(), e.GetPayload()), scope);
            if (fields.HasError())
            {
                var error = BuildErrorResult(fields);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            // session is null here when the caller supplied the scope, and is then looked up for
            // the groups, as in SavePayment.
            session = session ?? FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                var failure = new DataModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }
            // The groups are built and pruned the same way as in SavePayment, from this record's
            // fields and products.
            var groups = BuildGroups<CategoryNode3, TableDefinition3>(fields.GetFields(), products.GetProducts(), CreateGroupHelper(session.GetAccount()), null, null);
            groups.SetFirstArray(RemoveEmptyGroups<CategoryNode3>(groups.GetFirstArray()));

            // The ConfigRequest4 here takes the record's kind and flag where SavePayment passes
            // flags and enabled.
            var pairs = GetStore().FindIdPairs(new ConfigRequest4
                (e.GetRevision(), e.GetPayload(), (int)e.GetKind(), (int)e.GetCode(), e.GetFlag()), scope);
            if (pairs.HasError())
            {
                var error = BuildErrorResult(pairs);
                var failure = new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            var schema = QueryRecords(new BytePayload(e.GetRevision(), e.GetPayload()), scope, false);
            if (schema.GetMode() != ResultCode.Success)
            {
                var failure = new DataModel(schema.GetMode(), schema.GetDescription(), true, null, null, null, null, false, null, 0m, false, null, -1, null, null, null, null);
                return failure;
            }

            var success = new DataModel(ResultCode.Success, null, true, null, entries.GetItems(), groups.GetSecondArray(),
                groups.GetFirstArray(), true, pairs.GetErrors(), 0m, false, null, -1, null, null, schema.GetTables(), schema.GetColumns());
            return success;
        }
        finally
        {
            // Only a connection opened by this method is closed.
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Сохраняет изменения документа
    /// </summary>
    public FlaggedTextRecord UpdatePayment(SchemaDefinition3 e, ConnectionScope scope)
    {
        // The checks below set this to false only when this method opens its own connection. That
        // decides both the rollback and the close in the finally block.
        bool externalScope = true;

        // The key is set after the rights checks. It holds a document id for an existing document
        // or a set of coordinates otherwise, and it must already be locked by the session.
        EmptyHolder lockKey = null;
        RecordService.UserSession session = null;

        // This becomes true only after CommitTransaction succeeds. While it is false, the finally
        // block rolls back an own connection, so every early return after OpenConnection undoes
        // the inserts, updates and deletes made so far.
        bool committed = false;

        // The request shape is checked before any session or connection. A request carrying a
        // document id cannot also set IsAnd, and tags, items and links must be non-null arrays,
        // though empty ones pass.
        if (e.GetFirstLimit().HasValue && e.GetIsAnd())
        {
            return new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
        }

        if (e.GetTags() == null)
        {
            return new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
        }

        if (e.GetItems() == null)
        {
            return new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
        }

        if (e.GetLinks() == null)
        {
            return new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
        }

        if (scope == null)
        {
            externalScope = false;

            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());

            if (session == null)
            {
                var failure = new FlaggedTextRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), false);
                return failure;
            }

            // This path opens with true, and the commit and rollback below act on this scope. The
            // edit-rights check comes later, inside try, once the connection is open.
            var connection = GetStore().OpenConnection(true);
            if (connection.HasError())
            {
                var error = BuildErrorResult(connection);
                var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                return failure;
            }

            scope = connection.GetPayload();
        }

        try
        {
            RowPositionFault row = null;

            // For an existing document, the stored row is loaded by id. The request's FirstIndex,
            // SecondIndex and IsFor must match the stored row, column and flag, and any mismatch
            // returns InvalidRequest.
            if (e.GetFirstLimit().HasValue)
            {
                row = GetStore().LoadFlagRecordById(
                    e.GetFirstLimit().Value, scope);
                if (row.HasError())
                {
                    var error = BuildErrorResult(row);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }

                if (e.GetFirstIndex() != row.GetRow())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                if (e.GetSecondIndex() != row.GetColumn())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                if (e.GetIsFor() != row.GetFlag())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }
            }

            // With an external scope there is no session, and the rights checks are skipped.
            EditMode2 mode = EditMode2.None;

            // Administrators, and calls on an external scope with no session, get EditAndReady.
            if (session == null || session.GetAccount().IsAdministrator())
            {
                mode = EditMode2.EditAndReady;
            }
            else
            {
                // There is no break, so when several ranges share the index, the last one decides.
                // For example, two ranges with index 7 whose starts are Edit and then View give
                // View for FirstIndex 7, and the save is refused.
                var ranges = session.GetAccount().GetSlotRanges();
                for (int index = 0; index < ranges.Length; index++)
                {
                    SlotRange range = ranges[index];

                    if (range.GetIndex() == e.GetFirstIndex())
                    {
                        mode = range.GetStart();
                    }
                }
            }

            // Saving needs Edit or EditAndReady. View, which is enough for ReadPayment, is refused
            // here.
            if (mode != EditMode2.Edit && mode != EditMode2.EditAndReady)
            {
                var failure = new FlaggedTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), false);
                return failure;
            }

            // Setting IsAnd needs EditAndReady. Edit alone is refused.
            if (e.GetIsAnd() && mode != EditMode2.EditAndReady)
            {
                var failure = new FlaggedTextRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), false);
                return failure;
            }

            if (e.GetFirstLimit().HasValue)
            {
                lockKey = new FormatVersionItem(e.GetFirstLimit().Value);
            }
            else
            {
                // The arguments go in the order first, second, fourth, then third index, followed
                // by IsFor.
                lockKey = new CoordinateKey(e.GetFirstIndex(), e.GetSecondIndex(), e.GetFourthIndex(), e.GetThirdIndex(), e.GetIsFor());
            }

            // The caller's session must already hold the lock on this key. Otherwise the save is
            // refused with NoLockError. A call on an external scope has no session to hold it.
            if (session != null && !ContainsSession(lockKey, session))
            {
                var failure = new FlaggedTextRecord(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), false);
                return failure;
            }

            // With IsAnd set, a PaymentLockRequest is written through SaveOrUpdate before any
            // item, link or tag is handled.
            if (e.GetIsAnd())
            {
                // When IsAdded is false, the write first checks under the reader lock whether the
                // record already exists.
                if (!e.GetIsAdded())
                {
                    // A timeout of -1 makes the call wait until the reader lock is granted. The
                    // release in the finally block runs on every way out, including the early
                    // returns inside.
                    dataLock.AcquireReaderLock(-1);
                    try
                    {
                        // For this existence check only, ThirdIndex is narrowed to short and
                        // FourthIndex to byte. SaveOrUpdate below gets both unchanged.
                        var exists = GetStore().HasRecord(new PrioritizedRecord
                            (e.GetRevision(), e.GetPayload(), (short)e.GetThirdIndex(),
                            (byte)e.GetFourthIndex(), false, e.GetIsFor()), scope);
                        if (exists.HasError())
                        {
                            var error = BuildErrorResult(exists);
                            var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                            return failure;
                        }
                        else if (exists.GetFlag())
                        {
                            // An existing record returns Success with the flag set to true right
                            // away. No items, links or tags are processed, and no commit or
                            // broadcast happens.
                            var alreadyExists = new FlaggedTextRecord(ResultCode.Success, null, true);
                            return alreadyExists;
                        }

                        var saved = GetStore().SaveOrUpdate(new PaymentLockRequest
                            (e.GetRevision(), e.GetPayload(), e.GetFirstIndex(), e.GetSecondIndex(), e.GetThirdIndex(),
                            e.GetFourthIndex(), e.GetIsAdded(), e.GetIsFor()), scope);
                        if (saved.HasError())
                        {
                            var error = BuildErrorResult(saved);
                            var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                            return failure;
                        }
                    }
                    finally
                    {
                        dataLock.ReleaseReaderLock();
                    }

                }
                else
                {
                    // When IsAdded is true, the write happens with no existence check and without
                    // the reader lock.
                    var saved = GetStore().SaveOrUpdate(new PaymentLockRequest
                        (e.GetRevision(), e.GetPayload(), e.GetFirstIndex(), e.GetSecondIndex(), e.GetThirdIndex(),
                        e.GetFourthIndex(), e.GetIsAdded(), e.GetIsFor()), scope);
                    if (saved.HasError())
                    {
                        var error = BuildErrorResult(saved);
                        var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                        return failure;
                    }
                }
            }

            // These are the ids allowed for the request's (FirstIndex, SecondIndex) pair. Every
            // item, link and tag below must point at one of them.
            var ids = GetStore().LoadIdsForPair(e.GetFirstIndex(),
                e.GetSecondIndex(), scope);
            if (ids.HasError())
            {
                var error = BuildErrorResult(ids);
                var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                return failure;
            }

            // The Hashtable serves as a set of ids with null values, sized at twice the id count.
            // Hashtable.Add throws on a duplicate key, so a repeated id would end the call with an
            // exception.
            var allowedIds = new Hashtable(ids.GetCodes().Length * 2);
            for(int idIndex = 0; idIndex < ids.GetCodes().Length; idIndex++)
            {
                int id = ids.GetCodes()[idIndex];
                allowedIds.Add(id,null);
            }

            if (e.GetFirstLimit().HasValue)
            {
                // For an existing document, the alert's title, second limit and label are updated
                // before any row changes.
                var alert = GetStore().UpdateAlert(new AlertData
                    (e.GetRevision(), e.GetPayload(), e.GetFirstLimit().Value, e.GetTitle(), e.GetSecondLimit(), e.GetLabel()),
                    scope);
                if (alert.HasError())
                {
                    var error = BuildErrorResult(alert);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }
            }

            // Items are new rows. Each must carry the same document id as the request, null
            // matching null. For example, FirstLimit 42 with ReferenceId 42 passes, and
            // ReferenceId null fails. FirstLimit null with ReferenceId null passes, because both
            // defaults are 0 and both HasValue results are false.
            for(int itemIndex = 0;  itemIndex < e.GetItems().Length; itemIndex++)
            {
                AddedRecord item = e.GetItems()[itemIndex];

                if (e.GetFirstLimit().GetValueOrDefault() != item.GetReferenceId().GetValueOrDefault() ||
                    e.GetFirstLimit().HasValue != item.GetReferenceId().HasValue)
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }
                    
                // Each item's posted flag must equal the request's IsFor.
                if(e.GetIsFor() != item.GetIsPosted())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                // Without a document id, the item's date must fall in the request's period. With
                // IsFor set, only the year is compared with ThirdIndex. Otherwise the month must
                // also equal FourthIndex.
                if(!e.GetFirstLimit().HasValue)
                {
                       if(e.GetIsFor())
                   {
                    if(e.GetThirdIndex() != item.GetDate().Year)
                     {
                      var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                        return failure;
                       }
                    }
                    else
                    {
                    if(e.GetThirdIndex() != item.GetDate().Year || 
                      e.GetFourthIndex() != item.GetDate().Month)
                       {
                      var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                     return failure;
                       }
   
                     }
                    }

                // The item's parent id must be one of the ids allowed for this pair.
                if(!allowedIds.ContainsKey(item.GetParentId()))
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                // Items are inserted one at a time. An error partway through returns before the
                // commit, so the earlier inserts are left uncommitted.
                var inserted = GetStore().InsertRecord(item, scope);
                if (inserted.HasError())
                {
                    var error = BuildErrorResult(inserted);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }
            }

            // Links are existing rows. Their stored flags are loaded by id, so both the values
            // sent and the values stored are checked.
            for (int linkIndex = 0; linkIndex < e.GetLinks().Length;
                linkIndex++)
            {
                PaymentEntry entry = e.GetLinks()[linkIndex];

                var flags = GetStore().LoadFlagsByKey(entry.GetId(), scope);

                if (flags.HasError())
                {
                    var error = BuildErrorResult(flags);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }

                // Both the sent ReferenceId and the stored RetryCount must equal the document id,
                // null matching null, in the same way as the item check.
                if (e.GetFirstLimit().GetValueOrDefault() != entry.GetReferenceId().GetValueOrDefault() ||
                    e.GetFirstLimit().HasValue != entry.GetReferenceId().HasValue ||
                    e.GetFirstLimit().GetValueOrDefault() != flags.GetRetryCount().GetValueOrDefault() ||
                    e.GetFirstLimit().HasValue != flags.GetRetryCount().HasValue)
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                // IsFor must match both the sent posted flag and the stored retryable flag.
                if (e.GetIsFor() != entry.GetIsPosted() ||
                    e.GetIsFor() != flags.GetIsRetryable())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                // Without a document id, both the sent date and the stored timestamp must have the
                // year ThirdIndex. The month is also checked against FourthIndex only when IsFor
                // is false.
                if(!e.GetFirstLimit().HasValue)
                {
                    if(e.GetThirdIndex() != entry.GetDate().Year || 
                       e.GetThirdIndex() != flags.GetTimestamp().Year)
                      {
                     var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                       return failure;
                       }


                     if(!e.GetIsFor())
                     {
                      if(e.GetFourthIndex() != entry.GetDate().Month || 
                        e.GetFourthIndex() != flags.GetTimestamp().Month)
                        {
                       var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                       return failure;
                        }
                       }
                    }

                // Both the sent parent id and the stored error number must be among the allowed
                // ids.
                if(!allowedIds.ContainsKey(entry.GetParentId()) ||
                   !allowedIds.ContainsKey(flags.GetErrorNumber()))
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                var updated = GetStore().UpdateRecord(entry, scope);
                if (updated.HasError())
                {
                    var error = BuildErrorResult(updated);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }
            }

            // Tags are rows to delete. Only the stored flags, loaded by the cursor's row index,
            // are checked before DeleteRecord.
            for (int tagIndex = 0; tagIndex < e.GetTags().Length;
                tagIndex++)
            {
                RowCursor cursor = e.GetTags()[tagIndex];

                var rowFlags = GetStore().LoadFlagsByKey(cursor.GetRowIndex(), scope);

                if (rowFlags.HasError())
                {
                    var error = BuildErrorResult(rowFlags);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }

                // The stored RetryCount must match the document id, null matching null.
                if (e.GetFirstLimit().GetValueOrDefault() != rowFlags.GetRetryCount().GetValueOrDefault() ||
                    e.GetFirstLimit().HasValue != rowFlags.GetRetryCount().HasValue)
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                if (e.GetIsFor() != rowFlags.GetIsRetryable())
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                // The period rule for stored rows applies here too: the year always, and the month
                // only when IsFor is false.
                if(!e.GetFirstLimit().HasValue)
                {
                    if(e.GetThirdIndex() != rowFlags.GetTimestamp().Year)
                      {
                       var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                        return failure;
                        }

                     if(!e.GetIsFor())
                      {
                       if(e.GetFourthIndex() != rowFlags.GetTimestamp().Month)
                        {
                         var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                          return failure;
                        }
                        }
                    }

                if(!allowedIds.ContainsKey(rowFlags.GetErrorNumber()))
                {
                    var failure = new FlaggedTextRecord(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), false);
                    return failure;
                }

                var deleted = GetStore().DeleteRecord(cursor, scope);
                if (deleted.HasError())
                {
                    var error = BuildErrorResult(deleted);
                    var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                    return failure;
                }
            }

            // Everything is committed once, after all inserts, updates and deletes. This also runs
            // on a caller-supplied scope. A failed commit leaves committed false, so an own
            // connection is rolled back.
            var commit = GetStore().CommitTransaction(scope);
            if (commit.HasError())
            {
                var error = BuildErrorResult(commit);
                var failure = new FlaggedTextRecord(error.GetCode(), error.GetMessage(), false);
                return failure;
            }

            // This is set before the broadcast, so the finally block skips the rollback once the
            // commit has succeeded.
            committed = true;

            // Other sessions are notified after the commit. An existing document sends a Document
            // Update event with its id and FirstIndex. Otherwise the period, indexes and both
            // flags are sent.
            if (e.GetFirstLimit().HasValue)
            {
                BroadcastToSessions(new FlagItem(EventKind.Document, ActionKind2.Update, false,
                    e.GetFirstLimit().Value, e.GetFirstIndex()), e.GetRevision());
            }
            else
            {
                BroadcastToSessions(new SortOptions(e.GetIsFor(), e.GetThirdIndex(), e.GetFourthIndex(), e.GetFirstIndex(),
                    e.GetSecondIndex(), e.GetIsAnd(), e.GetIsAdded()), e.GetRevision());
            }

            // A normal save returns the flag false, while an already existing record returns true
            // earlier.
            var success = new FlaggedTextRecord(ResultCode.Success, null, false);
            return success;
        }
        finally
        {
            // The rollback comes before the close, so it still runs on the open connection.
            if (!externalScope)
            {
                if (!committed)
                {
                    GetStore().RollbackTransaction(scope);
                }

                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Обрабатывает команды на отмену ввода ЗНП
    /// </summary>
    public KeyedTextEntry UnlockDocument(IndexedRecord4 e)
    {
        // Only a session is needed here. No connection is opened and no rights are checked.
        var session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());

        if (session == null)
        {
            var failure = new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            return failure; 
        }

        // The mapping between this key and the session is removed. This uses the same
        // CoordinateKey type that UpdatePayment checks with ContainsSession. Success is returned
        // without looking at what the removal did.
        RemoveSessionMapping(new CoordinateKey(e.GetIndex(), e.GetCount(), e.GetKind(),
            e.GetLevel(), e.GetIsLocked()), session);

        var success = new KeyedTextEntry(ResultCode.Success, null);
        return success;
    }

    /// <summary>
    /// Returns the entries for a form's sequence along with the account's allowed products, after
    /// checking view rights either by direction or by pay direction.
    /// </summary>
    public FileSegment LoadPaymentForm(FileRequest2 e, ConnectionScope scope)
    {
        bool externalScope = true;

        RecordService.UserSession session = null;

        // Both modes stay EditAndReady when the caller supplies the scope, so the rights checks
        // are skipped.
        EditMode2 incomeMode = EditMode2.EditAndReady;
        EditMode2 expenditureMode = EditMode2.EditAndReady;

        if (scope == null)
        {
            externalScope = false;

            session = FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                var failure = new FileSegment(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
                return failure;
            }

            // Both modes are reset to None and then filled from the account, so a
            // non-administrator without rights stays at None and is refused.
            incomeMode = EditMode2.None;
            expenditureMode = EditMode2.None;

            if (session.GetAccount().IsAdministrator())
            {
                incomeMode = EditMode2.EditAndReady;
                expenditureMode = EditMode2.EditAndReady;
            }
            else
            {
                // A non-administrator gets separate income and expense rights. Which one applies
                // is decided only after the direction is loaded.
                incomeMode = session.GetAccount().GetIncomeRights();
                expenditureMode = session.GetAccount().GetExpenseRights();
            }

            var connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                var error = BuildErrorResult(connection);
                var failure = new FileSegment(error.GetCode(), error.GetMessage(), null, null);
                return failure;
            }
            scope = connection.GetPayload();
        }
   
      
        try
        {
            // The sequence's direction data decides which rights apply. It is loaded before any
            // entries.
            var direction = GetStore().LoadCountAndLimit(
                e.GetSequence(), scope);
            
            if(direction.HasError())
            {
                var error = BuildErrorResult(direction);
                var failure = new FileSegment(error.GetCode(), error.GetMessage(), null, null);
                return failure;
            }

            int? directionId = direction.GetDirectionId();
            // With an external scope there is no session, so the mode is EditAndReady and this
            // check passes.
            if (directionId != null)
            {
                var mode = EditMode2.None;

                if (session == null || session.GetAccount().IsAdministrator())
                {
                    mode = EditMode2.EditAndReady;
                }
                else
                {
                    int id = direction.GetDirectionId().Value;
                    // The rights come from the account for this direction id.
                    mode =session.GetAccount().GetDirectionRights(id);
                }

                // View is enough to load the form.
                if (mode != EditMode2.View && mode != EditMode2.Edit &&
                    mode != EditMode2.EditAndReady)
                {
                    var failure = new FileSegment(ResultCode.NoRightsForOperation,
                        LocalizedStrings.LocalizedString166(), null, null);
                    return failure;
                }
            }
            else
            {
                // With no direction id, Expenditure is checked against the expense mode and any
                // other pay direction against the income mode. For example, an account with income
                // View and expense None can load income forms but is refused on expenditure ones.
                var payDirection = direction.GetPayDirection();
                if (payDirection == TortaRo.Common.FMAPayDirection.Expenditure)
                {
                    if (expenditureMode != EditMode2.View && expenditureMode != EditMode2.Edit &&
                        expenditureMode != EditMode2.EditAndReady)
                    {
                        var failure = new FileSegment(ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166(), null, null);
                        return failure;
                    }
                }
                else
                {
                    if (incomeMode != EditMode2.View && incomeMode != EditMode2.Edit &&
                        incomeMode != EditMode2.EditAndReady)
                    {
                        var failure = new FileSegment(ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166(), null, null);
                        return failure;
                    }
                }
            }

            // Entries are listed by sequence. Products are fetched by revision and payload
            // instead.
            var entries = GetStore().ListEntries(e.GetSequence(),
               scope);
            if (entries.HasError())
            {
                var error = BuildErrorResult(entries);
                var failure = new FileSegment(error.GetCode(), error.GetMessage(), null, null);
                return failure;
            }

            var products = GetStore().FetchProducts(new ChunkBlob
                (e.GetRevision(), e.GetPayload()), scope);
            if (products.HasError())
            {
                var error = BuildErrorResult(products);
                var failure = new FileSegment(error.GetCode(), error.GetMessage(), null, null);
                return failure;
            }

            // The products are filtered by the account's allowed ids before being returned. With
            // an external scope the account is looked up here, as BuildRecordGraph does.
            session = session ?? FindAuthorizedSession(e.GetRevision(), e.GetPayload());
            if (session == null)
            {
                var failure = new FileSegment(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
                return failure;
            }
            // The products are narrowed by FilterAllowedIds for this account before being returned
            // with the entries.
            var success = new FileSegment(ResultCode.Success, null,
                entries.GetRecords(), FilterAllowedIds(session.GetAccount(), products.GetProducts()));
            return success;
        }
        finally
        {
            // A caller-supplied scope is left open for the caller.
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }

    }


    #endregion

    #endregion
}
