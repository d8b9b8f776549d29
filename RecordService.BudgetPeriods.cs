/*
 * Serves period-based budget requests: a combined period summary, a balance report for a month or
 * year, saving budget amounts, saving one flagged value, listing items that appear in the record
 * graph, and releasing a period lock. Most public methods accept an optional ConnectionScope. When
 * it is null, the method checks the caller's session and rights, opens its own store connection
 * and closes it in a finally block. A caller-supplied scope skips those checks and leaves the
 * connection's lifetime to the caller. Period editing is coordinated through session mappings
 * keyed by PairKey: GetBalanceReport takes a mapping, SaveEntries requires it, and Unlock drops
 * it. The shared dataLock is taken for reading around closed-period checks and for writing around
 * UpdateRecord, and store failures reported through HasError are returned as result codes via
 * BuildErrorResult.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Gathers everything a period summary needs into one DataModel: yearly and monthly entries,
    /// the record graph, id pairs, whether the period's record exists, its balance, the schema
    /// tables and the resolved execution state. Each store step is checked in turn. The first
    /// failure returns an error DataModel with the same all-empty field pattern, so a caller sees
    /// either a full success or one error code.
    /// </summary>
    public DataModel GetPeriodSummary(DateRecord request, ConnectionScope scope)
    {
        // externalScope stays true when the caller passed a scope; the finally block uses it to
        // decide whether this method closes the connection.
        bool externalScope = true;
        // session stays null when an outer scope is given, and that null is passed on to
        // BuildRecordGraph and ValidateAndResolve.
        RecordService.UserSession session = null;

        if (scope == null)
        {
            externalScope = false;

            // Revision and payload identify the session; a null result means the user is not
            // connected.
            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new DataModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            // Reading a summary needs administrator or report-view rights; other accounts get
            // NoRightsForOperation before any connection is opened.
            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().CanViewReports())
            {
                return new DataModel(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            // The read paths pass false and never commit; the write paths in this class pass true
            // and pair the connection with CommitTransaction or RollbackTransaction.
            PayloadFault connectResult = GetStore().OpenConnection(false);
            if (connectResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(connectResult);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            scope = connectResult.GetPayload();
        }

        try
        {
            FmaViewFault periodEntries = GetStore().LoadYearlyEntries(request, scope);
            if (periodEntries.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(periodEntries);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            FmaViewFault monthlyEntries = GetStore().LoadMonthlyEntries(request, scope);
            if (monthlyEntries.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(monthlyEntries);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            // Monthly entries fill the front of the merged array and yearly entries follow.
            // Example: 3 monthly and 2 yearly entries give a 5-slot array, with the yearly items
            // at indexes 3 and 4.
            ItemRecord2[] entries = new ItemRecord2[periodEntries.GetItems().Length + monthlyEntries.GetItems().Length];
            monthlyEntries.GetItems().CopyTo(entries, 0);
            periodEntries.GetItems().CopyTo(entries, monthlyEntries.GetItems().Length);

            // The graph, the schema query and the validation below all run on the same scope as
            // the store loads.
            NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, session, false);
            if (graph.GetMode() != ResultCode.Success)
            {
                return new DataModel(graph.GetMode(), graph.GetDescription(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            IReportingService store = GetStore();
            int revision = request.GetRevision();
            byte[] payload = request.GetPayload();
            int month = request.GetTimestamp().Month;
            int year = request.GetTimestamp().Year;
            bool isClosed = request.GetIsClosed();

            // Month and year come from the request timestamp. The same values, narrowed to short
            // and byte, build periodKey below, so the pair lookup, the existence check and the sum
            // all target one period.
            ConfigRequest4 pairRequest = new ConfigRequest4(revision, payload, month, year, isClosed);

            CreateResult3 pairs = store.FindIdPairs(pairRequest, scope);
            if (pairs.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(pairs);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            PrioritizedRecord periodKey = new PrioritizedRecord(revision, payload, (short)year, (byte)month, true, isClosed);

            ExistsResult exists = GetStore().HasRecord(periodKey, scope);
            if (exists.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(exists);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            BalanceResult balance = GetStore().SumAmounts(periodKey, scope);
            if (balance.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(balance);
                return new DataModel(error.GetCode(), error.GetMessage(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
            if (schema.GetMode() != ResultCode.Success)
            {
                return new DataModel(schema.GetMode(), schema.GetDescription(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            // ValidateAndResolve runs last, and its code and reason go into the success result.
            RecordService.ExecutionResult execution = ValidateAndResolve(request.GetRevision(), request.GetPayload(), session, scope);
            if (execution.GetStatus() != ResultCode.Success)
            {
                return new DataModel(execution.GetStatus(), execution.GetDetail(), true, null, null, null, null, false, null, 0, false, null, -1, null, null, null, null);
            }

            // On success, the slots that error results leave null, 0 or -1 are filled from the
            // loaded results.
            return new DataModel(ResultCode.Success, null, true, null,
                entries, graph.GetChildren(), graph.GetLinks(), true,
                pairs.GetErrors(), balance.GetTotal(), exists.GetFlag(),
                null, execution.GetCode(), execution.GetReason(), balance.GetAmounts(),
                schema.GetTables(), schema.GetColumns());
        }
        finally
        {
            // Only a connection opened here is closed; with an outer scope the caller keeps
            // ownership. This finally also covers every early error return inside the try.
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Builds a balance report for one month or year: the period's own budget sums, an opening
    /// balance rolled forward from the prior period, per-id running totals, the schema, and whether
    /// the caller may edit. Along the way it may claim the period for this session, so that other
    /// sessions opening it get a read-only report with the holder's login.
    /// </summary>
    public PricedLineItemsMessage GetBalanceReport(TaggedBlock request, ConnectionScope scope)
    {
        bool externalScope = true;

        // The request's generic fields are read as period parameters: the first index is the year,
        // the second the month, the compressed flag selects category mode and the encrypted flag
        // selects a yearly period.
        int year = request.GetFirstIndex();
        int month = request.GetSecondIndex();
        bool categoryFilter = request.GetCompressed();
        bool yearly = request.GetEncrypted();
        // The third PairKey flag is the negation of categoryFilter. SaveEntries and Unlock build
        // their keys the same way, and must keep doing so for the mapping taken here to be found
        // and removed.
        PairKey filter = new PairKey(year, month, !categoryFilter, yearly);

        // releaseLock is true only while this call holds a mapping it gained but has not yet
        // handed to the caller. It is cleared just before the success return, so an error after
        // claiming releases the mapping in finally, while a successful editable report keeps it.
        bool releaseLock = false;

        RecordService.UserSession session = null;
        bool readOnly = false;
        string lockedBy = null;
        bool closed = false;

        if (scope == null)
        {
            externalScope = false;

            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new PricedLineItemsMessage(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), 0, null, false, 0, null, null, null, null, false);
            }

            // A signed request asks for a read-only view whatever the account's rights.
            if (request.GetSigned())
            {
                readOnly = true;
            }

            // Both branches apply the same rule: administrators and accounts in Edit mode may
            // edit, View mode gets a read-only report, and any other mode is refused.
            if (categoryFilter)
            {
                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit && session.GetAccount().GetCategoryMode() != ViewMode.View)
                {
                    return new PricedLineItemsMessage(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), 0, null, false, 0, null, null, null, null, false);
                }

                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit)
                {
                    readOnly = true;
                }
            }
            else
            {
                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit && session.GetAccount().GetCategoryMode() != ViewMode.View)
                {
                    return new PricedLineItemsMessage(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), 0, null, false, 0, null, null, null, null, false);
                }

                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit)
                {
                    readOnly = true;
                }
            }

            PayloadFault connectResult = GetStore().OpenConnection(false);
            if (connectResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(connectResult);
                return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(), 0, null, false, 0, null, null, null, null, false);
            }

            scope = connectResult.GetPayload();
        }

        try
        {
            if (!categoryFilter)
            {
                // -1 waits with no timeout. The reader lock keeps UpdateRecord, which takes the
                // writer lock, out while the closed check and the session mapping happen.
                dataLock.AcquireReaderLock(-1);
                try
                {
                    // The closed check is skipped when the report is already read-only, so closed
                    // can stay false for such callers even if the period is closed.
                    if (!readOnly)
                    {
                        // The fifth flag is false here, matching the key SaveEntries uses to
                        // refuse writes to a closed period.
                        PrioritizedRecord closedKey = new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)year, (byte)month, false, yearly);

                        ExistsResult exists = GetStore().HasRecord(closedKey, scope);
                        if (exists.HasError())
                        {
                            RecordService.ErrorInfo error = BuildErrorResult(exists);
                            return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(), 0, null, false, 0, null, null, null, null, false);
                        }
                        if (exists.GetFlag())
                        {
                            closed = true;
                            readOnly = true;
                        }
                    }

                    // AddOrGetSession is called first. It returns null when this session
                    // now holds the period, or returns the other owner. A read-only caller then
                    // drops any mapping it just gained, so viewing never blocks editors. With an
                    // outer scope there is no session and, as for categories, no lock is taken.
                    RecordService.UserSession lockOwner = session == null ? null : AddOrGetSession(filter, session);
                    if (!readOnly)
                    {
                        if (lockOwner != null)
                        {
                            readOnly = true;
                            lockedBy = lockOwner.GetAccount().GetLogin();
                        }
                        else
                        {
                            releaseLock = true;
                        }
                    }
                    else
                    {
                        if (ContainsSession(filter, session))
                        {
                            RemoveSessionMapping(filter, session);
                        }
                    }
                }
                finally
                {
                    dataLock.ReleaseReaderLock();
                }
            }
            else
            {
                // In category mode no reader lock is taken, and with an outer scope no session
                // mapping is attempted at all.
                if (!externalScope)
                {
                    RecordService.UserSession lockOwner = AddOrGetSession(filter, session);
                    if (!readOnly)
                    {
                        if (lockOwner != null)
                        {
                            readOnly = true;
                            lockedBy = lockOwner.GetAccount().GetLogin();
                        }
                        else
                        {
                            releaseLock = true;
                        }
                    }
                    else
                    {
                        if (ContainsSession(filter, session))
                        {
                            RemoveSessionMapping(filter, session);
                        }
                    }
                }
            }

            // This sums the requested period itself; its total and amounts are returned apart from
            // the rolled-forward balance computed below.
            PrioritizedRecord periodKey = new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)year, (byte)month, categoryFilter, yearly);
            BalanceResult periodBalance = GetStore().SumAmounts(periodKey, scope);
            if (periodBalance.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(periodBalance);
                return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(), 0, null, false, 0, null, null, null, null, false);
            }

            // A yearly request may carry month 0 or an out-of-range month, which becomes January
            // so the DateTime below is valid. A monthly request must carry 1 to 12, or the
            // DateTime constructor throws ArgumentOutOfRangeException.
            int startMonth = month;
            if (yearly)
            {
                if ((startMonth <= 0) || (startMonth > 12))
                    startMonth = 1;
            }
            // start is the first day of the requested period and is then moved back one year or
            // one month to the prior period.
            DateTime start = new DateTime(year, startMonth, 1);
            DateTime now = DateTime.Now;
            DateTime today = now.Date;
            ItemsErrorException payments = null;
            ItemsErrorException summaries = null;
            decimal balance = 0;
            AmountRecord[] amounts = null;

            // Three cases compare today with the prior year. Example: year 2025 gives start
            // 2024-01-01. If today is in 2023, the prior year is still ahead and only its payments
            // are added. If today is in 2025 or later, it is over and its summaries are added. If
            // today is in 2024, both payments and summaries up to today are added. Each case
            // starts from the prior year's sums, with the fifth key flag false only in the first
            // case.
            if (yearly)
            {
                start = start.AddYears(-1);
                if (today.Year < start.Year)
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)0, false, true), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                            0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    payments = GetStore().LoadPaymentsByYear(new DateRecord(request.GetRevision(), request.GetPayload(), start, true), scope);
                    if (payments.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(payments);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                            0, null, false, 0, null, null, null, null, false);
                    }
                }
                else if (today.Year > start.Year)
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)0, true, true), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    summaries = GetStore().LoadPaymentSummariesByYear(new DateRecord(request.GetRevision(), request.GetPayload(), start, true), scope);
                    if (summaries.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(summaries);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                }
                else
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)0, true, true), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    payments = GetStore().LoadPaymentsByPeriod(new DateRecord(request.GetRevision(), request.GetPayload(), today, true), scope);
                    if (payments.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(payments);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }

                    summaries = GetStore().LoadPaymentSummaries(new DateRecord(request.GetRevision(), request.GetPayload(), today, true), scope);
                    if (summaries.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(summaries);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                }
            }
            else
            {
                // Monthly works the same way, one month back. Example: March 2024 gives start
                // 2024-02-01. A today before that date takes February's payments. A today after
                // the end FileHelpers.GetMonthEnd gives for February takes its summaries. A today
                // within February takes both payments and summaries up to today.
                start = start.AddMonths(-1);

                if (today < new DateTime(start.Year, start.Month, 1))
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)start.Month, false, false), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                            0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    payments = GetStore().LoadPaymentsByYear(new DateRecord(request.GetRevision(), request.GetPayload(), start, false), scope);
                    if (payments.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(payments);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                            0, null, false, 0, null, null, null, null, false);
                    }
                }
                else if (today > FileHelpers.GetMonthEnd(start.Year, start.Month))
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)start.Month, true, false), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    summaries = GetStore().LoadPaymentSummariesByYear(new DateRecord(request.GetRevision(), request.GetPayload(), start, false), scope);
                    if (summaries.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(summaries);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                }
                else
                {
                    BalanceResult openingBalance = GetStore().SumAmounts(new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)start.Year, (byte)start.Month, true, false), scope);
                    if (openingBalance.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(openingBalance);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                    balance = openingBalance.GetTotal();
                    amounts = openingBalance.GetAmounts();

                    payments = GetStore().LoadPaymentsByPeriod(new DateRecord(request.GetRevision(), request.GetPayload(), today, false), scope);
                    if (payments.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(payments);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }

                    summaries = GetStore().LoadPaymentSummaries(new DateRecord(request.GetRevision(), request.GetPayload(), today, false), scope);
                    if (summaries.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(summaries);
                        return new PricedLineItemsMessage(error.GetCode(), error.GetMessage(),
                           0, null, false, 0, null, null, null, null, false);
                    }
                }
            }

            // totals starts from the opening amounts keyed by id; if an id repeats, its last
            // amount wins.
            Dictionary<int, decimal> totals = new Dictionary<int, decimal>();
            foreach (AmountRecord amount in amounts)
            {
                totals[amount.GetId()] = amount.GetAmount();
            }

            // Decimal arithmetic throws OverflowException instead of wrapping, and any overflow in
            // the loops below is reported as DecimalOperationOverflow with an empty result.
            try
            {
                if (payments != null)
                {
                    foreach (PaymentSummary payment in payments.GetItems())
                    {
                        decimal total = 0;
                        // TryGetValue leaves total at 0 for a sequence with no opening amount, so
                        // a new id starts from zero and is added to totals.
                        totals.TryGetValue(payment.GetSequence(), out total);

                        // Each item moves both the overall balance and its id's total by amount
                        // times balance: subtracted for expenditures, added otherwise. Example: an
                        // opening total of 100 for id 5 and an expenditure with amount 2 and
                        // balance 10 give a value of 20, so id 5 ends at 80 and the overall
                        // balance drops by 20.
                        decimal value = payment.GetAmount() * payment.GetBalance();

                        if (payment.GetDirection() == FMAPayDirection.Expenditure)
                        {
                            balance = balance - value;
                            total = total - value;
                        }
                        else
                        {
                            balance = balance + value;
                            total = total + value;
                        }

                        totals[payment.GetSequence()] = total;
                    }
                }

                // Summaries use the same arithmetic after payments; in the case where both lists
                // load, one id can be moved by both.
                if (summaries != null)
                {
                    foreach (PaymentSummary summary in summaries.GetItems())
                    {
                        decimal total = 0;
                        totals.TryGetValue(summary.GetSequence(), out total);

                        decimal value = summary.GetAmount() * summary.GetBalance();

                        if (summary.GetDirection() == FMAPayDirection.Expenditure)
                        {
                            balance = balance - value;
                            total = total - value;
                        }
                        else
                        {
                            balance = balance + value;
                            total = total + value;
                        }

                        totals[summary.GetSequence()] = total;
                    }
                }
            }
            catch (System.OverflowException)
            {
                return new PricedLineItemsMessage(ResultCode.DecimalOperationOverflow, LocalizedStrings.LocalizedString033(), 0, null, false, 0, null, null, null, null, false);
            }

            // The running totals are copied out as AmountRecord pairs, one per distinct id seen in
            // the opening amounts, payments or summaries.
            AmountRecord[] categoryTotals = new AmountRecord[totals.Count];
            int index = 0;
            foreach (KeyValuePair<int, decimal> pair in totals)
            {
                categoryTotals[index] = new AmountRecord(pair.Key, pair.Value);
                index++;
            }

            SchemaTable schema = QueryRecords(new BytePayload(request.GetRevision(), request.GetPayload()), scope, false);
            if (schema.GetMode() != ResultCode.Success)
            {
                return new PricedLineItemsMessage(schema.GetMode(), schema.GetDescription(), 0, null, false, 0, null, null, null, null, false);
            }

            // Clearing releaseLock hands the mapping to the caller, who keeps the period until
            // Unlock removes it; the result's last flag tells the client whether it may edit.
            releaseLock = false;
            return new PricedLineItemsMessage(ResultCode.Success, null, periodBalance.GetTotal(), lockedBy, closed, balance, periodBalance.GetAmounts(), categoryTotals, schema.GetTables(), schema.GetColumns(), readOnly);
        }
        finally
        {
            // The mapping is released before the connection is closed.
            if (releaseLock)
            {
                RemoveSessionMapping(filter, session);
            }
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Writes budget amounts for one period inside a transaction. When the connection is opened
    /// here, the caller must already hold the period's session mapping from GetBalanceReport and
    /// have Edit rights. Closed periods are refused in non-category mode, and with IsAlsoOther the
    /// same amounts are written a second time with the category flag false.
    /// </summary>
    public ErrorResult SaveEntries(RecordRequest request, ConnectionScope scope)
    {
        // IsAlsoOther is only accepted together with category mode, so a request with it alone is
        // rejected before any other work.
        if (request.IsCategoryFilter() == false && request.IsAlsoOther() == true)
        {
            return new ErrorResult(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }

        bool externalScope = true;
        PairKey filter = new PairKey(request.GetYear(), request.GetMonth(), !request.IsCategoryFilter(), request.IsYearly());
        bool committed = false;

        // A null amount list is rejected; an empty list passes and commits with no updates.
        if (request.GetAmounts() == null)
            return new ErrorResult(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());

        if (scope == null)
        {
            externalScope = false;

            RecordService.UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new ErrorResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            // Writes need the mapping that GetBalanceReport gave this session for the same period
            // key; without it the caller gets NoLockError.
            if (ContainsSession(new PairKey(request.GetYear(), request.GetMonth(), !request.IsCategoryFilter(), request.IsYearly()), session) == false)
            {
                return new ErrorResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }

            if (request.IsCategoryFilter())
            {
                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit)
                {
                    return new ErrorResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }
            else
            {
                if (!session.GetAccount().IsAdministrator() && session.GetAccount().GetCategoryMode() != ViewMode.Edit)
                {
                    return new ErrorResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
                }
            }

            if (!ContainsSession(filter, session))
            {
                return new ErrorResult(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }

            // true opens a transactional connection, which is committed below or rolled back in
            // finally.
            PayloadFault connectResult = GetStore().OpenConnection(true);
            if (connectResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(connectResult);
                return new ErrorResult(error.GetCode(), error.GetMessage());
            }

            scope = connectResult.GetPayload();
        }

        try
        {
            if (request.IsCategoryFilter() == false)
            {
                dataLock.AcquireReaderLock(-1);

                try
                {
                    PrioritizedRecord closedKey = new PrioritizedRecord(request.GetRevision(), request.GetPayload(), (short)request.GetYear(), (byte)request.GetMonth(), false, request.IsYearly());

                    ExistsResult exists = GetStore().HasRecord(closedKey, scope);
                    if (exists.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(exists);
                        return new ErrorResult(error.GetCode(), error.GetMessage());
                    }

                    // A closed-period record blocks every write in non-category mode, returning
                    // NoRightsForOperation with its own message.
                    if (exists.GetFlag())
                    {
                        return new ErrorResult(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString006());
                    }
                }
                finally
                {
                    dataLock.ReleaseReaderLock();
                }
            }

            // Each amount is written separately. The first failing update returns at once, and
            // when this method owns the connection, the earlier uncommitted updates are rolled
            // back in finally.
            foreach (AmountRecord amount in request.GetAmounts())
            {
                RowResult updateResult = GetStore().UpdateAmount(request.GetYear(), request.GetMonth(), request.IsYearly(), request.IsCategoryFilter(), amount.GetId(), amount.GetAmount(), scope);
                if (updateResult.HasError())
                {
                    RecordService.ErrorInfo error = BuildErrorResult(updateResult);
                    return new ErrorResult(error.GetCode(), error.GetMessage());
                }
            }

            // Category-mode saves with IsAlsoOther repeat the same writes with the category flag
            // false, inside the same transaction, so both sides commit or roll back together.
            if (request.IsCategoryFilter() && request.IsAlsoOther())
            {
                foreach (AmountRecord amount in request.GetAmounts())
                {
                    RowResult updateResult = GetStore().UpdateAmount(request.GetYear(), request.GetMonth(), request.IsYearly(), false, amount.GetId(), amount.GetAmount(), scope);
                    if (updateResult.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(updateResult);
                        return new ErrorResult(error.GetCode(), error.GetMessage());
                    }
                }
            }

            TableException commitResult = GetStore().CommitTransaction(scope);
            if (commitResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(commitResult);
                return new ErrorResult(error.GetCode(), error.GetMessage());
            }

            // committed is set only after a successful commit, which turns off the rollback in
            // finally.
            committed = true;

            // Other sessions are told about the changed period only after the commit; the
            // ValidationRule carries yearly, the negated category flag, year and month.
            BroadcastToSessions(new ValidationRule(request.IsYearly(), !request.IsCategoryFilter(), request.GetYear(), request.GetMonth()), request.GetRevision());

            return new ErrorResult(ResultCode.Success, null);
        }
        finally
        {
            // With an outer scope nothing is rolled back or closed here, leaving the transaction
            // to the caller.
            if (externalScope == false)
            {
                if (committed == false)
                {
                    GetStore().RollbackTransaction(scope);
                }
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Saves one value identified by code and mode under the writer lock. When the locked flag is
    /// set, it first looks for existing records matching mode, code and active flag, and returns
    /// their keys instead of saving. It then claims a PairKey mapping, so a session already holding
    /// that mapping blocks the save with RecordBlocked and the holder's login.
    /// </summary>
    public SaveResponse UpdateRecord(StatusRecord2 request, ConnectionScope scope)
    {
        bool externalScope = true;

        // The session is looked up even with an outer scope, so this method always needs a
        // connected user, though rights are checked only when it opens the connection.
        RecordService.UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new SaveResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        bool committed = false;

        if (scope == null)
        {
            externalScope = false;

            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().GetHasEditRights())
            {
                return new SaveResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            PayloadFault connectResult = GetStore().OpenConnection(true);
            if (connectResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(connectResult);
                return new SaveResponse(error.GetCode(), error.GetMessage());
            }

            scope = connectResult.GetPayload();
        }

        try
        {
            // The writer lock shuts out the reader-locked sections of GetBalanceReport and
            // SaveEntries for the whole find, save and commit.
            dataLock.AcquireWriterLock(-1);

            try
            {
                PairKey filter = null;
                if (request.IsLocked())
                {
                    FilterResult found = GetStore().FindRecords(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetMode(), (int)request.GetCode(), request.IsActive()), scope);
                    if (found.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(found);
                        return new SaveResponse(error.GetCode(), error.GetMessage());
                    }
                    // Existing matches end the call with true and their keys, and nothing is
                    // written; the rollback in finally still runs because committed stays false.
                    if (found.HasItems())
                    {
                        return new SaveResponse(true, found.GetKeys(), null);
                    }

                    // This key puts code and mode where the period keys put year and month, with
                    // the third flag fixed to true.
                    filter = new PairKey(request.GetCode(), request.GetMode(), true, request.IsActive());
                    RecordService.UserSession lockOwner = AddOrGetSession(filter, session);
                    if (lockOwner != null)
                    {
                        return new SaveResponse(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()));
                    }
                }

                try
                {
                    ViewFault saveResult = GetStore().SaveValue(request.GetCode(), request.GetMode(), request.IsLocked(), request.IsActive(), scope);
                    if (saveResult.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(saveResult);
                        return new SaveResponse(error.GetCode(), error.GetMessage());
                    }

                    TableException commitResult = GetStore().CommitTransaction(scope);
                    if (commitResult.HasError())
                    {
                        RecordService.ErrorInfo error = BuildErrorResult(commitResult);
                        return new SaveResponse(error.GetCode(), error.GetMessage());
                    }

                    committed = true;

                    BroadcastToSessions(new FlagTriple(request.IsActive(), (int)request.GetCode(), (int)request.GetMode()), request.GetRevision());

                    return new SaveResponse(false, null, null);
                }
                finally
                {
                    // Any mapping taken for this save is removed when the save finishes, so it
                    // only guards the save itself.
                    if (filter != null)
                    {
                        RemoveSessionMapping(filter, session);
                    }
                }
            }
            finally
            {
                dataLock.ReleaseWriterLock();
            }
        }
        finally
        {
            // This rollback runs whenever committed is false, whoever owns the scope; only the
            // close depends on externalScope.
            if (committed == false)
            {
                GetStore().RollbackTransaction(scope);
            }
            if (externalScope == false)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Returns the keys found for the request's level, offset and enabled flag that match at least
    /// one dependency key collected from the record graph. Example: if the store finds three keys
    /// and only one matches some dependency key, a one-element array is returned. An empty
    /// dependency set gives an empty array.
    /// </summary>
    public EntryCollection GetFilteredItems(OffsetRecord2 request, ConnectionScope scope)
    {
        bool externalScope = true;

        RecordService.UserSession session = null;

        if (scope == null)
        {
            externalScope = false;

            session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (session == null)
            {
                return new EntryCollection(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            if (!session.GetAccount().IsAdministrator() && !session.GetAccount().GetHasEditRights())
            {
                return new EntryCollection(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }

            PayloadFault connectResult = GetStore().OpenConnection(false);
            if (connectResult.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(connectResult);
                return new EntryCollection(error.GetCode(), error.GetMessage());
            }

            scope = connectResult.GetPayload();
        }

        try
        {
            FilterResult found = GetStore().FindRecords(new ConfigRequest4(request.GetRevision(), request.GetPayload(), (int)request.GetLevel(), (int)request.GetOffset(), request.GetEnabled()), scope);
            if (found.HasError())
            {
                RecordService.ErrorInfo error = BuildErrorResult(found);
                return new EntryCollection(error.GetCode(), error.GetMessage());
            }

            // session is null with an outer scope; the last argument is true here but false in
            // GetPeriodSummary.
            NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, session, true);
            if (graph.GetMode() != ResultCode.Success)
            {
                return new EntryCollection(graph.GetMode(), graph.GetDescription());
            }

            HashSet<RecordService.DependencyKey> dependencyKeys = new HashSet<RecordService.DependencyKey>();
            CollectDependencyKeys(graph.GetLinks(), graph.GetChildren(), dependencyKeys);

            List<ItemKey> matching = new List<ItemKey>();
            ItemKey[] keys = found.GetKeys();
            for (int i = 0; i < keys.Length; i++)
            {
                // A new ItemFilter2 is made for each key, and its Matches method is passed to Any,
                // which stops at the first matching dependency key; the work grows with keys times
                // dependency keys.
                RecordService.ItemFilter2 itemFilter = new RecordService.ItemFilter2();
                itemFilter.target = keys[i];
                if (dependencyKeys.Any(itemFilter.Matches))
                {
                    matching.Add(itemFilter.target);
                }
            }

            ItemKey[] result = matching.ToArray();

            return new EntryCollection(result);
        }
        finally
        {
            if (externalScope == false)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Removes the calling session's mapping for the given period. The key is built with the same
    /// year, month, negated category flag and yearly values as in GetBalanceReport and SaveEntries.
    /// Any connected session gets Success, since the outcome of RemoveSessionMapping is not
    /// inspected.
    /// </summary>
    public KeyedTextEntry Unlock(StatusRequest request)
    {
        RecordService.UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new PairKey(request.GetYear(), request.GetMonth(), !request.IsCategoryFilter(), request.IsYearly()), session);

        return new KeyedTextEntry(ResultCode.Success, null);
    }
}
