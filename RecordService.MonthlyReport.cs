/*
 * Implements session-guarded operations on a shared store: a monthly cash-flow report with
 * forecast warnings, a schema check, record loading with or without a record lock, disconnect, a
 * roll-up of page flags into display options, and a transactional save of a profile with its
 * slots. Each method that takes a ConnectionScope works the same way: when the caller passes null,
 * it resolves the session from revision and payload, checks the account's rights, opens its own
 * connection and closes it in finally. When the caller passes a connection, those checks are
 * skipped and the caller keeps ownership. After every store call, HasError is checked and the
 * first failure returns the code and message from BuildErrorResult. SaveRecord, CommitPeriod and
 * Disconnect share session-lock helpers that take a HighestPriority instance.
 */
using System;
using System.Collections.Generic;
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Builds the monthly report in three stages. First it loads three payment lists, the income
    /// and expense balance sums, the accounts and the category nodes. Then it folds payments into
    /// per-day and per-account totals and walks the month day by day to find the first warning.
    /// Last it attaches the surrounding daily and monthly totals. Warning precedence is: negative
    /// running expense remainder, then an account with a negative running total, then an
    /// expense-to-income ratio at or below 0.8. If none applies, it returns a plain success record.
    /// </summary>
    public ReportRecord BuildMonthlyReport(CommandRequest66 input, ConnectionScope uo)
    {
        // Stays true when the caller supplied the connection; finally then leaves it open, because
        // closing it is the caller's job.
        bool _autoHandle = true;
        UserSession _child = null;

        // Only day ranges from 2 to 10 inclusive are accepted, so 1 and 11 are both rejected. The
        // ten-day cap also means the forward window below crosses at most one month boundary.
        if (input.GetDayRange() > 10 ||
            input.GetDayRange() <= 1)
        {
            return new ReportRecord(ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076());
        }

        ReportRecord _res = null;
        // A null connection means a standalone call: the session must exist and hold super-user or
        // report-view rights before a connection is opened.
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new ReportRecord(ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167());
            }
            if (!_child.GetAccount().IsSuperUser() && !_child.GetAccount().CanViewReports())
            {
                return new ReportRecord(ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166());
            }
            // This read-only path passes false. CommitPeriod passes true and later commits or
            // rolls back.
            PayloadFault _res1 = GetStore().OpenConnection(false);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            uo = _res1.GetPayload();
        }

        // Every return below passes through finally, including the error returns, so a connection
        // opened here is closed on every path.
        try
        {
            // The three payment loads use the same DateRecord built from revision, payload and
            // report date. Their items feed the three day loops below, in this order.
            ItemsErrorException _dbRes = GetStore().LoadPaymentsByPeriod(
                new DateRecord(input.GetRevision(), input.GetPayload(), input.GetReportDate(), false),
                uo
                );
            if (_dbRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_dbRes);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            ItemsErrorException _dbRes1 = GetStore().LoadPaymentSummaries(
                new DateRecord(input.GetRevision(), input.GetPayload(), input.GetReportDate(), false), uo
                );
            if (_dbRes1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_dbRes1);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            ItemsErrorException _dbRes2 = GetStore().LoadPaymentsByYear(
                new DateRecord(input.GetRevision(), input.GetPayload(), input.GetReportDate(), false), uo
                );
            if (_dbRes2.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_dbRes2);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            // Both sums are keyed by the report year, cast to short, and the month, cast to byte.
            // The fifth argument, false here and true for _expBalance, is the only difference
            // between the two calls.
            BalanceResult _incBalance = GetStore().SumAmounts(
                new PrioritizedRecord(input.GetRevision(), input.GetPayload(), (short)input.GetReportDate().Year, (byte)input.GetReportDate().Month, false, false), uo
                );
            if (_incBalance.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_incBalance);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            BalanceResult _expBalance = GetStore().SumAmounts(
                new PrioritizedRecord(input.GetRevision(), input.GetPayload(), (short)input.GetReportDate().Year, (byte)input.GetReportDate().Month, true, false), uo
                );
            if (_expBalance.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_expBalance);
                return new ReportRecord(_err.GetCode(), _err.GetMessage());
            }
            // The totals become the opening balances at index 0 of the remainder arrays. Their
            // per-account amounts seed the running account totals.
            decimal _expStartBalance = _expBalance.GetTotal();
            // Arrays are indexed by day minus one. For example, February 2024 gives 29 slots,
            // indexed 0 to 28.
            int _daysInMonth = DateTime.DaysInMonth(input.GetReportDate().Year, input.GetReportDate().Month);
            decimal[] _expMonthSums = new decimal[_daysInMonth];
            decimal[] _incMonthSums = new decimal[_daysInMonth];
            decimal _incStartBalance = _incBalance.GetTotal();
            // The account list defines the initial set of AccountSummary entries. Together with
            // the category nodes from FetchCategory, it is handed to BuildGroups at the end.
            AccountListException _dbOp = GetStore().SelectDetailedList(
                new BytePayload(input.GetRevision(), input.GetPayload()),
                uo
                );
            if (_dbOp.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_dbOp);
                _res = new ReportRecord(_err.GetCode(), _err.GetMessage());
                return _res;
            }
            CategoryResult _dbOp1 = GetStore().FetchCategory(
                new BaseMessage(input.GetRevision(), input.GetPayload()),
                uo
                );
            if (_dbOp1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_dbOp1);
                _res = new ReportRecord(_err.GetCode(), _err.GetMessage());
                return _res;
            }


            // One dictionary per day maps a payment sequence number to that day's signed net
            // amount. The expense and income sides are kept apart.
            Dictionary<int, decimal>[] _expMonthMAOps = new Dictionary<int, decimal>[_daysInMonth];
            Dictionary<int, decimal>[] _incMonthMAOps = new Dictionary<int, decimal>[_daysInMonth];
            int _idx0 = 0;
            // Every slot is filled up front because the loops below read these dictionaries
            // without null checks.
            for (_idx0 = 0; _idx0 < _daysInMonth; _idx0++)
            {
                _expMonthMAOps[_idx0] = new Dictionary<int, decimal>();
                _incMonthMAOps[_idx0] = new Dictionary<int, decimal>();
            }

            // _stateres holds one summary per account number. The two _CatsToSum maps are running
            // per-account totals that start from the balance amounts and then grow day by day.
            Dictionary<int, AccountSummary> _stateres = new Dictionary<int, AccountSummary>();
            Dictionary<int, decimal> _expCatsToSum = new Dictionary<int, decimal>();
            Dictionary<int, decimal> _incCatsToSum = new Dictionary<int, decimal>();
            ItemDetails[] _accounts = _dbOp.GetAccounts();

            int _idx1 = 0;
            for (_idx1 = 0; _idx1 < _accounts.Length; _idx1++)
            {
                // The matcher carries the current account into the predicates. Array.Find returns
                // the first matching amount or null, and null is treated as 0.
                AccountMatcher _matcher = new AccountMatcher();
                _matcher.target = _accounts[_idx1];
                decimal _expTargetAmount = 0;
                AmountRecord _expAmount = Array.Find<AmountRecord>(_expBalance.GetAmounts(), new Predicate<AmountRecord>(_matcher.MatchesCode));
                if (_expAmount != null)
                {
                    _expTargetAmount = _expAmount.GetAmount();
                }
                // Assignment through the indexer means that if two accounts share a number, the
                // later one replaces the earlier value.
                _expCatsToSum[_matcher.target.GetNumber()] = _expTargetAmount;
                decimal _incTargetAmount = 0;
                AmountRecord _incAmount = Array.Find<AmountRecord>(_incBalance.GetAmounts(), new Predicate<AmountRecord>(_matcher.MatchesCodeAlt));
                if (_incAmount != null)
                {
                    _incTargetAmount = _incAmount.GetAmount();
                }
                _incCatsToSum[_matcher.target.GetNumber()] = _incTargetAmount;
                _stateres[_matcher.target.GetNumber()] = new AccountSummary(_matcher.target.GetNumber());
            }

            // These four totals count only operations dated on or before the report day. They
            // become the discount, base, rounding and tax amounts of the result.
            decimal _vipDecIS = 0;
            decimal _otherDecIS = 0;
            decimal _vipCortIS = 0;
            decimal _otherCortIS = 0;

            // Decimal arithmetic throws OverflowException instead of wrapping, so any overflow in
            // the three loops turns into a DecimalOperationOverflow result.
            try
            {
                foreach (PaymentSummary _expOp in _dbRes.GetItems())
                {
                    DateTime _date = _expOp.GetDate();
                    // Items are expected to fall inside the report month. A day number larger than
                    // _daysInMonth would index past the array.
                    int _day = _date.Day - 1;
                    decimal _daySum = _expMonthSums[_day];
                    decimal _opSum = 0;
                    Dictionary<int, decimal> _opsSums = _expMonthMAOps[_day];
                    // When the sequence has not been seen yet on that day, TryGetValue leaves
                    // _opSum at 0.
                    _opsSums.TryGetValue(_expOp.GetSequence(), out _opSum);

                    // The signed value is amount times GetBalance, negated for expenditures. For
                    // example, an amount of 50 with a balance of 2 gives 100, which becomes -100
                    // on the day if it is an expenditure.
                    decimal _amount = _expOp.GetAmount() * _expOp.GetBalance();
                    if (_expOp.GetDirection() == FMAPayDirection.Expenditure)
                    {
                        _daySum -= _amount;
                        _opSum -= _amount;
                    }
                    else
                    {
                        _daySum += _amount;
                        _opSum += _amount;
                    }
                    // Decimals are value types, so both the day total and the dictionary entry
                    // must be written back explicitly.
                    _expMonthSums[_day] = _daySum;
                    _opsSums[_expOp.GetSequence()] = _opSum;
                }
                // These items go into the same expense-side day array and dictionaries as the
                // first loop. They also add unsigned amounts into _otherCortIS or _otherDecIS,
                // depending on direction.
                foreach (PaymentSummary _incOp in _dbRes1.GetItems())
                {
                    DateTime _date = _incOp.GetDate();
                    int _day = _date.Day - 1;
                    decimal _daySum = _expMonthSums[_day];
                    decimal _opSum = 0;
                    Dictionary<int, decimal> _opsSums = _expMonthMAOps[_day];
                    _opsSums.TryGetValue(_incOp.GetSequence(), out _opSum);
                    decimal _amount = _incOp.GetAmount() * _incOp.GetBalance();
                    if (_incOp.GetDirection() == FMAPayDirection.Expenditure)
                    {
                        _daySum -= _amount;
                        _opSum -= _amount;
                        // Only the day of month is compared, since the items are taken to lie in
                        // the report month.
                        if (_incOp.GetDate().Day <= input.GetReportDate().Day)
                        {
                            _otherCortIS += _amount;
                        }
                    }
                    else
                    {
                        _daySum += _amount;
                        _opSum += _amount;
                        if (_incOp.GetDate().Day <= input.GetReportDate().Day)
                        {
                            _otherDecIS += _amount;
                        }
                    }
                    _expMonthSums[_day] = _daySum;
                    _opsSums[_incOp.GetSequence()] = _opSum;
                }
                // These items build the income-side day totals used for _incRemains and
                // _incCatsToSum. They also feed the _vip totals.
                foreach (PaymentSummary _expInfoOp in _dbRes2.GetItems())
                {
                    DateTime _date = _expInfoOp.GetDate();
                    int _day = _date.Day - 1;
                    decimal _daySum = _incMonthSums[_day];
                    decimal _opSum = 0;
                    Dictionary<int, decimal> _opsSums = _incMonthMAOps[_day];
                    _opsSums.TryGetValue(_expInfoOp.GetSequence(), out _opSum);
                    decimal _amount = _expInfoOp.GetAmount() * _expInfoOp.GetBalance();
                    if (_expInfoOp.GetDirection() == FMAPayDirection.Expenditure)
                    {

                        _daySum -= _amount;
                        _opSum -= _amount;
                        if (_expInfoOp.GetDate().Day <= input.GetReportDate().Day)
                        {
                            // The amount is added unsigned, so _vipCortIS grows as a positive
                            // figure even though the day total goes down.
                            _vipCortIS += _amount;
                        }
                    }
                    else
                    {
                        _daySum += _amount;
                        _opSum += _amount;
                        if (_expInfoOp.GetDate().Day <= input.GetReportDate().Day)
                        {
                            _vipDecIS += _amount;
                        }
                    }
                    _incMonthSums[_day] = _daySum;
                    _opsSums[_expInfoOp.GetSequence()] = _opSum;
                }
            }
            catch (System.OverflowException)
            {
                return new ReportRecord(ResultCode.DecimalOperationOverflow, LocalizedStrings.LocalizedString033());
            }

            ReportRecord _ret = null;
            {
                // Each array has one more slot than days: index 0 is the opening balance and index
                // d+1 is the closing remainder of day d+1. A 30-day month gives 31 entries.
                decimal[] _expRemains = new decimal[_daysInMonth + 1];
                decimal[] _incRemains = new decimal[_daysInMonth + 1];
                decimal _curMonthExpRemain = _expStartBalance;
                decimal _curMonthIncRemain = _incStartBalance;

                _expRemains[0] = _curMonthExpRemain;
                _incRemains[0] = _curMonthIncRemain;

                // The flag and the ratio threshold track the third warning. _overQuotaCorrId stays
                // -1 until an account with a negative total is found.
                bool _incrementRiskQuotaOverflow = false;
                int _overQuotaCorrId = -1;
                decimal _incrementRiskQuota = 0.8m;
                // Starts at the first of the month and is moved to the day on which the account or
                // ratio warning is triggered.
                DateTime _decCorrDate = new DateTime(input.GetReportDate().Year, input.GetReportDate().Month, 1);

                for (int _d = 0; _d < _daysInMonth; _d++)
                {
                    // Remainders are cumulative. The running value after day d+1 is the opening
                    // balance plus every day total up to and including that day.
                    _curMonthExpRemain += _expMonthSums[_d];
                    _curMonthIncRemain += _incMonthSums[_d];
                    _expRemains[_d + 1] = _curMonthExpRemain;
                    _incRemains[_d + 1] = _curMonthIncRemain;
                    // Each day's per-sequence totals are merged into the running account totals.
                    // Sequence keys that are not yet present are added with their day value.
                    Dictionary<int, decimal> _expCatsSumForDay = _expMonthMAOps[_d];
                    foreach (KeyValuePair<int, decimal> _catSumKVP in _expCatsSumForDay)
                    {
                        decimal _expSum = 0;
                        _expCatsToSum.TryGetValue(_catSumKVP.Key, out _expSum);
                        decimal _newExpSum = _catSumKVP.Value + _expSum;
                        _expCatsToSum[_catSumKVP.Key] = _newExpSum;
                    }
                    Dictionary<int, decimal> _incCatsSumForDay = _incMonthMAOps[_d];
                    foreach (KeyValuePair<int, decimal> _catSumKVP in _incCatsSumForDay)
                    {
                        decimal _incSum = 0;
                        _incCatsToSum.TryGetValue(_catSumKVP.Key, out _incSum);
                        decimal _newIncSum = _catSumKVP.Value + _incSum;
                        _incCatsToSum[_catSumKVP.Key] = _newIncSum;
                    }
                    // On the report day, the cumulative account totals are stored as the
                    // today-used and today-income values. The totals include the opening amounts.
                    if (_d + 1 == input.GetReportDate().Day)
                    {
                        foreach (KeyValuePair<int, decimal> _catSumKVP in _expCatsToSum)
                        {
                            AccountSummary _stat = null;
                            _stateres.TryGetValue(_catSumKVP.Key, out _stat);
                            // A sequence key that matches no loaded account still gets its own
                            // summary, so it shows up in the tiers.
                            if (_stat == null)
                            {
                                _stat = new AccountSummary(_catSumKVP.Key);
                                _stateres[_catSumKVP.Key] = _stat;
                            }
                            _stat.SetTodayUsed(_catSumKVP.Value);
                        }
                        foreach (KeyValuePair<int, decimal> _catSumKVP in _incCatsToSum)
                        {
                            AccountSummary _stat = null;
                            _stateres.TryGetValue(_catSumKVP.Key, out _stat);
                            if (_stat == null)
                            {
                                _stat = new AccountSummary(_catSumKVP.Key);
                                _stateres[_catSumKVP.Key] = _stat;
                            }
                            _stat.SetTodayIncome(_catSumKVP.Value);
                        }
                    }

                    // On the last day of the month, the cumulative totals become the month values.
                    // When the report day is also the last day, both snapshots hold the same
                    // numbers.
                    if (_d + 1 == _daysInMonth)
                    {
                        foreach (KeyValuePair<int, decimal> _catSumKVP in _expCatsToSum)
                        {
                            AccountSummary _stat = null;
                            _stateres.TryGetValue(_catSumKVP.Key, out _stat);
                            if (_stat == null)
                            {
                                _stat = new AccountSummary(_catSumKVP.Key);
                                _stateres[_catSumKVP.Key] = _stat;
                            }
                            _stat.SetMonthUsed(_catSumKVP.Value);
                        }
                        foreach (KeyValuePair<int, decimal> _catSumKVP in _incCatsToSum)
                        {
                            AccountSummary _stat = null;
                            _stateres.TryGetValue(_catSumKVP.Key, out _stat);
                            if (_stat == null)
                            {
                                _stat = new AccountSummary(_catSumKVP.Key);
                                _stateres[_catSumKVP.Key] = _stat;
                            }
                            _stat.SetMonthIncome(_catSumKVP.Value);
                        }
                    }

                    // Warnings are looked for only from the report day onward, so days before the
                    // report day never trigger one.
                    if (_d + 1 >= input.GetReportDate().Day)
                    {
                        // Nothing guards this assignment against an earlier one. Each later day
                        // with a negative expense remainder replaces _ret, so the record ends up
                        // carrying the last such day.
                        if (_curMonthExpRemain < 0)
                        {
                            DateTime _negativeDate = new DateTime(input.GetReportDate().Year, input.GetReportDate().Month, _d + 1);
                            _ret = new ReportRecord(ResultCode.Success, null, true, false, false, false, false, _negativeDate, -1, null);
                        }
                        // The account search runs until the first day on which any total is
                        // negative. If several totals are negative that day, the last one in
                        // dictionary order is kept.
                        if (_ret == null && _overQuotaCorrId < 0)
                        {
                            foreach (KeyValuePair<int, decimal> _catSumKVP in _expCatsToSum)
                            {
                                if (_catSumKVP.Value < 0)
                                {
                                    _overQuotaCorrId = _catSumKVP.Key;
                                    _decCorrDate = new DateTime(input.GetReportDate().Year, input.GetReportDate().Month, _d + 1);
                                }
                            }
                        }
                    }

                    // The ratio check runs only while no other warning is found. Because a zero or
                    // negative income remainder with inc > exp would mean exp < 0, which already
                    // set _ret the same day, the division never sees zero.
                    if ((_ret == null) && (_overQuotaCorrId < 0) && (!_incrementRiskQuotaOverflow))
                    {
                        if ((_d + 1 >= input.GetReportDate().Day) && (_curMonthIncRemain > _curMonthExpRemain))
                        {
                            // For example, an expense remainder of 400 and an income remainder of
                            // 1000 give 0.4. That is at or below 0.8, so the flag is set for that
                            // day.
                            decimal _rate = _curMonthExpRemain / _curMonthIncRemain;
                            if (_rate <= _incrementRiskQuota)
                            {
                                _incrementRiskQuotaOverflow = true;
                                _decCorrDate = new DateTime(input.GetReportDate().Year, input.GetReportDate().Month, _d + 1);
                            }
                        }
                    }
                }

                // A negative-remainder record wins over the account warning. The account's details
                // are loaded only when that warning is actually the one reported.
                if (_ret == null && _overQuotaCorrId >= 0)
                {
                    AccountEditFault _fetchCatRes = GetStore().SelectDetailed(
                            new SequencedMessage(input.GetRevision(), input.GetPayload(), _overQuotaCorrId),
                            uo);
                    if (_fetchCatRes.HasError())
                    {
                        ErrorInfo _err = BuildErrorResult(_fetchCatRes);
                        return new ReportRecord(_err.GetCode(), _err.GetMessage());
                    }
                    _ret = new ReportRecord(ResultCode.Success, null, false, false, true, false, false, _decCorrDate, _overQuotaCorrId, _fetchCatRes.GetPayload().GetUser());
                }
                if (_ret == null)
                {
                    if (_incrementRiskQuotaOverflow)
                    {
                        _ret = new ReportRecord(ResultCode.Success, null, false, true, false, false, false, _decCorrDate, -1, null);
                    }
                }
                // The backward window runs from the report date minus the range up to the report
                // date. It is fetched in one call, even when it crosses into the previous month.
                DateTime _graphMaxDate = input.GetReportDate().Date;
                DateTime _graphBaseDate = _graphMaxDate.AddDays(-input.GetDayRange());
                EntryListResult _graphSales = GetStore().FetchDailyTotals(_graphBaseDate, _graphMaxDate, uo);
                if (_graphSales.HasError())
                {
                    ErrorInfo _err = BuildErrorResult(_graphSales);
                    return new ReportRecord(_err.GetCode(), _err.GetMessage());
                }
                // The forward window runs from the report date up to the report date plus the
                // range. For example, Jan 28 plus 7 days is Feb 4, which splits into Jan 28 to
                // month end and Feb 1 to Feb 4.
                _graphBaseDate = input.GetReportDate().Date;
                _graphMaxDate = _graphBaseDate.AddDays(input.GetDayRange());

                List<RecordSummary> _expCorrPlan = new List<RecordSummary>();

                // With the range capped at 10, the forward window lies in either one month or two,
                // and it is fetched with one call or two.
                if ((_graphMaxDate.Year == _graphBaseDate.Year) && (_graphMaxDate.Month == _graphBaseDate.Month))
                {
                    EntryListResult _expCorrPlanMDM = GetStore().FetchMonthlyTotals(_graphBaseDate, _graphMaxDate, uo);
                    if (_expCorrPlanMDM.HasError())
                    {
                        ErrorInfo _err = BuildErrorResult(_expCorrPlanMDM);
                        return new ReportRecord(_err.GetCode(), _err.GetMessage());
                    }
                    _expCorrPlan.AddRange(_expCorrPlanMDM.GetSummaries());
                }
                else
                {
                    // The end date of the base month comes from FileHelpers.GetMonthEnd and closes
                    // the first of the two fetches.
                    DateTime _endOfMinBoundMonth = FileHelpers.GetMonthEnd(_graphBaseDate.Year, _graphBaseDate.Month);
                    EntryListResult _expCorrPlanMiMDM = GetStore().FetchMonthlyTotals(_graphBaseDate, _endOfMinBoundMonth, uo);
                    if (_expCorrPlanMiMDM.HasError())
                    {
                        ErrorInfo _err = BuildErrorResult(_expCorrPlanMiMDM);
                        return new ReportRecord(_err.GetCode(), _err.GetMessage());
                    }
                    _expCorrPlan.AddRange(_expCorrPlanMiMDM.GetSummaries());
                    DateTime _beginningOfMaxBoundMonth = new DateTime(_graphMaxDate.Year, _graphMaxDate.Month, 1);
                    EntryListResult _expCorrPlanMaMDM = GetStore().FetchMonthlyTotals(_beginningOfMaxBoundMonth, _graphMaxDate, uo);
                    if (_expCorrPlanMaMDM.HasError())
                    {
                        ErrorInfo _err = BuildErrorResult(_expCorrPlanMaMDM);
                        return new ReportRecord(_err.GetCode(), _err.GetMessage());
                    }
                    _expCorrPlan.AddRange(_expCorrPlanMaMDM.GetSummaries());
                }
                // Each summary is marked approved unless its quantity converts to an expenditure
                // direction. Its balance is set to amount times fee, and any overflow is reported
                // like the one above.
                try
                {
                    foreach (RecordSummary _plan in _graphSales.GetSummaries())
                    {
                        FMAPayDirection _direction = PayDirectionConverter.ToPayDirection(_plan.GetQuantity());
                        if (_direction == FMAPayDirection.Expenditure)
                        {
                            _plan.SetApproved(false);
                        }
                        else
                        {
                            _plan.SetApproved(true);
                        }
                        _plan.SetBalance(_plan.GetAmount() * _plan.GetFee());
                    }
                    foreach (RecordSummary _plan in _expCorrPlan)
                    {
                        FMAPayDirection _direction = PayDirectionConverter.ToPayDirection(_plan.GetQuantity());
                        if (_direction == FMAPayDirection.Expenditure)
                        {
                            _plan.SetApproved(false);
                        }
                        else
                        {
                            _plan.SetApproved(true);
                        }
                        _plan.SetBalance(_plan.GetAmount() * _plan.GetFee());
                    }
                }
                catch (System.OverflowException)
                {
                    return new ReportRecord(ResultCode.DecimalOperationOverflow, LocalizedStrings.LocalizedString033());
                }

                // With no warning found, a plain success record carries DateTime.MinValue and
                // account -1.
                if (_ret == null)
                {
                    _ret = new ReportRecord(ResultCode.Success, null, false, false, false, false, false, DateTime.MinValue, -1, null);
                }
                _ret.SetAdjustments(_graphSales.GetSummaries());
                _ret.SetTransactions(_expCorrPlan.ToArray());
                // The tiers array is sized to the dictionary count and filled in dictionary
                // enumeration order.
                _ret.SetTiers(new AccountSummary[_stateres.Count]);
                _stateres.Values.CopyTo(_ret.GetTiers(), 0);
                // The four accumulated totals from the day loops are stored on the result here.
                _ret.SetDiscountAmount(_otherDecIS);
                _ret.SetBaseAmount(_vipDecIS);
                _ret.SetRoundingAmount(_otherCortIS);
                _ret.SetTaxAmount(_vipCortIS);
                // Nodes and accounts from the two earlier loads are grouped together. The two
                // arrays of the result become the nodes and details.
                PagedResult<ReportNode, ItemDetails> _groups = BuildGroups<ReportNode, ItemDetails>(_dbOp1.GetNodes(), _dbOp.GetAccounts(), null, null, null);
                _ret.SetNodes(_groups.GetFirstArray());
                _ret.SetDetails(_groups.GetSecondArray());
                // The income remainders go to the weights and the expense remainders go to the
                // rates. Both arrays have days-plus-one entries.
                _ret.SetWeights(_incRemains);
                _ret.SetRates(_expRemains);
            }
            _res = _ret;

        }
        finally
        {
            // Only a connection opened by this method is closed. A caller's connection stays open.
            if (!_autoHandle)
            {
                GetStore().CloseConnection(uo);
            }
        }
        return _res;
    }

    /// <summary>
    /// Requires edit rights on a standalone call, then runs CreateSchema. On success the result
    /// carries no payload beyond Success.
    /// </summary>
    public TypedValue CheckConnection(PayloadRecord2 input, ConnectionScope uo)
    {
        bool _autoHandle = true;
        UserSession _child = null;
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new TypedValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (!_child.GetAccount().IsSuperUser() && !_child.GetAccount().CanEditRecords())
            {
                return new TypedValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }
            PayloadFault _res1 = GetStore().OpenConnection(false);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                return new TypedValue(_err.GetCode(), _err.GetMessage());
            }
            uo = _res1.GetPayload();
        }
        try
        {
            ReleaseResult _schemaRes = GetStore().CreateSchema(uo);
            if (_schemaRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_schemaRes);
                return new TypedValue(_err.GetCode(), _err.GetMessage());
            }
            return new TypedValue(ResultCode.Success, null);
        }
        finally
        {
            if (!_autoHandle)
            {
                GetStore().CloseConnection(uo);
            }
        }
    }

    /// <summary>
    /// Loads a record and its pages. On a standalone call, it first takes the record lock for the
    /// session and keeps it after success. On failure it releases the lock in finally.
    /// </summary>
    public ValueDeclaration SaveRecord(RawChunkBlob input, ConnectionScope uo)
    {
        bool _autoHandle = true;
        UserSession _child = null;
        // The same kind of instance is passed to the lock helpers in CommitPeriod and Disconnect.
        HighestPriority _lock = new HighestPriority();
        bool _locked = false;
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new ValueDeclaration(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }
            if (!_child.GetAccount().IsSuperUser() && !_child.GetAccount().CanEditRecords())
            {
                return new ValueDeclaration(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
            }
            // A non-null result names the session that already holds the lock. Its login is
            // reported in the RecordBlocked message.
            UserSession _owner = AddOrGetSession(_lock, _child);
            if (_owner != null)
            {
                return new ValueDeclaration(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), _owner.GetAccount().GetLogin()), null, null);
            }
            // From here on, any failure must release the lock. The finally block does this while
            // _locked is still true.
            _locked = true;
            PayloadFault _res1 = GetStore().OpenConnection(false);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                // The try block has not been entered yet, so the lock is released here before
                // returning.
                RemoveSessionMapping(_lock, _child);
                return new ValueDeclaration(_err.GetCode(), _err.GetMessage(), null, null);
            }
            uo = _res1.GetPayload();
        }
        try
        {
            RecordResult2 _recordRes = GetStore().LoadRecord(input, uo);
            if (_recordRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_recordRes);
                return new ValueDeclaration(_err.GetCode(), _err.GetMessage(), null, null);
            }
            // The pages are looked up by the id of the record's connection info, so they depend on
            // the record load succeeding first.
            ListFailure _pagesRes = GetStore().LoadPages(_recordRes.GetConnectionInfo().GetId(), uo);
            if (_pagesRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_pagesRes);
                return new ValueDeclaration(_err.GetCode(), _err.GetMessage(), null, null);
            }
            // Clearing the flag keeps the lock after a successful load. It is released later
            // through Disconnect, and CommitPeriod requires it to be held.
            _locked = false;
            return new ValueDeclaration(ResultCode.Success, null, _recordRes.GetConnectionInfo(), _pagesRes.GetItems());
        }
        finally
        {
            if (!_autoHandle)
            {
                // With a caller-supplied connection, _child is null and no lock was taken, so only
                // the standalone path releases anything.
                if (_locked)
                {
                    RemoveSessionMapping(_lock, _child);
                }
                GetStore().CloseConnection(uo);
            }
        }
    }

    /// <summary>
    /// Works like SaveRecord but without the lock or the page load. It returns only the connection
    /// info.
    /// </summary>
    public ValueDeclaration SubmitRecord(RawChunkBlob input, ConnectionScope uo)
    {
        bool _autoHandle = true;
        UserSession _child = null;
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new ValueDeclaration(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
            }
            if (!_child.GetAccount().IsSuperUser() && !_child.GetAccount().CanEditRecords())
            {
                return new ValueDeclaration(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null, null);
            }
            PayloadFault _res1 = GetStore().OpenConnection(false);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                return new ValueDeclaration(_err.GetCode(), _err.GetMessage(), null, null);
            }
            uo = _res1.GetPayload();
        }
        try
        {
            RecordResult2 _recordRes = GetStore().LoadRecord(input, uo);
            if (_recordRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_recordRes);
                return new ValueDeclaration(_err.GetCode(), _err.GetMessage(), null, null);
            }
            return new ValueDeclaration(ResultCode.Success, null, _recordRes.GetConnectionInfo(), null);
        }
        finally
        {
            if (!_autoHandle)
            {
                GetStore().CloseConnection(uo);
            }
        }
    }

    /// <summary>
    /// Releases the session's lock mapping without opening a store connection. An unknown session
    /// gets UserNotConnected.
    /// </summary>
    public KeyedTextEntry Disconnect(RawChunkBlob input)
    {
        UserSession _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
        if (_child == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        RemoveSessionMapping(new HighestPriority(), _child);
        return new KeyedTextEntry(ResultCode.Success, null);
    }

    /// <summary>
    /// Requires only a valid session, not edit rights. It loads the entry and its pages, then sets
    /// option flags from the page properties.
    /// </summary>
    public OptionsPacket UpdateProfile(BlobRecord3 input, ConnectionScope uo)
    {
        bool _autoHandle = true;
        UserSession _child = null;
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new OptionsPacket(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
            }
            PayloadFault _res1 = GetStore().OpenConnection(false);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                return new OptionsPacket(_err.GetCode(), _err.GetMessage(), null);
            }
            uo = _res1.GetPayload();
        }
        try
        {
            ItemSaveFailure _recordRes = GetStore().LoadRecord(input, uo);
            if (_recordRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_recordRes);
                return new OptionsPacket(_err.GetCode(), _err.GetMessage(), null);
            }
            ListFailure _pagesRes = GetStore().LoadPages(_recordRes.GetEntry().GetId(), uo);
            if (_pagesRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_pagesRes);
                return new OptionsPacket(_err.GetCode(), _err.GetMessage(), null);
            }
            DisplayOptions _options = _recordRes.GetEntry();
            // Flags are combined with OR and are never cleared. For example, one locked visible
            // page with a color turns on VisibleLocked and VisibleColor, however many other pages
            // lack them.
            foreach (ReportOptions2 _page in _pagesRes.GetItems())
            {
                bool _isLocked = _page.GetIsLocked();
                bool _isHidden = _page.GetIsHidden();
                bool _hasTarget = !string.IsNullOrEmpty(_page.GetTarget());
                bool _hasTag = !string.IsNullOrEmpty(_page.GetTag());
                bool _hasHeader = !string.IsNullOrEmpty(_page.GetHeader());
                bool _hasPrefix = !string.IsNullOrEmpty(_page.GetPrefix());
                bool _hasSuffix = !string.IsNullOrEmpty(_page.GetSuffix());
                bool _hasColor = !string.IsNullOrEmpty(_page.GetColor());
                if (_page.GetIsVisible())
                {
                    _options.SetVisibleLocked(_options.GetVisibleLocked() || _isLocked);
                    _options.SetVisibleHidden(_options.GetVisibleHidden() || _isHidden);
                    // The text-based flags count only for locked pages. An unlocked page
                    // contributes just its locked and hidden state.
                    if (_isLocked)
                    {
                        _options.SetVisibleTarget(_options.GetVisibleTarget() || _hasTarget);
                        _options.SetVisibleTag(_options.GetVisibleTag() || _hasTag);
                        _options.SetVisibleHeader(_options.GetVisibleHeader() || _hasHeader);
                        _options.SetVisiblePrefix(_options.GetVisiblePrefix() || _hasPrefix);
                        _options.SetVisibleSuffix(_options.GetVisibleSuffix() || _hasSuffix);
                        _options.SetVisibleColor(_options.GetVisibleColor() || _hasColor);
                    }
                }
                else
                {
                    _options.SetInvisibleLocked(_options.GetInvisibleLocked() || _isLocked);
                    _options.SetInvisibleHidden(_options.GetInvisibleHidden() || _isHidden);
                    if (_isLocked)
                    {
                        _options.SetInvisibleTarget(_options.GetInvisibleTarget() || _hasTarget);
                        _options.SetInvisibleTag(_options.GetInvisibleTag() || _hasTag);
                        _options.SetInvisibleHeader(_options.GetInvisibleHeader() || _hasHeader);
                        _options.SetInvisiblePrefix(_options.GetInvisiblePrefix() || _hasPrefix);
                        _options.SetInvisibleSuffix(_options.GetInvisibleSuffix() || _hasSuffix);
                        _options.SetInvisibleColor(_options.GetInvisibleColor() || _hasColor);
                    }
                }
            }
            return new OptionsPacket(ResultCode.Success, null, _options);
        }
        finally
        {
            if (!_autoHandle)
            {
                GetStore().CloseConnection(uo);
            }
        }
    }

    /// <summary>
    /// Validates the profile and slots before touching any session. It then replaces the profile's
    /// pages with the given slots in one transaction and notifies other sessions after the commit.
    /// </summary>
    public FieldDescriptor CommitPeriod(SaveRecord input, ConnectionScope uo)
    {
        bool _autoHandle = true;
        UserSession _child = null;
        bool _committed = false;
        if (input.GetProfile() == null)
        {
            return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        // When sending is enabled, the primary address is required unless the alternative is in
        // use with a mode other than 1. For example, alternative on with mode 2 requires the
        // alternative address instead.
        if (input.GetProfile().GetSendEnabled())
        {
            if (!input.GetProfile().GetUseAlternative() || input.GetProfile().GetMode() == 1)
            {
                if (string.IsNullOrEmpty(input.GetProfile().GetAddress()))
                {
                    return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
                }
            }
            else if (string.IsNullOrEmpty(input.GetProfile().GetAlternativeAddress()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        // Each of the six numbered sections, when enabled, needs both a title and a text.
        if (input.GetProfile().GetFirstEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetFirstTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetFirstText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        if (input.GetProfile().GetSecondEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetSecondTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetSecondText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        if (input.GetProfile().GetThirdEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetThirdTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetThirdText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        if (input.GetProfile().GetFourthEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetFourthTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetFourthText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        if (input.GetProfile().GetFifthEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetFifthTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetFifthText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        if (input.GetProfile().GetSixthEnabled())
        {
            if (string.IsNullOrEmpty(input.GetProfile().GetSixthTitle()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
            if (string.IsNullOrEmpty(input.GetProfile().GetSixthText()))
            {
                return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
            }
        }
        // A null slot list is rejected, but an empty one passes and simply writes no slots.
        if (input.GetSlots() == null)
        {
            return new FieldDescriptor(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076());
        }
        if (uo == null)
        {
            _autoHandle = false;
            _child = FindAuthorizedSession(input.GetRevision(), input.GetPayload());
            if (_child == null)
            {
                return new FieldDescriptor(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }
            if (!_child.GetAccount().IsSuperUser() && !_child.GetAccount().CanEditRecords())
            {
                return new FieldDescriptor(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166());
            }
            // A standalone save requires the session to hold the record lock taken by SaveRecord.
            // Otherwise NoLockError is returned.
            if (!ContainsSession(new HighestPriority(), _child))
            {
                return new FieldDescriptor(ResultCode.NoLockError, LocalizedStrings.LocalizedString089());
            }
            // This connection is opened with true. The steps below end with CommitTransaction, or
            // with RollbackTransaction in finally.
            PayloadFault _res1 = GetStore().OpenConnection(true);
            if (_res1.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_res1);
                return new FieldDescriptor(_err.GetCode(), _err.GetMessage());
            }
            uo = _res1.GetPayload();
        }
        try
        {
            // The order of steps is: update the profile, delete its pages by profile id, write
            // each slot, then commit. Any failure returns before the commit, so _committed stays
            // false.
            UnknownException _updateRes = GetStore().ExecuteUpdate(input, uo);
            if (_updateRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_updateRes);
                return new FieldDescriptor(_err.GetCode(), _err.GetMessage());
            }
            EmptyFault _deleteRes = GetStore().DeletePage(input.GetProfile().GetId(), uo);
            if (_deleteRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_deleteRes);
                return new FieldDescriptor(_err.GetCode(), _err.GetMessage());
            }
            // The slots are written one at a time, and the first failure stops the loop.
            foreach (ReportOptions2 _slot in input.GetSlots())
            {
                BudgetTemplateFault _saveRes = GetStore().ReadBudgetTemplate(_slot, uo);
                if (_saveRes.HasError())
                {
                    ErrorInfo _err = BuildErrorResult(_saveRes);
                    return new FieldDescriptor(_err.GetCode(), _err.GetMessage());
                }
            }
            TableException _commitRes = GetStore().CommitTransaction(uo);
            if (_commitRes.HasError())
            {
                ErrorInfo _err = BuildErrorResult(_commitRes);
                return new FieldDescriptor(_err.GetCode(), _err.GetMessage());
            }
            // The flag is set only after the commit succeeds, so finally rolls back on every
            // earlier return or exception.
            _committed = true;
            // Other sessions are notified only after the data is committed.
            BroadcastToSessions(new AuditRecord(), input.GetRevision());
            return new FieldDescriptor(ResultCode.Success, null);
        }
        finally
        {
            // With a caller-supplied connection, neither rollback nor close happens here, even
            // though CommitTransaction was already called above.
            if (!_autoHandle)
            {
                if (!_committed)
                {
                    GetStore().RollbackTransaction(uo);
                }
                GetStore().CloseConnection(uo);
            }
        }
    }
}
