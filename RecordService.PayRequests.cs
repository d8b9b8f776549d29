using System;
using System.Collections.Generic;
using System.Linq;
using TortaRo.Common;

/// <summary>
/// Сервис по работе с головной БД
/// </summary>
internal sealed partial class RecordService
{
    /// <summary>
    /// Сохранить оплату по заявке
    /// </summary>
    public ScalarCell SavePayment(FlaggedRecord3 request, ConnectionScope context)
    {
        // Флаг определяет, что транзакция передана вызывающим кодом
        bool isExternalTransaction = true;
        // Set to true only right after CommitTransaction succeeds. The finally block reads it to
        // decide whether an owned transaction still needs a rollback, so any early return or
        // exception before that point undoes the work.
        Boolean successfulCompletion = false;

        // Получить информацию о пользователе
        UserSession UserInfo = null;
        if (context == null)
        {
            // With no context, this call acts as the top level and owns the session check, the
            // lock check, the rights checks and its own transaction.
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            // A missing session ends the call before any lock test or connection, so nothing needs
            // cleanup and the return can sit outside the try.
            if (UserInfo == null)
            {
                return new ScalarCell(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            // Блокируем объекты для начала модификации
            if (!ContainsSession(new MaxSizeLimit(request.GetLimit()), UserInfo))
            {
                // The caller must already hold the lock on the request whose id comes from
                // GetLimit. This method only checks it and never takes or releases it.
                return new ScalarCell(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(true);
            // If opening fails there is no context to close, which is why this check also sits
            // before the try block.
            if (TrResult.HasError())
            {
                // BuildErrorResult turns a failed store result into a code and a message, and the
                // same pattern follows every store call below.
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new ScalarCell(Error.GetCode(), Error.GetMessage());
            }
            // From here context is the connection this call owns. Because isExternalTransaction is
            // false, finally rolls it back when needed and then closes it.
            context = TrResult.GetPayload();
        }

        // Every return inside this try, success or error, passes through finally, where an owned
        // transaction is rolled back if it was not committed, and then closed.
        try
        {
            // Получить данные из головной БД
            RecordResult3 ApplicationResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetLimit()), context);
            // The id passed to ReadVersioned is the same GetLimit value the lock check used, so
            // the read targets the locked request.
            if (ApplicationResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(ApplicationResult);
                return new ScalarCell(Error.GetCode(), Error.GetMessage());
            }

            // Получить данные по заявке
            DocumentHeader ApplicationRecord = ApplicationResult.GetDocument();

            // The closed test runs before the rights tests, so a closed request reports
            // LocalizedString010 even to a user without rights.
            if (ApplicationRecord.IsClosed())
            {
                return new ScalarCell(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString010());
            }

            // Заявку нельзя изменить, так как ей присвоен номер документа
            if (ApplicationRecord.GetParentId().HasValue)
            {
                return new ScalarCell(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }

            bool IsReceipts;
            // The stored direction is converted to FMAPayDirection. Only Expenditure selects the
            // expense branch, and every other value is treated as receipts.
            FMAPayDirection PayDirection = PayDirectionConverter.ToPayDirection(ApplicationRecord.GetPayDirection());
            // Administrators pass; other users need Edit or EditAndReady for the direction, so
            // View alone is refused. When the context came from the caller, UserInfo is null and
            // this test is not applied.
            if (PayDirection == FMAPayDirection.Expenditure)
            {
                IsReceipts = false;

                // Проверка прав на редактирование расходов
                if (UserInfo != null && !UserInfo.GetAccount().IsAdministrator() &&
                    UserInfo.GetAccount().GetExpenseRights() != EditMode2.Edit &&
                    UserInfo.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
                {
                    return new ScalarCell(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }
            else
            {
                IsReceipts = true;

                // Проверка прав на редактирование доходов
                if (UserInfo != null && !UserInfo.GetAccount().IsAdministrator() &&
                    UserInfo.GetAccount().GetIncomeRights() != EditMode2.Edit &&
                    UserInfo.GetAccount().GetIncomeRights() != EditMode2.EditAndReady)
                {
                    return new ScalarCell(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }

            // Exists is asked, for this revision and the chosen direction, whether the save is
            // allowed. IsReceipts picks both the query flag and which of the two messages a false
            // answer returns.
            FlagResult AllowedResult = GetStore().Exists(request.GetRevision(), IsReceipts, context);
            if (AllowedResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(AllowedResult);
                return new ScalarCell(Error.GetCode(), Error.GetMessage());
            }

            if (!AllowedResult.GetFlag())
            {
                if (IsReceipts)
                {
                    return new ScalarCell(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString175());
                }
                return new ScalarCell(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString174());
            }

            // Сохранить оплату
            InternalFault2 SaveResult = GetStore().SaveOrUpdate(request.GetRevision(), request.GetLimit(), request.GetEnabled(), context);
            // SaveOrUpdate writes GetEnabled for the request id. A failure returns before the
            // commit, so finally rolls the transaction back.
            if (SaveResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(SaveResult);
                return new ScalarCell(Error.GetCode(), Error.GetMessage());
            }

            // Завершить транзакцию
            TableException HeadResult = GetStore().CommitTransaction(context);
            // A failed commit leaves successfulCompletion false, so finally still attempts a
            // rollback before closing.
            if (HeadResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(HeadResult);
                return new ScalarCell(Error.GetCode(), Error.GetMessage());
            }
            // The flag is set before broadcasting, so an exception from BroadcastToSessions after
            // a good commit does not lead to a rollback.
            successfulCompletion = true;

            // Оповестить остальные сессии
            BroadcastToSessions(new ValueStamp(request.GetLimit(), ApplicationRecord.GetReference(), false), request.GetRevision());

            return new ScalarCell(ResultCode.Success, null);
        }
        finally
        {
            // Only an owned context is rolled back or closed; a context passed in by the caller
            // stays open for it.
            if (!isExternalTransaction)
            {
                // Если транзакция была успешно завершена, то откат не требуется
                if (!successfulCompletion)
                {
                    // The rollback runs on the still-open connection, before CloseConnection.
                    GetStore().RollbackTransaction(context);
                }

                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Получить данные из головной БД о заявках
    /// </summary>
    public EntryListResponse GetDocuments(SizedMessage request, ConnectionScope context)
    {
        // Filter wraps the request, so its MatchesDirection and MatchesDirectionAlt methods can
        // serve as Array.FindIndex predicates that see the request's values.
        AahFilter Filter = new AahFilter();
        Filter.owner = request;

        // Флаг определяет, что транзакция передана вызывающим кодом
        Boolean isExternalTransaction = true;

        // Получить информацию о пользователе
        UserSession UserInfo = null;
        // Both visibility flags start false and are set only in the owned-context branch. A
        // direction whose flag stays false is neither queried nor added to the result.
        bool IsExpenditureVisible = false;
        bool IsReceiptsVisible = false;
        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new EntryListResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // Проверка прав доступа
            if (!UserInfo.GetAccount().IsAdministrator() &&
                UserInfo.GetAccount().GetIncomeRights() != EditMode2.View &&
                UserInfo.GetAccount().GetIncomeRights() != EditMode2.Edit &&
                UserInfo.GetAccount().GetIncomeRights() != EditMode2.EditAndReady &&
                UserInfo.GetAccount().GetExpenseRights() != EditMode2.View &&
                UserInfo.GetAccount().GetExpenseRights() != EditMode2.Edit &&
                UserInfo.GetAccount().GetExpenseRights() != EditMode2.EditAndReady)
            {
                // Хотя-бы должно быть одно право на просмотр
                return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // A direction is visible to an administrator or to a user whose right for it is View,
            // Edit or EditAndReady. For example, an income right of View with an expense right of
            // None makes only receipts visible.
            if (UserInfo.GetAccount().IsAdministrator() ||
                UserInfo.GetAccount().GetIncomeRights() == EditMode2.View ||
                UserInfo.GetAccount().GetIncomeRights() == EditMode2.Edit ||
                UserInfo.GetAccount().GetIncomeRights() == EditMode2.EditAndReady)
            {
                IsReceiptsVisible = true;
            }
            else
            {
                IsReceiptsVisible = false;
            }

            if (UserInfo.GetAccount().IsAdministrator() ||
                UserInfo.GetAccount().GetExpenseRights() == EditMode2.View ||
                UserInfo.GetAccount().GetExpenseRights() == EditMode2.Edit ||
                UserInfo.GetAccount().GetExpenseRights() == EditMode2.EditAndReady)
            {
                IsExpenditureVisible = true;
            }
            else
            {
                IsExpenditureVisible = false;
            }

            if (!IsExpenditureVisible && !IsReceiptsVisible)
            {
                return new EntryListResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(false);
            // Reading opens with false, while the writing methods pass true. There is no commit or
            // rollback here, only the close in finally.
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new EntryListResponse(Error.GetCode(), Error.GetMessage(), null);
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // Requests from both directions go into one list that is sorted at the end, so the
            // response mixes receipts and expenditures in a single order.
            List<AppointmentRecord> AllApplication = new List<AppointmentRecord>();

            // Получить заявки на доходы
            if (IsReceiptsVisible)
            {
                // FetchItemsByCode with true returns the status list for receipts; the matching
                // call in the expenditure block passes false.
                ItemsResult4 StatusResponse = GetStore().FetchItemsByCode(new FlaggedBlobEntry(request.GetRevision(), request.GetPayload(), true), context);
                if (StatusResponse.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(StatusResponse);
                    return new EntryListResponse(Error.GetCode(), Error.GetMessage(), null);
                }

                // PreviousSeverity stays null when no earlier qualifying status exists, and
                // SearchPages then receives null as its bound.
                int? PreviousSeverity = null;
                StatusRecord[] Statuses = StatusResponse.GetStatuses();
                // The code finds the first status the request matches, then steps backwards to the
                // nearest earlier status that is not hidden and has a strictly lower severity. For
                // example, severities 1, 3 (hidden), 2 and 5, with the match at index 3, give
                // Severity 5; index 2 is visible and 2 is less than 5, so PreviousSeverity becomes
                // 2.
                int Index = Array.FindIndex(Statuses, Filter.MatchesDirection);
                // When no status matches, SearchPages is not called and this direction adds
                // nothing.
                if (Index >= 0)
                {
                    int Severity = Statuses[Index].GetSeverity();
                    for (int i = Index - 1; i >= 0; i--)
                    {
                        // Hidden statuses are passed over even when their severity is lower.
                        if (!Statuses[i].GetIsHidden())
                        {
                            int ItemSeverity = Statuses[i].GetSeverity();
                            // An equal severity does not stop the search; only a strictly lower
                            // one does.
                            if (ItemSeverity < Severity)
                            {
                                PreviousSeverity = ItemSeverity;
                                break;
                            }
                        }
                    }

                    // SearchPages receives the direction flag, the request's width and height
                    // values, and the severity found above.
                    CollectionFailure ReceiptsResponse = GetStore().SearchPages(true, request.GetWidth(), request.GetHeight(), PreviousSeverity, context);
                    if (ReceiptsResponse.HasError())
                    {
                        ErrorInfo Error = BuildErrorResult(ReceiptsResponse);
                        return new EntryListResponse(Error.GetCode(), Error.GetMessage(), null);
                    }

                    // Receipts are appended first, but the final sort decides where they end up.
                    AllApplication.AddRange(ReceiptsResponse.GetItems());
                }
            }

            // Получить заявки на расходы
            if (IsExpenditureVisible)
            {
                // This block repeats the receipts steps, but passes false for the direction and
                // matches with MatchesDirectionAlt.
                ItemsResult4 StatusResponse = GetStore().FetchItemsByCode(new FlaggedBlobEntry(request.GetRevision(), request.GetPayload(), false), context);
                if (StatusResponse.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(StatusResponse);
                    return new EntryListResponse(Error.GetCode(), Error.GetMessage(), null);
                }

                int? PreviousSeverity = null;
                StatusRecord[] Statuses = StatusResponse.GetStatuses();
                int Index = Array.FindIndex(Statuses, Filter.MatchesDirectionAlt);
                if (Index >= 0)
                {
                    int Severity = Statuses[Index].GetSeverity();
                    for (int i = Index - 1; i >= 0; i--)
                    {
                        if (!Statuses[i].GetIsHidden())
                        {
                            int ItemSeverity = Statuses[i].GetSeverity();
                            if (ItemSeverity < Severity)
                            {
                                PreviousSeverity = ItemSeverity;
                                break;
                            }
                        }
                    }

                    CollectionFailure ExpenditureResponse = GetStore().SearchPages(false, request.GetWidth(), request.GetHeight(), PreviousSeverity, context);
                    if (ExpenditureResponse.HasError())
                    {
                        ErrorInfo Error = BuildErrorResult(ExpenditureResponse);
                        return new EntryListResponse(Error.GetCode(), Error.GetMessage(), null);
                    }

                    AllApplication.AddRange(ExpenditureResponse.GetItems());
                }
            }

            // Сортировать заявки
            AllApplication.Sort(CompareByDateAndTime);

            // The merged list is sorted by CompareByDateAndTime before this point. An empty list
            // still returns Success with an empty array.
            return new EntryListResponse(ResultCode.Success, null, AllApplication.ToArray());
        }
        finally
        {
            // Only an owned connection is closed, and no rollback is needed because this method
            // writes nothing.
            if (!isExternalTransaction)
            {
                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Получить признак по заявке на оплату
    /// </summary>
    public FlaggedEntry GetPayRequest(PayloadRecord6 request, ConnectionScope context)
    {
        // This method follows the same owned-or-passed context pattern, and a connected session is
        // its only check, with no rights test.
        bool isExternalTransaction = true;
        UserSession UserInfo = null;
        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new FlaggedEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(false);
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new FlaggedEntry(Error.GetCode(), Error.GetMessage());
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // HasRecord answers for the request's revision, and its flag becomes the response
            // value on success.
            FlagResult HeadResult = GetStore().HasRecord(request.GetRevision(), context);
            if (HeadResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(HeadResult);
                return new FlaggedEntry(Error.GetCode(), Error.GetMessage());
            }

            return new FlaggedEntry(ResultCode.Success, null, HeadResult.GetFlag());
        }
        finally
        {
            if (!isExternalTransaction)
            {
                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Получить сводные данные по оплатам
    /// </summary>
    public ExtendedRecord GetPaySummary(VersionedRecord request, ConnectionScope context)
    {
        bool isExternalTransaction = true;
        UserSession UserInfo = null;
        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new ExtendedRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // Проверка прав доступа
            if (!CanAccessRecord(UserInfo.GetAccount(), false))
            {
                // CanAccessRecord is called here with false, while HasRightsFor calls it with true
                // for ActionKind.Record.
                return new ExtendedRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null);
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(false);
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new ExtendedRecord(Error.GetCode(), Error.GetMessage(), null);
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // The whole request goes to ReadDetailedEntry, and GetImportRequest from its result
            // becomes the response payload.
            PaysCsvImportFault HeadResult = GetStore().ReadDetailedEntry(request, context);
            if (HeadResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(HeadResult);
                return new ExtendedRecord(Error.GetCode(), Error.GetMessage(), null);
            }

            return new ExtendedRecord(ResultCode.Success, null, HeadResult.GetImportRequest());
        }
        finally
        {
            if (!isExternalTransaction)
            {
                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Получить выписку
    /// </summary>
    public DetailRecord4 GetStatement(BalanceRequest request, ConnectionScope context)
    {
        // As in GetPayRequest, only a connected session is required before the read.
        bool isExternalTransaction = true;
        UserSession UserInfo = null;
        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new DetailRecord4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(false);
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new DetailRecord4(Error.GetCode(), Error.GetMessage(), null);
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // ReadCsvImport receives the whole request, and GetCsvImportData from its result is
            // returned on success.
            CsvImportResponse HeadResult = GetStore().ReadCsvImport(request, context);
            if (HeadResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(HeadResult);
                return new DetailRecord4(Error.GetCode(), Error.GetMessage(), null);
            }

            return new DetailRecord4(ResultCode.Success, null, HeadResult.GetCsvImportData());
        }
        finally
        {
            if (!isExternalTransaction)
            {
                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Разблокировать объекты
    /// </summary>
    public KeyedTextEntry ReleaseLocks(SelectionRequest request)
    {
        // Получить информацию о пользователе
        UserSession UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        // Locks are released without any database connection; only a connected session is needed.
        if (UserInfo == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        // A null id list is treated as nothing to release and still returns Success.
        if (request.GetIds() == null)
        {
            return new KeyedTextEntry(ResultCode.Success, null);
        }

        // Each id is wrapped in a MaxSizeLimit key, the key type GetDocumentsForEdit locks with,
        // and released for this session. The response is Success whichever of the ids were
        // actually locked.
        foreach (int Id in request.GetIds())
        {
            RemoveSessionMapping(new MaxSizeLimit(Id), UserInfo);
        }

        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Получить заявки, доступные для редактирования
    /// </summary>
    public TableDocument GetDocumentsForEdit(CatalogRequest2 request, ConnectionScope context)
    {
        // Input checks run before the session lookup, and each returns InvalidRequest with the
        // same message.
        if (request == null)
        {
            return new TableDocument(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Only Expenditure or the zero value of FMAPayDirection is accepted, and the zero value is
        // what the receipts branches below test for.
        if (request.GetPayDirection() != FMAPayDirection.Expenditure && request.GetPayDirection() != 0)
        {
            return new TableDocument(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        if (!CatalogRequest2.IsValidPeriod(request.GetPeriod()))
        {
            return new TableDocument(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Флаг определяет, что транзакция передана вызывающим кодом
        bool isExternalTransaction = true;
        // EditRight stays None when a context is passed in, so paid items are then rejected below.
        EditMode2 EditRight = EditMode2.None;
        UserSession UserInfo = null;
        // This list holds the keys this call locked successfully. Finally releases them unless the
        // method reaches its successful return.
        List<MaxSizeLimit> LockedObjects = new List<MaxSizeLimit>();
        // This holds the most recent key tried. It is declared outside the loop so finally can
        // reach it after an exception.
        MaxSizeLimit CurrentLock = null;
        // The flag is cleared only just before the successful return, so every error return or
        // exception releases the locks taken so far.
        bool ReleaseOnExit = true;

        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new TableDocument(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            EditMode2 ReceiptsRight = EditMode2.None;
            EditMode2 ExpenditureRight = EditMode2.None;
            // Administrators get EditAndReady in both directions, which also lets them take paid
            // items below.
            if (UserInfo.GetAccount().IsAdministrator())
            {
                // Если администратор, то он может все
                ReceiptsRight = EditMode2.EditAndReady;
                ExpenditureRight = EditMode2.EditAndReady;
            }
            else
            {
                ReceiptsRight = UserInfo.GetAccount().GetIncomeRights();
                ExpenditureRight = UserInfo.GetAccount().GetExpenseRights();
            }

            // The requested direction needs Edit or EditAndReady; View is not enough to open
            // requests for editing.
            if (request.GetPayDirection() == FMAPayDirection.Expenditure && ExpenditureRight != EditMode2.Edit && ExpenditureRight != EditMode2.EditAndReady)
            {
                return new TableDocument(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            if (request.GetPayDirection() == 0 && ReceiptsRight != EditMode2.Edit && ReceiptsRight != EditMode2.EditAndReady)
            {
                return new TableDocument(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            // EditRight keeps the right for the requested direction, and only EditAndReady allows
            // paid items to be locked.
            if (request.GetPayDirection() == FMAPayDirection.Expenditure)
            {
                EditRight = ExpenditureRight;
            }
            else if (request.GetPayDirection() == 0)
            {
                EditRight = ReceiptsRight;
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(false);
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new TableDocument(Error.GetCode(), Error.GetMessage());
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // GetPaymentRecords returns the candidate requests for the whole request, and each one
            // is then sorted into Accepted or Rejected.
            CollectionFailure ListResult = GetStore().GetPaymentRecords(request, context);
            if (ListResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(ListResult);
                return new TableDocument(Error.GetCode(), Error.GetMessage());
            }

            // Rejected pairs an item with its reason text, and Accepted holds only items locked by
            // this call.
            List<ResolvedTarget> Rejected = new List<ResolvedTarget>();
            List<AppointmentRecord> Accepted = new List<AppointmentRecord>();

            foreach (AppointmentRecord Item in ListResult.GetItems())
            {
                // The request's own application id is skipped outright and appears in neither
                // list.
                if (Item.GetId() != request.GetApplicationId())
                {
                    // Paid items need EditAndReady. With Edit or less they are rejected without
                    // any lock attempt.
                    if (EditRight != EditMode2.EditAndReady && Item.GetIsPaid())
                    {
                        Rejected.Add(new ResolvedTarget(Item, LocalizedStrings.LocalizedString009()));
                    }
                    else
                    {
                        // The key is the item id wrapped in MaxSizeLimit, the same form
                        // SavePayment and ReleaseLocks use.
                        CurrentLock = new MaxSizeLimit(Item.GetId());
                        // An item this session already holds is rejected rather than locked again,
                        // and it is not added to LockedObjects.
                        if (ContainsSession(CurrentLock, UserInfo))
                        {
                            Rejected.Add(new ResolvedTarget(Item, LocalizedStrings.LocalizedString136()));
                        }
                        else
                        {
                            // Going by the branches below, a null return means the lock was taken
                            // for this session, and a non-null return is the holding session,
                            // whose login goes into the rejection message.
                            UserSession Owner = AddOrGetSession(CurrentLock, UserInfo);
                            if (Owner != null)
                            {
                                Rejected.Add(new ResolvedTarget(Item, string.Format(LocalizedStrings.LocalizedString135(), Owner.GetAccount().GetLogin())));
                            }
                            else
                            {
                                LockedObjects.Add(CurrentLock);
                                Accepted.Add(Item);
                            }
                        }
                    }
                }
            }

            // Charges collects summary records of accepted items only. An error here returns
            // early, and finally then releases every lock taken.
            List<ExtendedRecord2> Charges = new List<ExtendedRecord2>();
            foreach (AppointmentRecord Item in Accepted)
            {
                // There is one ListSummaries call per accepted item, and records failing
                // IsNotDeleted are left out.
                ListResult3 ChargeResult = GetStore().ListSummaries(Item.GetId(), context);
                if (ChargeResult.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(ChargeResult);
                    return new TableDocument(Error.GetCode(), Error.GetMessage());
                }

                Charges.AddRange(ChargeResult.GetRecords().Where(IsNotDeleted));
            }

            // The loop iterates over a copy because Rejected is modified inside it; removing from
            // the list being enumerated would throw.
            foreach (ResolvedTarget Item in new List<ResolvedTarget>(Rejected))
            {
                ListResult3 ChargeResult = GetStore().ListSummaries(Item.GetTarget().GetId(), context);
                if (ChargeResult.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(ChargeResult);
                    return new TableDocument(Error.GetCode(), Error.GetMessage());
                }

                // A rejected item whose summaries are all deleted is dropped from the response.
                // All is true for an empty list, so an item with no summaries is dropped as well.
                if (ChargeResult.GetRecords().All(IsDeleted))
                {
                    Rejected.Remove(Item);
                }
            }

            // From here the locks in LockedObjects stay held by this session after the call
            // returns.
            ReleaseOnExit = false;
            // The response carries the charges, the rejected items with their reasons, and the
            // accepted items.
            return new TableDocument(ResultCode.Success, null, Charges.ToArray(), Rejected.ToArray(), Accepted.ToArray());
        }
        finally
        {
            if (ReleaseOnExit)
            {
                foreach (MaxSizeLimit LockItem in LockedObjects)
                {
                    if (LockItem != null)
                    {
                        RemoveSessionMapping(LockItem, UserInfo);
                    }
                }

                // This covers a lock that was created but not yet added to LockedObjects when an
                // exception was thrown. Otherwise it is the last key tried; a key that another
                // session holds stays with that session.
                if (CurrentLock != null)
                {
                    RemoveSessionMapping(CurrentLock, UserInfo);
                }
            }

            // The owned connection is closed after the lock cleanup; a caller's context stays
            // open.
            if (!isExternalTransaction)
            {
                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Перенести записи кассового плана в заявку
    /// </summary>
    public KeyedTextValue TransferDocuments(SelectionRequestRecord request, ConnectionScope context)
    {
        // Filter holds the request, so its IsExcluded method can serve as a LINQ predicate over
        // the source ids.
        ExclusionFilter Filter = new ExclusionFilter();
        Filter.source = request;

        if (request == null)
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // GetCount is the target request id throughout: it is used for the lock check and for
        // ReadVersioned, and the record it reads supplies the destination of every move. A
        // negative value is refused.
        if (request.GetCount() < 0)
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Null page numbers or page ranges, or any null range entry, are refused before anything
        // is read.
        if (request.GetPageNumbers() == null)
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        if (request.GetPageRanges() == null)
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Параметр массива не указывает на ссылку
        if (request.GetPageRanges().Any(IsNull))
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Each range entry gives its first code as a source request id and its second code as a
        // charge id. Sources are de-duplicated here, but charges are not. For example, entries
        // (5,100), (5,101) and (7,200) give sources 5 and 7 and charges 100, 101 and 200.
        List<int> SourceIds = request.GetPageRanges().Select(GetFirstCode).Distinct().ToList();

        // Список заявок-источников содержит заявку-приемник
        if (SourceIds.Any(Filter.IsExcluded))
        {
            return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        // Флаг определяет, что транзакция передана вызывающим кодом
        bool isExternalTransaction = true;
        UserSession UserInfo = null;
        // This becomes true only after a successful commit, so every return in the try before that
        // point rolls the whole transfer back.
        Boolean successfulCompletion = false;

        // Переменные определяют права на изменение Доходов и Расходов
        EditMode2 ReceiptsRight = EditMode2.None;
        EditMode2 ExpenditureRight = EditMode2.None;

        if (context == null)
        {
            isExternalTransaction = false;
            // Получить информацию о пользователе
            UserInfo = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (UserInfo == null)
            {
                return new KeyedTextValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            // Administrators get EditAndReady in both directions.
            if (UserInfo.GetAccount().IsAdministrator())
            {
                // Если администратор, то он может все
                ReceiptsRight = EditMode2.EditAndReady;
                ExpenditureRight = EditMode2.EditAndReady;
            }
            else
            {
                ReceiptsRight = UserInfo.GetAccount().GetIncomeRights();
                ExpenditureRight = UserInfo.GetAccount().GetExpenseRights();
            }

            // At this point at least one direction must be editable; the check against the
            // target's actual direction comes after the target is read.
            if (ReceiptsRight != EditMode2.Edit && ReceiptsRight != EditMode2.EditAndReady &&
                ExpenditureRight != EditMode2.Edit && ExpenditureRight != EditMode2.EditAndReady)
            {
                return new KeyedTextValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            // Блокируем объекты для начала модификации
            if (!ContainsSession(new MaxSizeLimit(request.GetCount()), UserInfo))
            {
                // The target request must already be locked by this session.
                return new KeyedTextValue(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }

            // Every id in GetPageNumbers must also be locked by this session; these are the locks
            // released after a successful commit. A single missing lock stops the call before any
            // connection is opened.
            foreach (int Id in request.GetPageNumbers())
            {
                if (!ContainsSession(new MaxSizeLimit(Id), UserInfo))
                {
                    return new KeyedTextValue(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
                }
            }

            // Начать транзакцию
            PayloadFault TrResult = GetStore().OpenConnection(true);
            // The connection is opened with true, as in SavePayment, because this call writes and
            // commits.
            if (TrResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(TrResult);
                return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
            }
            context = TrResult.GetPayload();
        }

        try
        {
            // Получить данные из головной БД
            RecordResult3 ApplicationResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), request.GetCount()), context);
            if (ApplicationResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(ApplicationResult);
                return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
            }

            // Получить данные по заявке
            DocumentHeader ApplicationRecord = ApplicationResult.GetDocument();

            // Closed state and rights are checked per direction. A direction other than
            // Expenditure or Receipts skips both checks.
            if (ApplicationRecord.GetPayDirection() == PayDirectionConverter.ToInt(FMAPayDirection.Expenditure))
            {
                if (ApplicationRecord.IsClosed())
                {
                    return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString010());
                }

                if (ExpenditureRight != EditMode2.EditAndReady && ExpenditureRight != EditMode2.Edit)
                {
                    return new KeyedTextValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }

            if (ApplicationRecord.GetPayDirection() == PayDirectionConverter.ToInt(FMAPayDirection.Receipts))
            {
                if (ApplicationRecord.IsClosed())
                {
                    return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString010());
                }

                if (ReceiptsRight != EditMode2.EditAndReady && ReceiptsRight != EditMode2.Edit)
                {
                    return new KeyedTextValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }

            // Charge ids keep their duplicates, so each occurrence must be matched by its own
            // summary record in some source, or one is left over.
            List<int> ChargeIds = request.GetPageRanges().Select(GetSecondCode).ToList();

            // Sources are processed in the order their first code first appeared in the ranges.
            foreach (int SourceId in SourceIds)
            {
                RecordResult3 SourceResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), SourceId), context);
                if (SourceResult.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(SourceResult);
                    return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
                }

                // Тип заявки-источника должен совпадать с типом заявки-приемника
                if (SourceResult.GetDocument().GetPayDirection() != ApplicationRecord.GetPayDirection())
                {
                    return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }

                // ListSummaries gives the source's charge records, and only those whose base
                // number is still in ChargeIds are moved.
                ListResult3 ChargeResult = GetStore().ListSummaries(SourceId, context);
                if (ChargeResult.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(ChargeResult);
                    return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
                }

                foreach (ExtendedRecord2 Charge in ChargeResult.GetRecords())
                {
                    // List.Remove takes out a single occurrence, so a base number seen again in a
                    // later record or source is moved only while copies of it remain in ChargeIds.
                    if (ChargeIds.Contains(Charge.GetBaseNumber()))
                    {
                        ChargeIds.Remove(Charge.GetBaseNumber());
                        // A failed move ends the transfer, and the finally block rolls back the
                        // moves made before it.
                        InternalFailure MoveResult = GetStore().UpdateRecordStatus(Charge.GetBaseNumber(), ApplicationRecord.GetId(), context);
                        if (MoveResult.HasError())
                        {
                            ErrorInfo Error = BuildErrorResult(MoveResult);
                            return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
                        }
                    }
                }
            }

            // Не все записи найдены в заявках-источниках
            if (ChargeIds.Count > 0)
            {
                // Leftover ids mean some requested charge was in none of the listed sources.
                // Returning here leaves successfulCompletion false, so all moves are rolled back.
                // For example, if source 7 holds no record 200, ChargeIds ends as [200].
                return new KeyedTextValue(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }

            // Sources are read again after the moves, inside the same transaction, and each
            // AuditEntry is built from that fresh read.
            foreach (int SourceId in SourceIds)
            {
                RecordResult3 SourceResult = GetStore().ReadVersioned(new VersionedMessage(request.GetRevision(), request.GetPayload(), SourceId), context);
                if (SourceResult.HasError())
                {
                    ErrorInfo Error = BuildErrorResult(SourceResult);
                    return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
                }

                BroadcastToSessions(new AuditEntry(SourceId, SourceResult.GetDocument().GetReference(), false, false, SourceResult.GetDocument().IsClosed(), SourceResult.GetDocument().GetReference()), request.GetRevision());
            }

            // The target's notice uses the record read before the moves.
            BroadcastToSessions(new AuditEntry(ApplicationRecord.GetId(), ApplicationRecord.GetReference(), false, false, ApplicationRecord.IsClosed(), ApplicationRecord.GetReference()), request.GetRevision());

            // Завершить транзакцию
            TableException HeadResult = GetStore().CommitTransaction(context);
            if (HeadResult.HasError())
            {
                ErrorInfo Error = BuildErrorResult(HeadResult);
                return new KeyedTextValue(Error.GetCode(), Error.GetMessage());
            }
            successfulCompletion = true;

            // Разблокировать объекты
            foreach (int Id in request.GetPageNumbers())
            {
                // Only the GetPageNumbers locks are released here; the target lock from GetCount
                // stays held.
                RemoveSessionMapping(new MaxSizeLimit(Id), UserInfo);
            }

            return new KeyedTextValue(ResultCode.Success, null);
        }
        finally
        {
            // For an owned transaction the code rolls back unless the commit succeeded, then
            // closes; a passed-in context is left untouched.
            if (!isExternalTransaction)
            {
                // Если транзакция была успешно завершена, то откат не требуется
                if (!successfulCompletion)
                {
                    GetStore().RollbackTransaction(context);
                }

                GetStore().CloseConnection(context);
            }
        }
    }

    /// <summary>
    /// Chooses one of two key classes for each ActionKind, the first set when isPrimary is true and
    /// the second otherwise, each built from id. Limit, Notice and Register have keys here even
    /// though HasRightsFor returns false for them. A kind outside the listed cases yields null in
    /// either branch.
    /// </summary>
    private SaltedKey CreateHandler(ActionKind kind, bool isPrimary, int id)
    {
        if (isPrimary)
        {
            switch (kind)
            {
                case ActionKind.Plan:
                    return new TimeoutPolicy(id);
                case ActionKind.Expenditure:
                    return new LowThresholdSetting(id);
                case ActionKind.Refund:
                    return new MaxCodeRecord(id);
                case ActionKind.Transfer:
                    return new SecondaryNotice(id);
                case ActionKind.Receipt:
                    return new MediumTimeoutSettings(id);
                case ActionKind.Correction:
                    return new CorrectionKey(id);
                case ActionKind.Limit:
                    return new HighThresholdSetting(id);
                case ActionKind.Notice:
                    return new NoticeKey(id);
                case ActionKind.Register:
                    return new RegisterKey(id);
                case ActionKind.Record:
                    return new LongSaltKey(id);
                case ActionKind.Setting:
                    return new ShortSaltKey(id);
                default:
                    return null;
            }
        }

        // This is reached only when isPrimary is false, since every primary case returns.
        switch (kind)
        {
            case ActionKind.Plan:
                return new PlanKey(id);
            case ActionKind.Expenditure:
                return new SizeLimitError(id);
            case ActionKind.Refund:
                return new LongCommandTimeout(id);
            case ActionKind.Transfer:
                return new LimitedCounter(id);
            case ActionKind.Receipt:
                return new LongTimeoutSettings(id);
            case ActionKind.Correction:
                return new LegacyVersionRecord(id);
            case ActionKind.Limit:
                return new FormatVersionItem(id);
            case ActionKind.Notice:
                return new PrimaryNotice(id);
            case ActionKind.Register:
                return new BoundedRecordList(id);
            case ActionKind.Record:
                return new SizeLimit(id);
            case ActionKind.Setting:
                return new MaxSizeLimit2(id);
        }

        return null;
    }

    /// <summary>
    /// Answers whether the session's account may edit the given kind. Transfer uses the same
    /// CanEditRefunds test as Refund, Record goes through CanAccessRecord with true, and Setting
    /// needs a settings mode of Edit. Limit, Notice, Register and any unlisted kind return false.
    /// Every listed case calls GetAccount on the session, so it must be non-null for them.
    /// </summary>
    private bool HasRightsFor(ActionKind kind, UserSession session)
    {
        switch (kind)
        {
            case ActionKind.Plan:
                return session.GetAccount().CanEditBudget();
            case ActionKind.Expenditure:
                return session.GetAccount().CanEditExpenditures();
            case ActionKind.Refund:
                return session.GetAccount().CanEditRefunds();
            case ActionKind.Transfer:
                return session.GetAccount().CanEditRefunds();
            case ActionKind.Receipt:
                return session.GetAccount().CanEditReceipts();
            case ActionKind.Correction:
                return session.GetAccount().CanEditCorrections();
            case ActionKind.Record:
                return CanAccessRecord(session.GetAccount(), true);
            case ActionKind.Setting:
                return session.GetAccount().GetSettingsMode() == ViewMode.Edit;
            default:
                return false;
        }
    }

    /// <summary>
    /// Maps each ActionKind to the EventKind of the same name. An unlisted kind falls back to
    /// EventKind.Plan, so the result alone cannot tell Plan apart from an unmapped kind.
    /// </summary>
    private EventKind MapDocumentType(ActionKind kind)
    {
        switch (kind)
        {
            case ActionKind.Plan:
                return EventKind.Plan;
            case ActionKind.Expenditure:
                return EventKind.Expenditure;
            case ActionKind.Refund:
                return EventKind.Refund;
            case ActionKind.Transfer:
                return EventKind.Transfer;
            case ActionKind.Receipt:
                return EventKind.Receipt;
            case ActionKind.Correction:
                return EventKind.Correction;
            case ActionKind.Limit:
                return EventKind.Limit;
            case ActionKind.Notice:
                return EventKind.Notice;
            case ActionKind.Register:
                return EventKind.Register;
            case ActionKind.Record:
                return EventKind.Record;
            case ActionKind.Setting:
                return EventKind.Setting;
            default:
                return EventKind.Plan;
        }
    }
}
