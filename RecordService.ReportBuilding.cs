/*
 * Validates a report request and gathers the data a report needs: a definition with its blocks and
 * entry columns, one period per block, and optional date stamps that split prediction columns.
 * Periods are matched to blocks by position and then keyed by block id, and every later lookup
 * goes through that id, so the block-count check and the id map must come before any column work.
 * After validation, BuildReport loads the user's sections twice, once filtered and once in full,
 * and turns each rule that does not select everything into arrays of ids to clear. It can also
 * compute opening balances per column, and it queries month-plan, year-plan and fact records from
 * the store. It then checks for an authorized session and splits each section into groups and
 * objects according to the user's edit rights, while failed checks and store errors return at once
 * with their code and -1 as the third reply value.
 */
using System;
using System.Collections.Generic;
using System.Linq;


internal sealed partial class RecordService {
    
    /// <summary>
    /// The validation steps all return InvalidRequest with the same localized message. The
    /// exceptions are a count or type mismatch between periods and blocks, which use a second
    /// message. The definition itself is not null-checked, so callers must pass one.
    /// </summary>
    private ExchangeReply68 BuildReport(System.Int32 userId, System.Byte[] token, DateRange2[] periods, DateStamp[] dateStamps, ReportDefinition definition, ConnectionScope scope) {
        // periods and dateStamps must not be null, but dateStamps may be empty. An empty array
        // only means no column finds a stamp, and that fails later just for prediction columns.
        if (periods == null) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if (dateStamps == null) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((periods.Length == 0)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        // Entries and blocks must each hold at least one element, while the other definition
        // arrays checked below only need to be non-null and may be empty.
        if ((definition.GetEntries() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetEntries().Length == 0)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetBlocks() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetBlocks().Length == 0)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        // Status, both levels and the total mode pass the definition's static range checks here,
        // before they are handed to the store queries and the start-sum branch.
        if ((ReportDefinition.IsValidStatus(definition.GetStatus()) == false)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((ReportDefinition.IsValidLevel(definition.GetPrimaryLevel()) == false)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((ReportDefinition.IsValidLevel(definition.GetSecondaryLevel()) == false)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((ReportDefinition.IsValidMode(definition.GetMode()) == false)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetKeys() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetGroups() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetLengths() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetWidths() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetMarks() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetOrders() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetFlags() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetHeights() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetOffsets() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetIndexes() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetSizes() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetCounts() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetKeys() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        if ((definition.GetGroups() == null)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
        }
        // Each block takes exactly one period, paired by index so that periods[i] belongs to
        // blocks[i]. With 3 blocks and 2 periods the request is rejected here, before the loop
        // below could index past the end of periods.
        if ((periods.Length != definition.GetBlocks().Length)) {
            return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString137(), -1);
        }
        Dictionary<System.Int32, DateRange2> periodsById = new Dictionary<System.Int32, DateRange2>();
        // For each pair, both the requested period's type and the block's raw type value are
        // range-checked and then must be equal, so a date-range period cannot feed a month-range
        // block.
        for (System.Int32 index = 0; (index < periods.Length); index = (index + 1)) {
            if ((ColumnInfo.IsValidPeriodType(((System.Int32)(periods[index].GetPeriodType()))) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            if ((ColumnInfo.IsValidPeriodType(definition.GetBlocks()[index].GetPeriodTypeValue()) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            if ((periods[index].GetPeriodType() != definition.GetBlocks()[index].GetPeriodType())) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString137(), -1);
            }
            // A date range is rejected only when start is later than end, so equal start and end
            // give a one-day range.
            if (((periods[index].GetPeriodType() == TortaRo.Common.PeriodType.DateRange) 
                        && (periods[index].GetStart() > periods[index].GetEnd()))) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            // Month ranges compare the year first and then the month, ignoring the day. A start on
            // day 31 and an end on day 1 of the same month and year is therefore accepted.
            if ((periods[index].GetPeriodType() == TortaRo.Common.PeriodType.MonthRange)) {
                System.DateTime rangeStart = periods[index].GetStart();
                System.DateTime rangeEnd = periods[index].GetEnd();
                if ((rangeStart.Year > rangeEnd.Year)) {
                    return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
                }
                if (((rangeStart.Year == rangeEnd.Year) 
                            && (rangeStart.Month > rangeEnd.Month))) {
                    return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
                }
            }
            // The map is keyed by block id, not by index. If two blocks share an id, the later
            // period replaces the earlier one.
            periodsById[definition.GetBlocks()[index].GetId()] = periods[index];
        }
        // Each cleared-id array stays null when its rule selects everything, and that null is
        // passed unchanged to all three store queries below.
        System.Int32[] clearedListingIds = null;
        System.Int32[] clearedPageIds = null;
        System.Int32[] clearedTableIds = null;
        System.Int32[] clearedAccountIds = null;
        System.Int32[] clearedRowIds = null;
        System.Int32[] clearedItemIds = null;
        // This first load passes true. Its sections feed both the id arrays here and the
        // group/object splits later, and a second load with false follows the session check.
        RecordService.ImportBatch sections = this.LoadSections(userId, token, scope, true);
        if ((sections.status != ResultCode.Success)) {
            return new ExchangeReply68(sections.status, sections.message, -1);
        }
        // Each of the six rules is paired with its own section and two definition arrays. For
        // example, the default rule uses the payload columns and nodes with the offsets and
        // indexes, which is the same pairing the listings split uses further down.
        if ((definition.GetDefaultRule().IsAllSelected() == false)) {
            clearedListingIds = GetIdsToClear(sections.payload.GetColumns(), sections.payload.GetNodes(), definition.GetOffsets(), definition.GetIndexes());
        }
        if ((definition.GetActiveRule().IsAllSelected() == false)) {
            clearedPageIds = GetIdsToClear(sections.details.GetColumns(), sections.details.GetRows(), definition.GetWidths(), definition.GetLengths());
        }
        if ((definition.GetFallbackRule().IsAllSelected() == false)) {
            clearedTableIds = GetIdsToClear(sections.history.GetChildren(), sections.history.GetLinks(), definition.GetFlags(), definition.GetHeights());
        }
        if ((definition.GetOverrideRule().IsAllSelected() == false)) {
            clearedAccountIds = GetIdsToClear(sections.entries.GetViewColumns(), sections.entries.GetViewRelations(), definition.GetOrders(), definition.GetMarks());
        }
        if ((definition.GetExtraRule().IsAllSelected() == false)) {
            clearedRowIds = GetIdsToClear(sections.errors.GetRows(), sections.errors.GetTreeNodes(), definition.GetCounts(), definition.GetSizes());
        }
        if ((definition.GetOwnerRule().IsAllSelected() == false)) {
            clearedItemIds = GetIdsToClear(sections.profile.GetColumns(), sections.profile.GetTables(), definition.GetGroups(), definition.GetKeys());
        }
        // Maps block id to block so each entry column can find its block through GetOrder. As with
        // periodsById, a repeated id keeps the last block, and both maps hold the same keys
        // because they come from the same blocks array.
        Dictionary<System.Int32, ColumnInfo> blocksById = new Dictionary<System.Int32, ColumnInfo>();
        ColumnInfo[] blocks = definition.GetBlocks();
        for (System.Int32 blockIndex = 0; (blockIndex < blocks.Length); blockIndex = (blockIndex + 1)) {
            ColumnInfo block = blocks[blockIndex];
            blocksById[block.GetId()] = block;
        }
        // These three dictionaries act as sets of block ids and their null values are never read.
        // Several plan or fact columns on one block therefore add that block's period only once.
        Dictionary<System.Int32, System.String> monthPlanIds = new Dictionary<System.Int32, System.String>();
        Dictionary<System.Int32, System.String> yearPlanIds = new Dictionary<System.Int32, System.String>();
        Dictionary<System.Int32, System.String> factIds = new Dictionary<System.Int32, System.String>();
        // These are the period lists sent to the three store queries. Prediction columns add their
        // split pieces here directly, while whole-block periods are appended after the loop.
        List<DateRange2> monthPlanPeriods = new List<DateRange2>();
        List<DateRange2> yearPlanPeriods = new List<DateRange2>();
        List<DateRange2> factPeriods = new List<DateRange2>();
        ReportColumnInfo[] columns = definition.GetEntries();
        for (System.Int32 columnIndex = 0; (columnIndex < columns.Length); columnIndex = (columnIndex + 1)) {
            // The filter carries the current column so MatchesOwner can pick this column's stamp
            // out of dateStamps, which means owner must be set before the Where call.
            RecordService.ColumnFilter filter = new RecordService.ColumnFilter();
            filter.owner = columns[columnIndex];
            if ((ReportColumnInfo.IsValidSegmentationIndex(filter.owner.GetColumnTypeValue()) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            if ((ReportColumnInfo.IsValidSegmentationType(filter.owner.GetSegmentation()) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            ColumnInfo columnBlock = null;
            // GetOrder holds a block id, and a column that names no known block is rejected. This
            // also guarantees that periodsById has that key for the lookups below and in the
            // start-sum loop.
            if ((blocksById.TryGetValue(filter.owner.GetOrder(), out columnBlock) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            // IsPeriodApplicable decides whether this column type may sit on a block of the
            // block's period type.
            if ((ReportColumnInfo.IsPeriodApplicable(columnBlock.GetPeriodType(), filter.owner.GetColumnType()) == false)) {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            // Only the first matching stamp is used, and any further stamps for the same column
            // are ignored.
            DateStamp stamp = dateStamps.Where(new System.Func<DateStamp, System.Boolean>(filter.MatchesOwner)).FirstOrDefault();
            if ((stamp != null)) {
                DateRange2 blockPeriod = periodsById[columnBlock.GetId()];
                // A stamp must fall inside its block's period, with both ends inclusive. For a
                // period from day 1 to day 30, stamps on day 1 and on day 30 pass and one on day
                // 31 is rejected.
                if (((stamp.GetTimestamp() > blockPeriod.GetEnd()) 
                            || (stamp.GetTimestamp() < blockPeriod.GetStart()))) {
                    return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
                }
            }
            switch (filter.owner.GetColumnType()) {
                case TortaRo.Common.ReportColumnType.MonthPlan:
                    monthPlanIds[filter.owner.GetOrder()] = null;
                    break;
                case TortaRo.Common.ReportColumnType.YearPlan:
                    yearPlanIds[filter.owner.GetOrder()] = null;
                    break;
                case TortaRo.Common.ReportColumnType.Fact:
                    factIds[filter.owner.GetOrder()] = null;
                    break;
                // A prediction column needs a stamp, and its block period is split at that stamp:
                // facts run from the period start through the stamp, and month plan runs from the
                // next day to the period end. With a period of day 1 to day 30 and a stamp on day
                // 10, facts cover day 1 to day 10 and plan covers day 11 to day 30.
                case TortaRo.Common.ReportColumnType.MonthPrediction:
                    if ((stamp == null)) {
                        return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
                    }
                    DateRange2 monthPeriod = periodsById[columnBlock.GetId()];
                    factPeriods.Add(new DateRange2(monthPeriod.GetStart(), stamp.GetTimestamp(), TortaRo.Common.PeriodType.DateRange));
                    monthPlanPeriods.Add(new DateRange2(stamp.GetTimestamp().AddDays(1), monthPeriod.GetEnd(), TortaRo.Common.PeriodType.DateRange));
                    break;
                // This is the same split as the month prediction, except that the part after the
                // stamp goes to the year-plan query.
                case TortaRo.Common.ReportColumnType.YearPrediction:
                    if ((stamp == null)) {
                        return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
                    }
                    DateRange2 yearPeriod = periodsById[columnBlock.GetId()];
                    factPeriods.Add(new DateRange2(yearPeriod.GetStart(), stamp.GetTimestamp(), TortaRo.Common.PeriodType.DateRange));
                    yearPlanPeriods.Add(new DateRange2(stamp.GetTimestamp().AddDays(1), yearPeriod.GetEnd(), TortaRo.Common.PeriodType.DateRange));
                    break;
            }
        }
        // Plain plan and fact columns contribute their full block period once per distinct block
        // id, placed after any prediction pieces already in the lists.
        foreach (System.Int32 monthPlanId in monthPlanIds.Keys) {
            monthPlanPeriods.Add(periodsById[monthPlanId]);
        }
        foreach (System.Int32 yearPlanId in yearPlanIds.Keys) {
            yearPlanPeriods.Add(periodsById[yearPlanId]);
        }
        foreach (System.Int32 factId in factIds.Keys) {
            factPeriods.Add(periodsById[factId]);
        }
        // The record arrays stay null when their period list is empty, because the matching query
        // is then skipped.
        BudgetRecord[] monthPlanRecords = null;
        BudgetRecord[] yearPlanRecords = null;
        BudgetRecord[] factRecords = null;
        List<ItemBatch> startSums = new List<ItemBatch>(definition.GetEntries().Length);
        // Opening sums are built only in the progressive-with-start-sum mode and only when the
        // owner rule's root id is zero or more. Otherwise startSums stays empty.
        if (((definition.GetMode() == TotalMode.ProgressiveTotalWithStartSum) 
                    && (definition.GetOwnerRule().GetRootId() >= 0))) {
            ReportColumnInfo[] sumColumns = definition.GetEntries();
            // The loop produces one ItemBatch per entry column, in entry order, each keyed by the
            // column's id.
            for (System.Int32 sumIndex = 0; (sumIndex < sumColumns.Length); sumIndex = (sumIndex + 1)) {
                ReportColumnInfo sumColumn = sumColumns[sumIndex];
                DateRange2 columnPeriod = periodsById[sumColumn.GetOrder()];
                System.DateTime periodStart = columnPeriod.GetStart();
                System.DateTime sumStart = periodStart;
                System.Boolean usePlan = false;
                System.Boolean wholeYear = false;
                // sumStart is the first day of the month for Fact, MonthPlan and MonthPrediction,
                // and the first day of the year for YearPlan and YearPrediction. Any other column
                // type keeps sumStart equal to periodStart, so no payments are folded in. usePlan
                // is true only for MonthPlan and YearPlan, and wholeYear is true only for
                // YearPlan.
                switch (sumColumn.GetColumnType()) {
                    case TortaRo.Common.ReportColumnType.Fact:
                        sumStart = new System.DateTime(periodStart.Year, periodStart.Month, 1);
                        usePlan = false;
                        wholeYear = false;
                        break;
                    case TortaRo.Common.ReportColumnType.MonthPlan:
                        sumStart = new System.DateTime(periodStart.Year, periodStart.Month, 1);
                        usePlan = true;
                        wholeYear = false;
                        break;
                    case TortaRo.Common.ReportColumnType.MonthPrediction:
                        sumStart = new System.DateTime(periodStart.Year, periodStart.Month, 1);
                        usePlan = false;
                        wholeYear = false;
                        break;
                    case TortaRo.Common.ReportColumnType.YearPlan:
                        sumStart = new System.DateTime(periodStart.Year, 1, 1);
                        usePlan = true;
                        wholeYear = true;
                        break;
                    case TortaRo.Common.ReportColumnType.YearPrediction:
                        sumStart = new System.DateTime(periodStart.Year, 1, 1);
                        usePlan = false;
                        wholeYear = false;
                        break;
                }
                IReportingService store = this.GetStore();
                // Starting balances are requested for the year and month of the period start, with
                // the inverse of usePlan as the fourth argument. The year is narrowed to Int16 and
                // the month to Byte.
                BalanceResult balances = store.SumAmounts(new PrioritizedRecord(userId, token, ((System.Int16)(periodStart.Year)), ((System.Byte)(periodStart.Month)), (usePlan == false), wholeYear), scope);
                if ((balances.HasError() == true)) {
                    RecordService.ErrorInfo balanceError = this.BuildErrorResult(balances);
                    return new ExchangeReply68(balanceError.GetCode(), balanceError.GetMessage(), -1);
                }
                AmountRecord[] amounts = balances.GetAmounts();
                // The selector delegates are created on first use and kept in fields, so later
                // calls reuse them.
                if ((planKeySelector == null)) {
                    planKeySelector = new System.Func<AmountRecord, System.Int32>(GetAmountId);
                }
                if ((planValueSelector == null)) {
                    planValueSelector = new System.Func<AmountRecord, System.Decimal>(GetAmountValue);
                }
                // ToDictionary needs distinct ids, so a repeated id from the store throws
                // ArgumentException instead of producing an error reply.
                Dictionary<System.Int32, System.Decimal> totals = amounts.ToDictionary(planKeySelector, planValueSelector);
                // When the period starts after sumStart, payments up to the day before the period
                // are folded into the totals. A month column whose period starts on day 15 adds
                // the payments from before day 15, while one starting on day 1 equals sumStart and
                // skips this step.
                if ((periodStart > sumStart)) {
                    System.DateTime dayBefore = periodStart.AddDays(-1);
                    ItemsErrorException summaries = null;
                    // Plan columns load payment totals using the whole-year flag, and all other
                    // columns load payment summaries with that flag set to false.
                    if (usePlan) {
                        summaries = this.GetStore().LoadPaymentTotals(new DateRecord(userId, token, dayBefore, wholeYear), scope);
                    }
                    else {
                        summaries = this.GetStore().LoadPaymentSummaries(new DateRecord(userId, token, dayBefore, false), scope);
                    }
                    if ((summaries.HasError() == true)) {
                        RecordService.ErrorInfo summaryError = this.BuildErrorResult(summaries);
                        return new ExchangeReply68(summaryError.GetCode(), summaryError.GetMessage(), -1);
                    }
                    PaymentSummary[] payments = summaries.GetItems();
                    for (System.Int32 paymentIndex = 0; (paymentIndex < payments.Length); paymentIndex = (paymentIndex + 1)) {
                        PaymentSummary payment = payments[paymentIndex];
                        System.Decimal total = 0;
                        // An id missing from the totals starts at zero, because TryGetValue leaves
                        // the out value at its default.
                        totals.TryGetValue(payment.GetSequence(), out total);
                        try {
                            // Expenditures subtract amount times balance, and every other
                            // direction adds it. A total of 100 with an expenditure of amount 5
                            // and balance 2 becomes 90, and the same payment in the other
                            // direction makes it 110.
                            if ((payment.GetDirection() == TortaRo.Common.FMAPayDirection.Expenditure)) {
                                total = (total - (payment.GetAmount() * payment.GetBalance()));
                            }
                            else {
                                total = (total + (payment.GetAmount() * payment.GetBalance()));
                            }
                            totals[payment.GetSequence()] = total;
                        }
                        catch (System.OverflowException) {
                            return new ExchangeReply68(ResultCode.DecimalOperationOverflow, LocalizedStrings.LocalizedString033(), -1);
                        }
                    }
                }
                if ((forecastTransform == null)) {
                    forecastTransform = new System.Func<KeyValuePair<System.Int32, System.Decimal>, PriceEntry>(ToPriceEntry);
                }
                // Every id in totals becomes one PriceEntry, including ids that were added only by
                // payments.
                PriceEntry[] startPrices = totals.Select(forecastTransform).ToArray();
                ItemBatch startSum = new ItemBatch(sumColumn.GetColumnId(), startPrices);
                startSums.Add(startSum);
            }
        }
        // The month-plan and year-plan queries use the same filtered call and differ only in the
        // first argument: false here and true for the year plan. All three queries receive the
        // same cleared-id arrays, levels and status.
        if ((monthPlanPeriods.Count != 0)) {
            TableResult2 monthPlanResult = this.GetStore().QueryFilteredRecords(false, monthPlanPeriods.ToArray(), clearedListingIds, clearedPageIds, clearedTableIds, clearedAccountIds, clearedRowIds, clearedItemIds, definition.GetPrimaryLevel(), definition.GetSecondaryLevel(), definition.GetStatus(), scope);
            if ((monthPlanResult.HasError() == true)) {
                RecordService.ErrorInfo monthPlanError = this.BuildErrorResult(monthPlanResult);
                return new ExchangeReply68(monthPlanError.GetCode(), monthPlanError.GetMessage(), -1);
            }
            monthPlanRecords = monthPlanResult.GetRecords();
        }
        if ((yearPlanPeriods.Count != 0)) {
            TableResult2 yearPlanResult = this.GetStore().QueryFilteredRecords(true, yearPlanPeriods.ToArray(), clearedListingIds, clearedPageIds, clearedTableIds, clearedAccountIds, clearedRowIds, clearedItemIds, definition.GetPrimaryLevel(), definition.GetSecondaryLevel(), definition.GetStatus(), scope);
            if ((yearPlanResult.HasError() == true)) {
                RecordService.ErrorInfo yearPlanError = this.BuildErrorResult(yearPlanResult);
                return new ExchangeReply68(yearPlanError.GetCode(), yearPlanError.GetMessage(), -1);
            }
            yearPlanRecords = yearPlanResult.GetRecords();
        }
        // Fact periods go to QueryRecords, which takes no leading flag. These include the parts of
        // predictions up to and including their stamps.
        if ((factPeriods.Count != 0)) {
            TableResult2 factResult = this.GetStore().QueryRecords(factPeriods.ToArray(), clearedListingIds, clearedPageIds, clearedTableIds, clearedAccountIds, clearedRowIds, clearedItemIds, definition.GetPrimaryLevel(), definition.GetSecondaryLevel(), definition.GetStatus(), scope);
            if ((factResult.HasError() == true)) {
                RecordService.ErrorInfo factError = this.BuildErrorResult(factResult);
                return new ExchangeReply68(factError.GetCode(), factError.GetMessage(), -1);
            }
            factRecords = factResult.GetRecords();
        }
        // The authorized session is looked up only after the store queries have run. Without a
        // session the reply is UserNotConnected.
        RecordService.UserSession session = this.FindAuthorizedSession(userId, token);
        if ((session == null)) {
            return new ExchangeReply68(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), -1);
        }
        // The second load passes false. Its nodes and items are handed to each split as the full
        // set, alongside the first load's sections.
        RecordService.ImportBatch allSections = this.LoadSections(userId, token, scope, false);
        if ((allSections.status != ResultCode.Success)) {
            return new ExchangeReply68(allSections.status, allSections.message, -1);
        }
        GroupNode[] listingGroups = sections.payload.GetNodes();
        Listing[] listingItems = sections.payload.GetColumns();
        System.Boolean listingsAll = definition.GetDefaultRule().IsAllSelected();
        System.Int32[] listingOffsets = definition.GetOffsets();
        System.Int32[] listingIndexes = definition.GetIndexes();
        // Each section's rights flag is true for administrators or for accounts holding that
        // section's edit permission, which for listings is CanEditEntries.
        System.Boolean listingRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().CanEditEntries() == true));
        // Each clone delegate is cached in a field on first use, like the amount selectors, and is
        // passed to the split as its per-object transform.
        if ((factTransform == null)) {
            factTransform = new System.Func<Listing, Listing>(CloneListingForReport);
        }
        // Each split receives the filtered nodes and items, the rule's all-selected flag and its
        // two definition arrays. It also gets the rights flag, the clone delegate, the rule's root
        // id, and finally the full nodes and items from the second load.
        RecordService.Collector<Listing, GroupNode> listings = SplitGroupsAndObjects<Listing, GroupNode>(listingGroups, listingItems, listingsAll, listingOffsets, listingIndexes, listingRights, factTransform, definition.GetDefaultRule().GetRootId(), allSections.payload.GetNodes(), allSections.payload.GetColumns());
        CategoryNode[] pageCategories = sections.details.GetRows();
        PageRecord[] pageItems = sections.details.GetColumns();
        System.Boolean pagesAll = definition.GetActiveRule().IsAllSelected();
        System.Int32[] pageWidths = definition.GetWidths();
        System.Int32[] pageLengths = definition.GetLengths();
        System.Boolean pageRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().CanEditGroups() == true));
        if ((planTransform == null)) {
            planTransform = new System.Func<PageRecord, PageRecord>(ClonePageRecordForReport);
        }
        // Pages pair the details rows as nodes with the details columns as items, under the active
        // rule with the widths and lengths, and use group-edit rights.
        RecordService.Collector<PageRecord, CategoryNode> pages = SplitGroupsAndObjects<PageRecord, CategoryNode>(pageCategories, pageItems, pagesAll, pageWidths, pageLengths, pageRights, planTransform, definition.GetActiveRule().GetRootId(), allSections.details.GetRows(), allSections.details.GetColumns());
        CategoryNode3[] tableCategories = sections.history.GetLinks();
        TableDefinition3[] tableItems = sections.history.GetChildren();
        System.Boolean tablesAll = definition.GetFallbackRule().IsAllSelected();
        System.Int32[] tableFlags = definition.GetFlags();
        System.Int32[] tableHeights = definition.GetHeights();
        System.Boolean tableRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().CanEditProducts() == true));
        if ((predictionTransform == null)) {
            predictionTransform = new System.Func<TableDefinition3, TableDefinition3>(CloneTableDefinition3ForReport);
        }
        // Tables use the history links as nodes and the history children as items, under the
        // fallback rule with the flags and heights, and use product-edit rights.
        RecordService.Collector<TableDefinition3, CategoryNode3> tables = SplitGroupsAndObjects<TableDefinition3, CategoryNode3>(tableCategories, tableItems, tablesAll, tableFlags, tableHeights, tableRights, predictionTransform, definition.GetFallbackRule().GetRootId(), allSections.history.GetLinks(), allSections.history.GetChildren());
        NavigationNode[] accountNodes = sections.entries.GetViewRelations();
        AccountChoice[] accountItems = sections.entries.GetViewColumns();
        System.Boolean accountsAll = definition.GetOverrideRule().IsAllSelected();
        System.Int32[] accountOrders = definition.GetOrders();
        System.Int32[] accountMarks = definition.GetMarks();
        System.Boolean accountRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().CanEditContractors() == true));
        if ((expenseTransform == null)) {
            expenseTransform = new System.Func<AccountChoice, AccountChoice>(CloneAccountChoiceForReport);
        }
        // Accounts use the view relations as nodes and the view columns as items, under the
        // override rule with the orders and marks, and use contractor-edit rights.
        RecordService.Collector<AccountChoice, NavigationNode> accounts = SplitGroupsAndObjects<AccountChoice, NavigationNode>(accountNodes, accountItems, accountsAll, accountOrders, accountMarks, accountRights, expenseTransform, definition.GetOverrideRule().GetRootId(), allSections.entries.GetViewRelations(), allSections.entries.GetViewColumns());
        TreeNode2[] rowNodes = sections.errors.GetTreeNodes();
        ReportRow[] rowItems = sections.errors.GetRows();
        System.Boolean rowsAll = definition.GetExtraRule().IsAllSelected();
        System.Int32[] rowCounts = definition.GetCounts();
        System.Int32[] rowSizes = definition.GetSizes();
        System.Boolean rowRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().GetHasEditRights() == true));
        if ((yearTransform == null)) {
            yearTransform = new System.Func<ReportRow, ReportRow>(CloneReportRowForReport);
        }
        // Rows use the tree nodes and rows of the errors section under the extra rule with the
        // counts and sizes, and their rights flag comes from GetHasEditRights.
        RecordService.Collector<ReportRow, TreeNode2> rows = SplitGroupsAndObjects<ReportRow, TreeNode2>(rowNodes, rowItems, rowsAll, rowCounts, rowSizes, rowRights, yearTransform, definition.GetExtraRule().GetRootId(), allSections.errors.GetTreeNodes(), allSections.errors.GetRows());
        // Items pair the profile tables as nodes with the profile columns as details, under the
        // owner rule with the groups and keys arrays. These are the same inputs used earlier for
        // clearedItemIds.
        ReportNode[] itemNodes = sections.profile.GetTables();
        ItemDetails[] itemDetails = sections.profile.GetColumns();
        System.Boolean itemsAll = definition.GetOwnerRule().IsAllSelected();
        System.Int32[] itemGroups = definition.GetGroups();
        System.Int32[] itemKeys = definition.GetKeys();
        System.Boolean itemRights = ((session.GetAccount().IsAdministrator() == true) 
                    || (session.GetAccount().CanEditRecords() == true));
        // The rest of the report assembly is not in this source, so the build ends here with an
        // error result instead of a report.
        return new ExchangeReply68(ResultCode.OperationNotImplemented, null, -1);
    }
}
