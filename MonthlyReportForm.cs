/*
 * Shows a report window for one month inside the main window, with a status panel, eight summary
 * charts for the days around the report date, a tree grid of balances with a total row, and daily,
 * totals and ratio charts. RefreshReport is the central path: it records the current data version,
 * loads one ReportRecord for the report date and fills every control from that record. The event
 * handlers subscribed in the constructor check whether a change touches the report month or the
 * days around the report date and then call RefreshReport, as do the refresh button and a timer.
 * ShowInstance keeps at most one window in a static field, which OnFormClosed clears together with
 * the event subscriptions. Toolbar and key handlers search, copy, print or save the grid and the
 * charts.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

public sealed partial class MonthlyReportForm : Form
{ private IContainer components;
    /// <summary>
    /// Its click runs HandleStatusAction, and its image is replaced by each Show...State method to
    /// match reportState.
    /// </summary>
    private Button statusButton;

    /// <summary>
    /// Its click calls RefreshReport directly, with no IsOutdated check, so it always reloads.
    /// </summary>
    private Button refreshButton;

    /// <summary>
    /// Holds the designer text until the first successful refresh sets it to the formatted report
    /// date.
    /// </summary>
    private Label dateLabel;

    private Label statusHintLabel;

    /// <summary>
    /// Created enabled with an interval of 1800000 ms, so it calls RefreshReport every 30 minutes
    /// while the window is open.
    /// </summary>
    private Timer refreshTimer;

    /// <summary>
    /// Read-only multiline box whose text is set by the Show...State methods together with the
    /// status image.
    /// </summary>
    private TextBox statusTextBox;

    private GroupBox statusGroupBox;

    private GroupBox upcomingGroupBox;

    /// <summary>
    /// The four upcoming charts are filled from the record's transactions, and the four recent
    /// charts are filled from its adjustments.
    /// </summary>
    private ReportChart todayOutChart;

    private ReportChart nextDaysInChart;

    private ReportChart todayInChart;

    private ReportChart nextDaysOutChart;

    private GroupBox recentGroupBox;

    private ReportChart pastDaysOutChart;

    private ReportChart recentTodayOutChart;

    private ReportChart pastDaysInChart;

    private ReportChart recentTodayInChart;

    private GroupBox balancesGroupBox;

    private Panel balancesPanel;

    /// <summary>
    /// Tree grid whose root rows are rebuilt by each refresh: node rows, then item rows, then one
    /// total row.
    /// </summary>
    private RecordGrid balancesGrid;

    private ToolStrip balancesToolStrip;

    private ToolStripButton expandAllButton;

    private ToolStripButton collapseAllButton;

    private ToolStripButton findButton;

    private ToolStripButton copyButton;

    /// <summary>
    /// The button part prints the grid and the drop-down item opens a print preview, both titled
    /// with the report date.
    /// </summary>
    private ToolStripSplitButton printSplitButton;

    private ToolStripMenuItem printPreviewMenuItem;

    /// <summary>
    /// Filled by the constructor after InitializeComponent has attached it to the grid, so the
    /// grid's row image indexes refer to the order of those adds.
    /// </summary>
    private ImageList rowImages;

    private NameColumn nameColumn;

    /// <summary>
    /// The four amount columns take, in order, today income, today used, month income and month
    /// used from the matching AccountSummary.
    /// </summary>
    private DataGridViewTextBoxColumn firstAmountColumn;

    private DataGridViewTextBoxColumn secondAmountColumn;

    private DataGridViewTextBoxColumn thirdAmountColumn;

    private DataGridViewTextBoxColumn fourthAmountColumn;

    private GroupBox dailyGroupBox;

    private Panel dailyPanel;

    private ToolStrip dailyToolStrip;

    private ToolStripButton dailySaveImageButton;

    private ToolStripSplitButton dailyPrintSplitButton;

    private ToolStripMenuItem dailyPrintPreviewMenuItem;

    /// <summary>
    /// The daily chart has one line series for weights and one for rates, both found by name on
    /// each refresh.
    /// </summary>
    private Chart dailyChart;

    private GroupBox totalsGroupBox;

    private Panel totalsPanel;

    /// <summary>
    /// Two clustered 3D series, each with one bar over the base label and one over the tax label.
    /// </summary>
    private Chart totalsChart;

    private ToolStrip totalsToolStrip;

    private ToolStripButton totalsSaveImageButton;

    private ToolStripSplitButton totalsPrintSplitButton;

    private ToolStripMenuItem totalsPrintPreviewMenuItem;

    private GroupBox ratioGroupBox;

    private Panel ratioPanel;

    /// <summary>
    /// One series with two points holding the discount to base ratio and the rounding to tax ratio.
    /// </summary>
    private Chart ratioChart;

    private ToolStrip ratioToolStrip;

    private ToolStripButton ratioSaveImageButton;

    private ToolStripSplitButton ratioPrintSplitButton;

    private ToolStripMenuItem ratioPrintPreviewMenuItem;

    /// <summary>
    /// The one open report window, or null; set by ShowInstance and cleared by OnFormClosed.
    /// </summary>
    private static MonthlyReportForm instance;

    /// <summary>
    /// Starts as the time the form is created and is replaced on each refresh; titles, file names
    /// and OpenReportRecord read it.
    /// </summary>
    private DateTime reportDate = DateTime.Now;

    /// <summary>
    /// Chosen by whichever Show...State method ran last; HandleStatusAction switches on it.
    /// </summary>
    private ReportState reportState;

    /// <summary>
    /// Data version seen at the last refresh; it starts at 0, so IsOutdated returns true until the
    /// first refresh whenever the global version is above 0.
    /// </summary>
    private ulong loadedVersion;

    /// <summary>
    /// Set only when the grid fill reaches its end.
    /// </summary>
    private TreeGridRow totalRow;

    /// <summary>
    /// InitializeComponent must run first, because ShowHiddenState and the image list setup use
    /// controls that it creates.
    /// </summary>
    public MonthlyReportForm()
    { InitializeComponent();
        // Gives the form a defined status and reportState before any data has loaded.
        ShowHiddenState();
        // Each handler registered here is removed in OnFormClosed. Removal works with a new
        // delegate because delegates compare equal by target and method.
        AppContext.SubscribeSchedule(new ScheduleHandler(OnScheduleChanged));
        AppContext.SubscribeColumnLayout(new ColumnLayoutHandler(OnColumnLayoutChanged));
        AppContext.SubscribeViewState(new ViewStateHandler(OnViewStateChanged));
        AppContext.SubscribeItem(new ItemHandler(OnItemChanged));
        AppContext.SubscribeNode(new NodeAction(OnNodeAction));
        AppContext.SubscribeResult(new ResultHandler(OnResultChanged));
        // The order of these images fixes the row image indexes used later: 0 for node rows, 2 for
        // item rows and 3 for the total row.
        rowImages.Images.Add(ImageResources.GroupClosedImage());
        // Each add takes the next index, so inserting an image earlier in this list moves the
        // indexes used for node, item and total rows.
        rowImages.Images.Add(ImageResources.GroupOpenImage());
        rowImages.Images.Add(ImageResources.PageItemImage());
        rowImages.Images.Add(ImageResources.TotalRowImage()); }

    private bool IsOutdated()
    { if (loadedVersion >= AppContext.GetDataVersion()) { return false; }
        // Returns true only when the global data version is greater than the one recorded by the
        // last refresh, so events that arrive before any new data skip the reload.
        return true; }

    private void OnResultChanged(ValidationRule rule)
    { if (rule.GetIsReadOnly()) { return; }
        // Read-only rules are ignored, and so is any change that arrives when this window already
        // holds the current data version.
        if (!IsOutdated()) { return; }
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        // The rule's two values are compared with the year and month of the report date, and a
        // match triggers a reload.
        if (date.Year == rule.GetMinLength() && date.Month == rule.GetMaxLength()) { RefreshReport(); } }

    private void OnNodeAction(AuditEntry entry)
    { if (!entry.GetIsPosted()) { return; }
        // Only posted entries that are not deleted are considered, and again only when the data is
        // outdated.
        if (entry.GetIsDeleted()) { return; }
        if (!IsOutdated()) { return; }
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        // A change counts if either date falls in the report month, or within the four days before
        // the report day that the recent charts cover.
        if (IsSameMonth(entry.GetStartDate(), date) || IsSameMonth(entry.GetEndDate(), date)) { RefreshReport(); return; }
        if (IsWithinLastDays(entry.GetStartDate(), date) || IsWithinLastDays(entry.GetEndDate(), date)) { RefreshReport(); } }

    private void OnItemChanged(SortOptions options)
    { if (!options.GetCascade()) { return; }
        // Only cascading options count, and only when the data is outdated.
        if (!IsOutdated()) { return; }
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        // A change is checked against the report month and also against the month four days later.
        // The upcoming charts reach four days ahead, so near month end they cross into the next
        // month; for example, the 29th plus 4 days is the 3rd of the following month.
        if (options.GetAscending()) { return; }
        // Offset and limit are compared as a year and a month with the report date.
        if (date.Year == options.GetOffset() && date.Month == options.GetLimit()) { RefreshReport(); return; }
        DateTime later = date.AddDays(value: 4d);
        if (later.Year == options.GetOffset() && later.Month == options.GetLimit()) { RefreshReport(); } }

    private void OnViewStateChanged(int year, int month, bool skip, bool flag)
    { if (skip) { return; }
        // A skip request is ignored; otherwise a reload happens only for the report's own year and
        // month.
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        if (date.Year == year && date.Month == month) { RefreshReport(); } }

    private void OnColumnLayoutChanged(int firstYear, int firstMonth, int year, int month, bool skip, bool active)
    { if (!active) { return; }
        // Inactive or skipped changes are ignored; the rest are checked against the report month
        // and the month four days later, the same way OnItemChanged checks them.
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        if (skip) { return; }
        if (date.Year == year && date.Month == month) { RefreshReport(); return; }
        DateTime later = date.AddDays(value: 4d);
        if (later.Year == year && later.Month == month) { RefreshReport(); } }

    private bool IsSameMonth(DateTime value, DateTime reference)
    { if (value.Year == reference.Year && value.Month == reference.Month) { return true; }
        // Day and time are ignored, so the 1st at 00:00 and the 30th at 23:59 of the same month
        // both match.
        return false; }

    private bool IsWithinLastDays(DateTime value, DateTime reference)
    { DateTime end = reference.Date;
        // The window runs from midnight four days before the reference day to midnight of the
        // reference day itself. For the 17th that is the 13th 00:00 through the 17th 00:00, both
        // ends included, so a value later on the 17th itself falls outside.
        DateTime start = end.AddDays(value: -4d);
        if (value <= end && value >= start) { return true; }
        return false; }

    private void OnScheduleChanged(int id, DateTime firstDate, DateTime secondDate, int? parentId, bool active)
    { if (!active) { return; }
        // Only entries without a parent trigger a refresh.
        if (parentId != null) { return; }
        // The same two date tests as in OnNodeAction, applied to both dates of the entry; this
        // handler does not check IsOutdated.
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        if (IsSameMonth(firstDate, date) || IsSameMonth(secondDate, date)) { RefreshReport(); return; }
        if (IsWithinLastDays(firstDate, date) || IsWithinLastDays(secondDate, date)) { RefreshReport(); } }

    private void ShowHiddenState()
    { statusButton.Image = ImageResources.ReportHiddenImage();
        // The hidden state sets text and state but shows no balloon.
        statusTextBox.Text = UiText.MonthlyReportHiddenStatus();
        reportState = ReportState.Hidden; }

    private void ShowEnabledState(DateTime createdOn)
    { statusButton.Image = ImageResources.ReportHiddenImage();
        // The creation date is formatted with the shared display format before it is put into the
        // status text.
        statusTextBox.Text = string.Format(format: UiText.MonthlyReportEnabledFormat(), arg0: createdOn.ToString(format: UiText.DisplayDateFormat()));
        reportState = ReportState.Enabled;
        // Enabled and Published are the only states that also show a balloon in the main window.
        AppContext.GetMainWindow().ShowBalloon(UiText.MonthlyReportEnabledBalloon(), ToolTipIcon.Error, BalloonKind.MonthlyReport); }

    private void ShowPublishedState(DateTime createdOn, string title)
    { statusButton.Image = ImageResources.ReportPublishedImage();
        statusTextBox.Text = string.Format(format: UiText.MonthlyReportPublishedFormat(), arg0: title, arg1: createdOn.ToString(format: UiText.DisplayDateFormat()));
        reportState = ReportState.Published;
        AppContext.GetMainWindow().ShowBalloon(UiText.MonthlyReportPublishedBalloon(), ToolTipIcon.Error, BalloonKind.MonthlyReport); }

    private void ShowLockedState(DateTime createdOn)
    { statusButton.Image = ImageResources.ReportLockedImage();
        // The locked state uses its own image and shows no balloon.
        statusTextBox.Text = string.Format(format: UiText.MonthlyReportLockedFormat(), arg0: createdOn.ToString(format: UiText.DisplayDateFormat()));
        reportState = ReportState.Locked; }

    private void ShowDefaultState()
    { statusButton.Image = ImageResources.ReportDefaultImage();
        // Reached when none of the record's state flags is set.
        statusTextBox.Text = UiText.MonthlyReportDefaultStatus();
        reportState = ReportState.Default; }

    private void RefreshReport()
    { loadedVersion = AppContext.GetDataVersion();
        // The reference date is built the same way as in the event handlers and is then stored in
        // reportDate.
        DateTime date = new DateTime(year: 2015, month: 11, day: 17);
        reportDate = date;
        // The request is built from the session's limit and owner id plus the date, and is
        // converted into a ReportRecord; everything below reads only from this record.
        ReportRecord record = DelegateBridge.ConvertCommandRequest66ToReportRecord(new CommandRequest66(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), date, 4));
        // On a failed load the message is shown and nothing on the form is touched, so the
        // previous report stays visible.
        if (record.GetMode() != ResultCode.Success) { AppContext.ShowError(record.GetDescription()); return; }
        // The date label is updated only after a successful load.
        dateLabel.Text = string.Format(format: UiText.MonthlyReportDateLabelFormat(), arg0: date.ToString(format: UiText.MonthlyReportDateFormat()));
        // The flags are tested in a fixed order and the first true one wins, so a record that is
        // both hidden and locked shows as hidden.
        if (record.GetIsHidden()) { ShowHiddenState(); }
        else if (record.GetIsEnabled()) { ShowEnabledState(record.GetCreatedOn()); }
        else if (record.GetIsPublished()) { ShowPublishedState(record.GetCreatedOn(), record.GetTitle()); }
        else if (record.GetIsLocked()) { ShowLockedState(record.GetCreatedOn()); }
        else { ShowDefaultState(); }
        // Taking the Date part sets the time to midnight, so the chart ranges below are whole
        // days.
        DateTime today = date.Date;
        // The upcoming charts cover days +1 to +4 and the recent charts cover days -4 to -1. The
        // "today" charts take today as both start and end.
        DateTime rangeStart = today.AddDays(value: 1d);
        DateTime rangeEnd = today.AddDays(value: 4d);
        // The last argument is true for the incoming charts and false for the outgoing ones.
        todayInChart.ShowSummaries(UiText.TodayInCaption(), record.GetTransactions(), today, today, true);
        nextDaysInChart.ShowSummaries(UiText.NextDaysInCaption(), record.GetTransactions(), rangeStart, rangeEnd, true);
        todayOutChart.ShowSummaries(UiText.TodayOutCaption(), record.GetTransactions(), today, today, false);
        nextDaysOutChart.ShowSummaries(UiText.NextDaysOutCaption(), record.GetTransactions(), rangeStart, rangeEnd, false);
        rangeStart = today.AddDays(value: -4d);
        rangeEnd = today.AddDays(value: -1d);
        // The recent charts read the adjustments rather than the transactions.
        recentTodayInChart.ShowSummaries(UiText.RecentTodayInCaption(), record.GetAdjustments(), today, today, true);
        pastDaysInChart.ShowSummaries(UiText.PastDaysInCaption(), record.GetAdjustments(), rangeStart, rangeEnd, true);
        recentTodayOutChart.ShowSummaries(UiText.RecentTodayOutCaption(), record.GetAdjustments(), today, today, false);
        pastDaysOutChart.ShowSummaries(UiText.PastDaysOutCaption(), record.GetAdjustments(), rangeStart, rangeEnd, false);
        // The grid is cleared before the loop. An overflow or node error below returns part way
        // through, leaving a partly filled grid with no total row.
        balancesGrid.GetRootRows().Clear();
        // Every amount column uses the same number format as the charts' axes and tooltips.
        firstAmountColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        secondAmountColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        thirdAmountColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        fourthAmountColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        // These columns are set to sort programmatically here, replacing the NotSortable setting
        // from the designer. The header click handler then does the sorting itself, so the total
        // row can be kept last.
        nameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        firstAmountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        secondAmountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        thirdAmountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        fourthAmountColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
        try
        { decimal firstTotal = 0m;
            // Decimal additions that exceed the decimal range throw OverflowException, which the
            // catch below turns into an error message.
            decimal secondTotal = 0m;
            decimal thirdTotal = 0m;
            decimal fourthTotal = 0m;
            // Top-level nodes are added first and top-level items follow, so every group row comes
            // before the loose item rows.
            foreach (ReportNode node in record.GetNodes())
            { TreeGridRow nodeRow = balancesGrid.GetRootRows().AddTextRow(node.GetName());
                nodeRow.Tag = node;
                nodeRow.SetImageIndex(0);
                nodeRow.SetMarked(false);
                decimal first = 0m;
                decimal second = 0m;
                decimal third = 0m;
                decimal fourth = 0m;
                // FillNode writes its sums into the node row itself and returns them, so each
                // top-level node adds into the grand total once.
                RowResult result = FillNode(nodeRow, node, record.GetTiers(), node.GetIsHidden(), out first, out second, out third, out fourth);
                // A failure inside any subtree stops the whole refresh after reporting the
                // message.
                if (result.ErrorMessage() != null) { AppContext.ShowError(result.ErrorMessage()); return; }
                firstTotal += first;
                secondTotal += second;
                thirdTotal += third;
                fourthTotal += fourth; }
            // These details are items that belong to no node; they become root rows beside the
            // node rows.
            for (int index = 0, count = record.GetDetails().Length; index < count; index++)
            { ItemDetails item = record.GetDetails()[index];
                decimal itemFirst = 0m;
                decimal itemSecond = 0m;
                decimal itemThird = 0m;
                decimal itemFourth = 0m;
                // An item without a matching summary shows zeros. If the summaries repeat a
                // number, only the first match is used.
                AccountSummary summary = Array.Find(record.GetTiers(), candidate => candidate.GetNumber() == item.GetNumber());
                if (summary != null) { itemFirst = summary.GetTodayIncome();
                    itemSecond = summary.GetTodayUsed();
                    itemThird = summary.GetMonthIncome();
                    itemFourth = summary.GetMonthUsed(); }
                // A hidden item is still shown, and counted, when any of its amounts is non-zero.
                // A hidden item with all zeros is left out of both the grid and the totals.
                if (!item.GetIsHidden() || itemFirst != 0 || itemSecond != 0 || itemThird != 0 || itemFourth != 0)
                { TreeGridRow itemRow = balancesGrid.GetRootRows().AddValuesRow(new object[] { item.GetLabel(), itemFirst, itemSecond, itemThird, itemFourth });
                    itemRow.Tag = item;
                    itemRow.SetImageIndex(2);
                    // Each negative amount is colored red in its own cell, so one row can mix red
                    // and default cells.
                    if (itemFirst < 0) { itemRow.GetCells()[firstAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemThird < 0) { itemRow.GetCells()[thirdAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemSecond < 0) { itemRow.GetCells()[secondAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemFourth < 0) { itemRow.GetCells()[fourthAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    firstTotal += itemFirst;
                    secondTotal += itemSecond;
                    thirdTotal += itemThird;
                    fourthTotal += itemFourth; } }
            // The total row is kept in a field so the header click handler can move it back to the
            // end after sorting.
            totalRow = balancesGrid.GetRootRows().AddValuesRow(new object[] { UiText.TotalRowLabel(), firstTotal, secondTotal, thirdTotal, fourthTotal });
            // The total row is colored by the same negative rule as the item rows.
            totalRow.SetImageIndex(3);
            if (firstTotal < 0) { totalRow.GetCells()[firstAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
            if (thirdTotal < 0) { totalRow.GetCells()[thirdAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
            if (secondTotal < 0) { totalRow.GetCells()[secondAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
            if (fourthTotal < 0) { totalRow.GetCells()[fourthAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; } }
        catch (OverflowException) { AppContext.ShowError(UiText.AmountOverflowError()); return; }
        // Expanding happens after all rows exist so that every level is shown, and column widths
        // are then fitted to the filled cells.
        balancesGrid.ExpandAll();
        balancesGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
        Axis axisX = dailyChart.ChartAreas[0].AxisX;
        // The axis title names the report month and year.
        axisX.Title = string.Format(format: UiText.DayAxisTitleFormat(), arg0: DateComboHelper.GetMonthName(reportDate.Month), arg1: reportDate.Year.ToString());
        dailyChart.ChartAreas[0].AxisY.LabelStyle.Format = DateComboHelper.GetNumberFormat(false);
        axisX.CustomLabels.Clear();
        // Each day adds two labels. A blank first-row label spanning day to day+2 supplies the
        // grid ticks, and a second-row label from day to day+1 carries the day number. For day
        // index 0 that gives a grid span of 0 to 2 and the text "1" over 0 to 1.
        for (int dayCount = DateTime.DaysInMonth(year: reportDate.Year, month: reportDate.Month), day = 0; day < dayCount; day++)
        { double gridFrom = day;
            double gridTo = day + 2d;
            double labelFrom = day;
            double labelTo = day + 1;
            CustomLabel gridLabel = axisX.CustomLabels.Add(gridFrom, gridTo, string.Empty);
            gridLabel.GridTicks = GridTickTypes.All;
            string dayText = (day + 1).ToString();
            axisX.CustomLabels.Add(labelFrom, labelTo, dayText, 1, LabelMarkStyle.None, GridTickTypes.None); }
        // The names looked up here must match the series names given in InitializeComponent.
        Series ratesSeries = dailyChart.Series[ResourceStore.ResolveString(-415499722)];
        Series weightsSeries = dailyChart.Series[ResourceStore.ResolveString(-415499555)];
        // Old points are removed so that each refresh draws only the new record's values.
        ratesSeries.Points.Clear();
        weightsSeries.Points.Clear();
        // The point index is used as the x value, so element 0 sits under the label for day 1.
        for (int index = 0; index < record.GetWeights().Length; index++)
        { double x = index;
            // Values are converted to double for plotting, while the tooltip formats the decimal
            // value itself.
            double y = (double)record.GetWeights()[index];
            DataPoint point = new DataPoint(xValue: x, yValue: y);
            point.ToolTip = record.GetWeights()[index].ToString(format: DateComboHelper.GetNumberFormat(false));
            weightsSeries.Points.Add(point); }
        for (int index = 0; index < record.GetRates().Length; index++)
        { double x = index;
            double y = (double)record.GetRates()[index];
            DataPoint point = new DataPoint(xValue: x, yValue: y);
            point.ToolTip = record.GetRates()[index].ToString(format: DateComboHelper.GetNumberFormat(false));
            ratesSeries.Points.Add(point); }
        // The totals chart gets two fixed label ranges, 0 to 1 and 1 to 2.
        axisX = totalsChart.ChartAreas[0].AxisX;
        axisX.CustomLabels.Clear();
        axisX.CustomLabels.Add(0d, 1d, UiText.BaseAmountAxisLabel(), 0, LabelMarkStyle.None, GridTickTypes.None);
        axisX.CustomLabels.Add(1d, 2d, UiText.TaxAxisLabel(), 0, LabelMarkStyle.None, GridTickTypes.None);
        totalsChart.ChartAreas[0].AxisY.LabelStyle.Format = DateComboHelper.GetNumberFormat(false);
        Series firstTotalsSeries = totalsChart.Series[ResourceStore.ResolveString(-415499538)];
        Series secondTotalsSeries = totalsChart.Series[ResourceStore.ResolveString(-415499529)];
        firstTotalsSeries.Points.Clear();
        // The x values 0.5 and 1.5 put each pair of bars at the centre of the custom label ranges
        // 0 to 1 and 1 to 2 defined above.
        secondTotalsSeries.Points.Clear(); DataPoint basePoint = new DataPoint(xValue: 0.5, yValue: (double)record.GetBaseAmount())
        { ToolTip = record.GetBaseAmount().ToString(format: DateComboHelper.GetNumberFormat(false)) };
        // The discount shares x 0.5 with the base amount and the rounding shares x 1.5 with the
        // tax, so each label range holds one bar from each series.
        DataPoint discountPoint = new DataPoint(xValue: 0.5, yValue: (double)record.GetDiscountAmount()) { ToolTip = record.GetDiscountAmount().ToString(format: DateComboHelper.GetNumberFormat(false)) };
        DataPoint taxPoint = new DataPoint(xValue: 1.5, yValue: (double)record.GetTaxAmount()) { ToolTip = record.GetTaxAmount().ToString(format: DateComboHelper.GetNumberFormat(false)) };
        DataPoint roundingPoint = new DataPoint(xValue: 1.5, yValue: (double)record.GetRoundingAmount()) { ToolTip = record.GetRoundingAmount().ToString(format: DateComboHelper.GetNumberFormat(false)) };
        // The first series takes base and tax and the second takes discount and rounding, which
        // keeps each series' color for one kind of amount.
        firstTotalsSeries.Points.Add(basePoint);
        firstTotalsSeries.Points.Add(taxPoint);
        secondTotalsSeries.Points.Add(discountPoint);
        secondTotalsSeries.Points.Add(roundingPoint);
        axisX = ratioChart.ChartAreas[0].AxisX;
        axisX.CustomLabels.Clear();
        axisX.CustomLabels.Add(0d, 1d, UiText.BaseAmountAxisLabel(), 0, LabelMarkStyle.None, GridTickTypes.None);
        axisX.CustomLabels.Add(1d, 2d, UiText.TaxAxisLabel(), 0, LabelMarkStyle.None, GridTickTypes.None);
        // The ratio axis, tooltips and point labels all use the same ratio format.
        ratioChart.ChartAreas[0].AxisY.LabelStyle.Format = UiText.RatioFormat();
        Series ratioSeries = ratioChart.Series[ResourceStore.ResolveString(-415499624)];
        ratioSeries.Points.Clear();
        // Both ratios start at 0, which is what the chart shows when a denominator is zero.
        decimal firstRatio = 0m;
        decimal secondRatio = 0m;
        // A zero denominator leaves the ratio at 0 instead of dividing. For example, a discount of
        // 25 on a base of 200 gives 0.125.
        try { if (record.GetBaseAmount() != 0m) { firstRatio = record.GetDiscountAmount() / record.GetBaseAmount(); }
            // Dividing decimals can overflow, for example when a tiny denominator divides a large
            // value; the catch reports this and stops before the ratio points are added.
            if (record.GetTaxAmount() != 0m) { secondRatio = record.GetRoundingAmount() / record.GetTaxAmount(); } }
        catch (OverflowException) { AppContext.ShowError(UiText.AmountOverflowError()); return; }
        // Each ratio is drawn at the same x position as its pair of amounts in the totals chart.
        DataPoint firstRatioPoint = new DataPoint(xValue: 0.5, yValue: (double)firstRatio);
        firstRatioPoint.ToolTip = firstRatio.ToString(format: UiText.RatioFormat());
        // The value is printed on the bar as well as in the tooltip.
        firstRatioPoint.IsValueShownAsLabel = true;
        firstRatioPoint.LabelFormat = UiText.RatioFormat();
        DataPoint secondRatioPoint = new DataPoint(xValue: 1.5, yValue: (double)secondRatio);
        secondRatioPoint.ToolTip = secondRatio.ToString(format: UiText.RatioFormat());
        secondRatioPoint.IsValueShownAsLabel = true;
        secondRatioPoint.LabelFormat = UiText.RatioFormat();
        ratioSeries.Points.Add(firstRatioPoint);
        ratioSeries.Points.Add(secondRatioPoint); }

    /// <summary>
    /// FillNode builds the rows under parentRow recursively and returns the four summed amounts
    /// through the out parameters. The returned HasChanges tells the caller whether the subtree
    /// showed anything.
    /// </summary>
    private RowResult FillNode(TreeGridRow parentRow, ReportNode node, AccountSummary[] summaries, bool parentHidden,
        out decimal first, out decimal second, out decimal third, out decimal fourth)
    { first = 0m;
        // The out parameters are set at once, so on an error return they hold whatever had been
        // summed up to that point.
        second = 0m;
        third = 0m;
        fourth = 0m;
        // Hidden status is inherited: a child counts as hidden when it or any ancestor is hidden.
        // A hidden subtree can still appear if it holds non-zero amounts.
        bool hasContent = !parentHidden && !node.GetIsHidden();
        try
        { foreach (ReportNode child in node.GetChildren11())
        { TreeGridRow childRow = parentRow.GetChildRows().AddTextRow(child.GetName());
                childRow.Tag = child;
                childRow.SetImageIndex(0);
                childRow.SetMarked(false);
                decimal childFirst = 0m;
                decimal childSecond = 0m;
                decimal childThird = 0m;
                decimal childFourth = 0m;
                // The hidden flag passed down combines every ancestor with the child, so the
                // child's items see the full inherited state.
                RowResult childResult = FillNode(childRow, child, summaries, parentHidden || node.GetIsHidden() || child.GetIsHidden(), out childFirst, out childSecond, out childThird, out childFourth);
                // Errors pass up unchanged through every level, so the top caller sees the first
                // failure.
                if (childResult.ErrorMessage() != null)
                { RowResult failed = new RowResult(errorMessage: childResult.ErrorMessage(), hasChanges: true);
                    return failed; }
                // One visible descendant is enough to keep this node visible.
                hasContent |= childResult.HasChanges();
                first += childFirst;
                second += childSecond;
                third += childThird;
                fourth += childFourth; }
            // Items come after the child nodes, so within a group the sub-groups are listed before
            // the item rows.
            for (int index = 0, count = node.GetItems().Length; index < count; index++)
            { ItemDetails item = node.GetItems()[index];
                decimal itemFirst = 0m;
                decimal itemSecond = 0m;
                decimal itemThird = 0m;
                decimal itemFourth = 0m;
                AccountSummary summary = Array.Find(summaries, candidate => candidate.GetNumber() == item.GetNumber());
                if (summary != null) { itemFirst = summary.GetTodayIncome();
                    itemSecond = summary.GetTodayUsed();
                    itemThird = summary.GetMonthIncome();
                    itemFourth = summary.GetMonthUsed(); }
                // Because && binds tighter than ||, this reads as "not hidden here or in any
                // ancestor" or "some amount is non-zero". Here parentHidden already includes this
                // node's own flag, since the caller passed the combined value.
                if (!parentHidden && !item.GetIsHidden() || itemFirst != 0 || itemSecond != 0 || itemThird != 0 || itemFourth != 0)
                { hasContent = true;
                    TreeGridRow itemRow = parentRow.GetChildRows().AddValuesRow(new object[] { item.GetLabel(), itemFirst, itemSecond, itemThird, itemFourth });
                    itemRow.Tag = item;
                    itemRow.SetImageIndex(2);
                    if (itemFirst < 0) { itemRow.GetCells()[firstAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemThird < 0) { itemRow.GetCells()[thirdAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemSecond < 0) { itemRow.GetCells()[secondAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    if (itemFourth < 0) { itemRow.GetCells()[fourthAmountColumn.Index].Style.ForeColor = BudgetForm.ColorRed; }
                    first += itemFirst;
                    second += itemSecond;
                    third += itemThird;
                    fourth += itemFourth; } }
            // A node is shown when its sums are non-zero, even if each visible part cancels out to
            // nothing.
            if (first != 0 || second != 0 || third != 0 || fourth != 0) { hasContent = true; }
            // These are the node's subtotals; the row for this node shows them even when it is
            // collapsed.
            parentRow.GetCells()[firstAmountColumn.Index].Value = first;
            parentRow.GetCells()[secondAmountColumn.Index].Value = second;
            parentRow.GetCells()[thirdAmountColumn.Index].Value = third;
            parentRow.GetCells()[fourthAmountColumn.Index].Value = fourth;
            // An empty row is hidden, not removed, so its Tag and cells remain in the grid.
            if (!hasContent) { parentRow.Visible = false; } }
        catch (OverflowException)
        { RowResult overflow = new RowResult(errorMessage: UiText.AmountOverflowError(), hasChanges: true);
            return overflow; }
        // Success carries a null message and whether anything in the subtree stays visible.
        return new RowResult(errorMessage: null, hasChanges: hasContent); }

    private void ExpandAll() { balancesGrid.ExpandAll(); }

    private void CollapseAll() { balancesGrid.CollapseAll(); }

    private void FindInGrid() { GridFinder.Show(balancesGrid); }

    /// <summary>
    /// The clipboard copy is given a title built from the report date.
    /// </summary>
    private void CopyToClipboard() { ClipboardHelper.CopyGrid(balancesGrid, string.Format(format: UiText.BalancesTitleFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat()))); }

    /// <summary>
    /// Printing and print preview use the same title as the clipboard copy.
    /// </summary>
    private void PrintGrid() { AppContext.PrintGrid(balancesGrid, string.Format(format: UiText.BalancesTitleFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat()))); }

    private void PreviewGrid() { AppContext.PrintGridPreview(balancesGrid, string.Format(format: UiText.BalancesTitleFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat()))); }

    /// <summary>
    /// Only one report window exists at a time. A second request refreshes and activates the
    /// existing window instead of creating a new one.
    /// </summary>
    public static void ShowInstance()
    { if (instance != null)
        { instance.RefreshReport();
            instance.Activate();
            return; }
        // A new window is created, loaded and stored in instance before it is shown, so it opens
        // with data.
        MonthlyReportForm form = new MonthlyReportForm();
        // MdiParent is set before Show, so the window opens inside the main window.
        form.MdiParent = AppContext.GetMainWindow();
        form.RefreshReport();
        instance = form;
        form.Show(); }

    /// <summary>
    /// Does nothing when no report window is open.
    /// </summary>
    public static void MaximizeInstance() { if (instance != null) { instance.WindowState = FormWindowState.Maximized; } }

    private void OpenReportRecord()
    { RowKey key = new RowKey();
        // The key is built from reportDate: version takes the month number, the label takes that
        // month's name and item id takes the year. For month 3 this gives version 3 and the name
        // of month 3.
        key.SetIsTemporary(false);
        DateTime dateTime = reportDate;
        key.SetVersion(dateTime.Month);
        key.SetLabel(DateComboHelper.GetMonthName(key.GetVersion()));
        key.SetItemId(dateTime.Year);
        // The period key carries the full report date and the same label, and is marked as not a
        // month period.
        PeriodKey period = new PeriodKey();
        period.SetLabel(key.GetLabel());
        period.SetMonthPeriod(false);
        period.SetPeriodDate(dateTime);
        BudgetForm.OpenRecord(key, false, true, true, period, false); }

    private void HandleStatusAction()
    { switch (reportState)
        { case ReportState.Hidden: OpenReportRecord(); return;
            // Every state opens the report record in the same way.
            case ReportState.Enabled: OpenReportRecord(); return;
            case ReportState.Published: OpenReportRecord(); return;
            case ReportState.Locked: OpenReportRecord(); return;
            case ReportState.Default: OpenReportRecord(); return; } }

    private void OnFormClosed(object sender, FormClosedEventArgs args)
    { instance = null;
        AppContext.UnsubscribeSchedule(new ScheduleHandler(OnScheduleChanged));
        AppContext.UnsubscribeColumnLayout(new ColumnLayoutHandler(OnColumnLayoutChanged));
        AppContext.UnsubscribeViewState(new ViewStateHandler(OnViewStateChanged));
        AppContext.UnsubscribeItem(new ItemHandler(OnItemChanged));
        AppContext.UnsubscribeNode(new NodeAction(OnNodeAction));
        AppContext.UnsubscribeResult(new ResultHandler(OnResultChanged)); }

    /// <summary>
    /// Runs a full reload on every tick, with no version check.
    /// </summary>
    private void OnRefreshTimerTick(object sender, EventArgs args) { RefreshReport(); }

    private void OnExpandAllClick(object sender, EventArgs args) { ExpandAll(); }

    private void OnCollapseAllClick(object sender, EventArgs args) { CollapseAll(); }

    private void OnFindClick(object sender, EventArgs args) { FindInGrid(); }

    private void OnPrintGridClick(object sender, EventArgs args) { PrintGrid(); }

    private void OnDailySaveImageClick(object sender, EventArgs args)
    { string fileName;
        // The dialog is disposed as soon as the path is read, before any file is written.
        using (SaveFileDialog dialog = new SaveFileDialog())
        { dialog.DefaultExt = ResourceStore.ResolveString(-415531095);
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.CreatePrompt = false;
            // The suggested name joins the report date to a format and is passed with the
            // extension to MakeSafeFileName.
            string suggestedName = DateComboHelper.MakeSafeFileName(string.Format(format: UiText.DailyImageFileNameFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat())), ResourceStore.ResolveString(-415531095));
            dialog.FileName = suggestedName;
            dialog.Filter = ResourceStore.ResolveFilter(-415531076);
            // Cancelling the dialog returns without saving or showing any message.
            if (dialog.ShowDialog() != DialogResult.OK) { return; }
            fileName = dialog.FileName; }
        // Save failures of any kind are turned into a message, and the path dialog is shown only
        // after a successful save.
        try { dailyChart.SaveImage(fileName, ChartImageFormat.Png); } catch (Exception exception)
        { string message = FileHelpers.ToErrorMessage(exception);
            AppContext.ShowError(message);
            return; }
        FilePathDialog.ShowPath(fileName); }

    /// <summary>
    /// Print(true) shows the print dialog first; only InvalidPrinterException is caught and turned
    /// into a message.
    /// </summary>
    private void OnDailyPrintClick(object sender, EventArgs args) { try { dailyChart.Printing.Print(true); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } }

    private void OnDailyPrintPreviewClick(object sender, EventArgs args) { try { dailyChart.Printing.PrintPreview(); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } }

    /// <summary>
    /// Follows the same steps as the daily chart's save, with the totals chart and its own file
    /// name format.
    /// </summary>
    private void OnTotalsSaveImageClick(object sender, EventArgs args)
    { string fileName;
        using (SaveFileDialog dialog = new SaveFileDialog())
        { dialog.DefaultExt = ResourceStore.ResolveString(-415531095);
            dialog.AddExtension = true;
            dialog.CheckPathExists = true;
            dialog.CreatePrompt = false;
            string suggestedName = DateComboHelper.MakeSafeFileName(string.Format(format: UiText.TotalsImageFileNameFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat())), ResourceStore.ResolveString(-415531095));
            dialog.FileName = suggestedName;
            dialog.Filter = ResourceStore.ResolveFilter(-415531076);
            if (dialog.ShowDialog() != DialogResult.OK) { return; }
            fileName = dialog.FileName; }
        try { totalsChart.SaveImage(fileName, ChartImageFormat.Png); } catch (Exception exception)
        { string message = FileHelpers.ToErrorMessage(exception);
            AppContext.ShowError(message);
            return; }
        FilePathDialog.ShowPath(fileName); }

    /// <summary>
    /// The print dialog is shown first and printer errors become a message, as for the daily chart.
    /// </summary>
    private void OnTotalsPrintClick(object sender, EventArgs args) { try { totalsChart.Printing.Print(true); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } }

    /// <summary>
    /// components owns the timer and the image list, because both were created with it, so
    /// disposing it also stops the refresh timer.
    /// </summary>
    protected override void Dispose(bool disposing)
    { if (disposing && components != null) { components.Dispose(); }
        base.Dispose(disposing); }

    /// <summary>
    /// Creates every control, places it and wires its events between SuspendLayout and
    /// ResumeLayout. The grid's header click sorts through a shared helper and then moves totalRow
    /// back to the end with its cached index reset. The grid's key handler maps Ctrl with F, P and
    /// X to find, print and copy, and two other key values to expand and collapse. The chart series
    /// names set here are the ones RefreshReport later uses to look them up.
    /// </summary>
    private void InitializeComponent()
    { components = new Container();
        ChartArea dailyChartArea = new ChartArea();
        Legend dailyLegend = new Legend();
        Series dailyWeightsSeries = new Series();
        Series dailyRatesSeries = new Series();
        ChartArea totalsChartArea = new ChartArea();
        Legend totalsLegend = new Legend();
        Series totalsFirstSeries = new Series();
        Series totalsSecondSeries = new Series();
        ChartArea ratioChartArea = new ChartArea();
        Series ratioChartSeries = new Series();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MonthlyReportForm));
        statusButton = new Button();
        refreshButton = new Button();
        dateLabel = new Label();
        statusHintLabel = new Label();
        refreshTimer = new Timer(container: components);
        statusTextBox = new TextBox();
        statusGroupBox = new GroupBox();
        upcomingGroupBox = new GroupBox();
        nextDaysOutChart = new ReportChart();
        todayOutChart = new ReportChart();
        nextDaysInChart = new ReportChart();
        todayInChart = new ReportChart();
        recentGroupBox = new GroupBox();
        pastDaysOutChart = new ReportChart();
        recentTodayOutChart = new ReportChart();
        pastDaysInChart = new ReportChart();
        recentTodayInChart = new ReportChart();
        balancesGroupBox = new GroupBox();
        balancesPanel = new Panel();
        balancesGrid = new RecordGrid();
        nameColumn = new NameColumn();
        firstAmountColumn = new DataGridViewTextBoxColumn();
        secondAmountColumn = new DataGridViewTextBoxColumn();
        thirdAmountColumn = new DataGridViewTextBoxColumn();
        fourthAmountColumn = new DataGridViewTextBoxColumn();
        rowImages = new ImageList(container: components);
        balancesToolStrip = new ToolStrip();
        expandAllButton = new ToolStripButton();
        collapseAllButton = new ToolStripButton();
        findButton = new ToolStripButton();
        copyButton = new ToolStripButton();
        printSplitButton = new ToolStripSplitButton();
        printPreviewMenuItem = new ToolStripMenuItem();
        dailyGroupBox = new GroupBox();
        dailyPanel = new Panel();
        dailyChart = new Chart();
        dailyToolStrip = new ToolStrip();
        dailySaveImageButton = new ToolStripButton();
        dailyPrintSplitButton = new ToolStripSplitButton();
        dailyPrintPreviewMenuItem = new ToolStripMenuItem();
        totalsGroupBox = new GroupBox();
        totalsPanel = new Panel();
        totalsChart = new Chart();
        totalsToolStrip = new ToolStrip();
        totalsSaveImageButton = new ToolStripButton();
        totalsPrintSplitButton = new ToolStripSplitButton();
        totalsPrintPreviewMenuItem = new ToolStripMenuItem();
        ratioGroupBox = new GroupBox();
        ratioPanel = new Panel();
        ratioChart = new Chart();
        ratioToolStrip = new ToolStrip();
        ratioSaveImageButton = new ToolStripButton();
        ratioPrintSplitButton = new ToolStripSplitButton();
        ratioPrintPreviewMenuItem = new ToolStripMenuItem();
        statusGroupBox.SuspendLayout();
        upcomingGroupBox.SuspendLayout();
        recentGroupBox.SuspendLayout();
        balancesGroupBox.SuspendLayout();
        balancesPanel.SuspendLayout();
        ((ISupportInitialize)balancesGrid).BeginInit();
        balancesToolStrip.SuspendLayout();
        dailyGroupBox.SuspendLayout();
        dailyPanel.SuspendLayout();
        ((ISupportInitialize)dailyChart).BeginInit();
        dailyToolStrip.SuspendLayout();
        totalsGroupBox.SuspendLayout();
        totalsPanel.SuspendLayout();
        ((ISupportInitialize)totalsChart).BeginInit();
        totalsToolStrip.SuspendLayout();
        ratioGroupBox.SuspendLayout();
        ratioPanel.SuspendLayout();
        ((ISupportInitialize)ratioChart).BeginInit();
        ratioToolStrip.SuspendLayout();
        SuspendLayout();
        statusButton.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        statusButton.Image = Images.StatusImage();
        statusButton.Location = new Point(x: 6, y: 19);
        statusButton.Name = ResourceStore.ResolveString(-415499607);
        statusButton.Size = new Size(width: 67, height: 69);
        statusButton.TabIndex = 0;
        statusButton.UseVisualStyleBackColor = true;
        statusButton.Click += (sender, args) => { HandleStatusAction(); };
        refreshButton.Image = Images.RefreshImage();
        refreshButton.Location = new Point(x: 3, y: 154);
        refreshButton.Name = ResourceStore.ResolveString(-415536216);
        refreshButton.Size = new Size(width: 107, height: 23);
        refreshButton.TabIndex = 1;
        refreshButton.Text = UiText.RefreshButtonText();
        refreshButton.TextImageRelation = TextImageRelation.ImageBeforeText;
        refreshButton.UseVisualStyleBackColor = true;
        refreshButton.Click += (sender, args) => { RefreshReport(); };
        dateLabel.AutoSize = true;
        dateLabel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 11.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        dateLabel.Location = new Point(x: 6, y: 180);
        dateLabel.Name = ResourceStore.ResolveString(-415499599);
        dateLabel.Size = new Size(width: 152, height: 18);
        dateLabel.TabIndex = 2;
        dateLabel.Text = UiText.MonthlyReportDateLabel();
        statusHintLabel.AutoSize = true;
        statusHintLabel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        statusHintLabel.Location = new Point(x: 6, y: 117);
        statusHintLabel.Name = ResourceStore.ResolveString(-415513254);
        statusHintLabel.Size = new Size(width: 146, height: 26);
        statusHintLabel.TabIndex = 4;
        statusHintLabel.Text = UiText.MonthlyReportStatusHint();
        refreshTimer.Enabled = true;
        refreshTimer.Interval = 1800000;
        refreshTimer.Tick += OnRefreshTimerTick;
        statusTextBox.BorderStyle = BorderStyle.None;
        statusTextBox.Cursor = Cursors.Arrow;
        statusTextBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        statusTextBox.Location = new Point(x: 82, y: 19);
        statusTextBox.Multiline = true;
        statusTextBox.Name = ResourceStore.ResolveString(-415513245);
        statusTextBox.ReadOnly = true;
        statusTextBox.Size = new Size(width: 128, height: 95);
        statusTextBox.TabIndex = 5;
        statusGroupBox.Controls.Add(value: statusButton);
        statusGroupBox.Controls.Add(value: statusTextBox);
        statusGroupBox.Controls.Add(value: statusHintLabel);
        statusGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        statusGroupBox.Location = new Point(x: 3, y: 2);
        statusGroupBox.Name = ResourceStore.ResolveString(-415533221);
        statusGroupBox.Size = new Size(width: 221, height: 146);
        statusGroupBox.TabIndex = 6;
        statusGroupBox.TabStop = false;
        statusGroupBox.Text = UiText.StatusGroupTitle();
        upcomingGroupBox.Controls.Add(value: nextDaysOutChart);
        upcomingGroupBox.Controls.Add(value: todayOutChart);
        upcomingGroupBox.Controls.Add(value: nextDaysInChart);
        upcomingGroupBox.Controls.Add(value: todayInChart);
        upcomingGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        upcomingGroupBox.Location = new Point(x: 767, y: 2);
        upcomingGroupBox.Name = ResourceStore.ResolveString(-415534056);
        upcomingGroupBox.Size = new Size(width: 722, height: 324);
        upcomingGroupBox.TabIndex = 7;
        upcomingGroupBox.TabStop = false;
        upcomingGroupBox.Text = UiText.UpcomingGroupTitle();
        nextDaysOutChart.SetCaption(ResourceStore.ResolveString(-415535416));
        nextDaysOutChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        nextDaysOutChart.Location = new Point(x: 365, y: 169);
        nextDaysOutChart.Name = ResourceStore.ResolveString(-415513330);
        nextDaysOutChart.Size = new Size(width: 350, height: 150);
        nextDaysOutChart.TabIndex = 4;
        todayOutChart.SetCaption(ResourceStore.ResolveString(-415535416));
        todayOutChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        todayOutChart.Location = new Point(x: 9, y: 169);
        todayOutChart.Name = ResourceStore.ResolveString(-415513328);
        todayOutChart.Size = new Size(width: 350, height: 150);
        todayOutChart.TabIndex = 3;
        nextDaysInChart.SetCaption(ResourceStore.ResolveString(-415535416));
        nextDaysInChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        nextDaysInChart.Location = new Point(x: 362, y: 15);
        nextDaysInChart.Name = ResourceStore.ResolveString(-415513287);
        nextDaysInChart.Size = new Size(width: 350, height: 150);
        nextDaysInChart.TabIndex = 2;
        todayInChart.SetCaption(ResourceStore.ResolveString(-415535416));
        todayInChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        todayInChart.Location = new Point(x: 6, y: 15);
        todayInChart.Name = ResourceStore.ResolveString(-415513150);
        todayInChart.Size = new Size(width: 350, height: 150);
        todayInChart.TabIndex = 1;
        recentGroupBox.Controls.Add(value: pastDaysOutChart);
        recentGroupBox.Controls.Add(value: recentTodayOutChart);
        recentGroupBox.Controls.Add(value: pastDaysInChart);
        recentGroupBox.Controls.Add(value: recentTodayInChart);
        recentGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        recentGroupBox.Location = new Point(x: 767, y: 327);
        recentGroupBox.Name = ResourceStore.ResolveString(-415498303);
        recentGroupBox.Size = new Size(width: 722, height: 332);
        recentGroupBox.TabIndex = 8;
        recentGroupBox.TabStop = false;
        recentGroupBox.Text = UiText.RecentGroupTitle();
        pastDaysOutChart.SetCaption(ResourceStore.ResolveString(-415535416));
        pastDaysOutChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        pastDaysOutChart.Location = new Point(x: 362, y: 173);
        pastDaysOutChart.Name = ResourceStore.ResolveString(-415513110);
        pastDaysOutChart.Size = new Size(width: 350, height: 150);
        pastDaysOutChart.TabIndex = 4;
        recentTodayOutChart.SetCaption(ResourceStore.ResolveString(-415535416));
        recentTodayOutChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        recentTodayOutChart.Location = new Point(x: 9, y: 173);
        recentTodayOutChart.Name = ResourceStore.ResolveString(-415513204);
        recentTodayOutChart.Size = new Size(width: 350, height: 150);
        recentTodayOutChart.TabIndex = 3;
        pastDaysInChart.SetCaption(ResourceStore.ResolveString(-415535416));
        pastDaysInChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        pastDaysInChart.Location = new Point(x: 362, y: 18);
        pastDaysInChart.Name = ResourceStore.ResolveString(-415513195);
        pastDaysInChart.Size = new Size(width: 350, height: 150);
        pastDaysInChart.TabIndex = 2;
        recentTodayInChart.SetCaption(ResourceStore.ResolveString(-415535416));
        recentTodayInChart.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        recentTodayInChart.Location = new Point(x: 6, y: 18);
        recentTodayInChart.Name = ResourceStore.ResolveString(-415513154);
        recentTodayInChart.Size = new Size(width: 350, height: 150);
        recentTodayInChart.TabIndex = 1;
        balancesGroupBox.Controls.Add(value: balancesPanel);
        balancesGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        balancesGroupBox.Location = new Point(x: 230, y: 2);
        balancesGroupBox.Name = ResourceStore.ResolveString(-415498447);
        balancesGroupBox.Size = new Size(width: 527, height: 209);
        balancesGroupBox.TabIndex = 9;
        balancesGroupBox.TabStop = false;
        balancesGroupBox.Text = UiText.BalancesGroupTitle();
        balancesPanel.Controls.Add(value: balancesGrid);
        balancesPanel.Controls.Add(value: balancesToolStrip);
        balancesPanel.Dock = DockStyle.Fill;
        balancesPanel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        balancesPanel.Location = new Point(x: 3, y: 18);
        balancesPanel.Name = ResourceStore.ResolveString(-415535740);
        balancesPanel.Size = new Size(width: 521, height: 188);
        balancesPanel.TabIndex = 1;
        balancesGrid.AllowUserToAddRows = false;
        balancesGrid.AllowUserToDeleteRows = false;
        balancesGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        balancesGrid.Columns.AddRange(new DataGridViewColumn[] { nameColumn, firstAmountColumn, secondAmountColumn, thirdAmountColumn, fourthAmountColumn });
        balancesGrid.Dock = DockStyle.Fill;
        balancesGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
        balancesGrid.SetImageList(rowImages);
        balancesGrid.Location = new Point(x: 0, y: 25);
        balancesGrid.Name = ResourceStore.ResolveString(-415513530);
        balancesGrid.ReadOnly = true;
        balancesGrid.RowHeadersVisible = false;
        balancesGrid.Size = new Size(width: 521, height: 163);
        balancesGrid.TabIndex = 1;
        balancesGrid.ColumnHeaderMouseClick += (sender, args) =>
        { if (args.ColumnIndex < 0) { return; }
            DataGridViewColumn column = balancesGrid.Columns[args.ColumnIndex];
            CatalogPickerForm.SortGridByColumn(balancesGrid, column);
            if (totalRow != null)
            { balancesGrid.GetRootRows().Remove(totalRow);
                totalRow.SetCachedIndex(-1);
                balancesGrid.GetRootRows().Add(totalRow); }
        };
        balancesGrid.KeyDown += (sender, args) =>
        { if (args.Control && args.KeyCode == Keys.F) { FindInGrid(); }
            if (args.Control && args.KeyCode == Keys.P) { PrintGrid(); }
            if (args.Control && args.KeyCode == Keys.X) { CopyToClipboard(); }
            if (args.Control && args.KeyValue == 187) { ExpandAll(); }
            if (args.Control && args.KeyValue == 189) { CollapseAll(); } };
        nameColumn.SetImage(null);
        nameColumn.HeaderText = UiText.ItemNameHeader();
        nameColumn.Name = ResourceStore.ResolveString(-415602088);
        nameColumn.ReadOnly = true;
        nameColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        firstAmountColumn.HeaderText = UiText.TodayIncomeHeader();
        firstAmountColumn.Name = ResourceStore.ResolveString(-415513519);
        firstAmountColumn.ReadOnly = true;
        firstAmountColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        secondAmountColumn.HeaderText = UiText.TodayUsedHeader();
        secondAmountColumn.Name = ResourceStore.ResolveString(-415513478);
        secondAmountColumn.ReadOnly = true;
        secondAmountColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        thirdAmountColumn.HeaderText = UiText.ThirdAmountHeader();
        thirdAmountColumn.Name = ResourceStore.ResolveString(-415513597);
        thirdAmountColumn.ReadOnly = true;
        thirdAmountColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        fourthAmountColumn.HeaderText = UiText.MonthUsedHeader();
        fourthAmountColumn.Name = ResourceStore.ResolveString(-415513563);
        fourthAmountColumn.ReadOnly = true;
        fourthAmountColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        rowImages.ColorDepth = ColorDepth.Depth8Bit;
        rowImages.ImageSize = new Size(width: 16, height: 16);
        rowImages.TransparentColor = Color.Transparent;
        balancesToolStrip.Items.AddRange(new ToolStripItem[] { expandAllButton, collapseAllButton, findButton, copyButton, printSplitButton });
        balancesToolStrip.Location = new Point(x: 0, y: 0);
        balancesToolStrip.Name = ResourceStore.ResolveString(-415535337);
        balancesToolStrip.Size = new Size(width: 521, height: 25);
        balancesToolStrip.TabIndex = 0;
        balancesToolStrip.Text = ResourceStore.ResolveString(-415535337);
        expandAllButton.Image = Images.ExpandAllImage();
        expandAllButton.ImageTransparentColor = Color.Transparent;
        expandAllButton.Name = ResourceStore.ResolveString(-415513552);
        expandAllButton.Size = new Size(width: 109, height: 22);
        expandAllButton.Text = UiText.ExpandAllButtonText();
        expandAllButton.Click += OnExpandAllClick;
        collapseAllButton.Image = Images.CollapseAllImage();
        collapseAllButton.ImageTransparentColor = Color.Transparent;
        collapseAllButton.Name = ResourceStore.ResolveString(-415513381);
        collapseAllButton.Size = new Size(width: 99, height: 22);
        collapseAllButton.Text = UiText.CollapseAllButtonText();
        collapseAllButton.Click += OnCollapseAllClick;
        findButton.Image = Images.FindImage();
        findButton.ImageTransparentColor = Color.Transparent;
        findButton.Name = ResourceStore.ResolveString(-415505743);
        findButton.Size = new Size(width: 62, height: 22);
        findButton.Text = UiText.FindButtonText();
        findButton.Click += OnFindClick;
        copyButton.Image = Images.CopyGridImage();
        copyButton.ImageTransparentColor = Color.Transparent;
        copyButton.Name = ResourceStore.ResolveString(-415513352);
        copyButton.Size = new Size(width: 110, height: 22);
        copyButton.Text = UiText.CopyButtonText();
        copyButton.Click += (sender, args) => { CopyToClipboard(); };
        printSplitButton.DropDownItems.AddRange(new ToolStripItem[] { printPreviewMenuItem });
        printSplitButton.Image = Images.PrintButtonImage();
        printSplitButton.ImageTransparentColor = Color.Transparent;
        printSplitButton.Name = ResourceStore.ResolveString(-415513469);
        printSplitButton.Size = new Size(width: 78, height: 22);
        printSplitButton.Text = UiText.PrintMenuText();
        printSplitButton.ButtonClick += OnPrintGridClick;
        printPreviewMenuItem.Name = ResourceStore.ResolveString(-415513436);
        printPreviewMenuItem.Size = new Size(width: 233, height: 22);
        printPreviewMenuItem.Text = UiText.PrintPreviewItem();
        printPreviewMenuItem.Click += (sender, args) => { PreviewGrid(); };
        dailyGroupBox.Controls.Add(value: dailyPanel);
        dailyGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        dailyGroupBox.Location = new Point(x: 3, y: 214);
        dailyGroupBox.Name = ResourceStore.ResolveString(-415498600);
        dailyGroupBox.Size = new Size(width: 758, height: 230);
        dailyGroupBox.TabIndex = 10;
        dailyGroupBox.TabStop = false;
        dailyGroupBox.Text = UiText.DailyGroupTitle();
        dailyPanel.Controls.Add(value: dailyChart);
        dailyPanel.Controls.Add(value: dailyToolStrip);
        dailyPanel.Dock = DockStyle.Fill;
        dailyPanel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        dailyPanel.Location = new Point(x: 3, y: 18);
        dailyPanel.Name = ResourceStore.ResolveString(-415535706);
        dailyPanel.Size = new Size(width: 752, height: 209);
        dailyPanel.TabIndex = 1;
        dailyChartArea.AxisX.Title = UiText.DateText();
        dailyChartArea.Name = ResourceStore.ResolveString(-415531327);
        dailyChart.ChartAreas.Add(dailyChartArea);
        dailyChart.Dock = DockStyle.Fill;
        dailyLegend.Docking = Docking.Bottom;
        dailyLegend.Name = ResourceStore.ResolveString(-415531310);
        dailyChart.Legends.Add(dailyLegend);
        dailyChart.Location = new Point(x: 0, y: 25);
        dailyChart.Name = ResourceStore.ResolveString(-415512744);
        dailyWeightsSeries.BorderWidth = 2;
        dailyWeightsSeries.ChartArea = ResourceStore.ResolveString(-415531327);
        dailyWeightsSeries.ChartType = SeriesChartType.Line;
        dailyWeightsSeries.Color = Color.FromArgb(red: 0, green: 192, blue: 0);
        dailyWeightsSeries.Legend = ResourceStore.ResolveString(-415531310);
        dailyWeightsSeries.LegendText = UiText.DailyWeightsLegend();
        dailyWeightsSeries.Name = ResourceStore.ResolveString(-415499555);
        dailyRatesSeries.BorderWidth = 2;
        dailyRatesSeries.ChartArea = ResourceStore.ResolveString(-415531327);
        dailyRatesSeries.ChartType = SeriesChartType.Line;
        dailyRatesSeries.Color = Color.Blue;
        dailyRatesSeries.Legend = ResourceStore.ResolveString(-415531310);
        dailyRatesSeries.LegendText = UiText.DailyRatesLegend();
        dailyRatesSeries.Name = ResourceStore.ResolveString(-415499722);
        dailyChart.Series.Add(dailyWeightsSeries);
        dailyChart.Series.Add(dailyRatesSeries);
        dailyChart.Size = new Size(width: 752, height: 184);
        dailyChart.TabIndex = 1;
        dailyChart.Text = ResourceStore.ResolveString(-415531280);
        dailyToolStrip.Items.AddRange(new ToolStripItem[] { dailySaveImageButton, dailyPrintSplitButton });
        dailyToolStrip.Location = new Point(x: 0, y: 0);
        dailyToolStrip.Name = ResourceStore.ResolveString(-415542843);
        dailyToolStrip.Size = new Size(width: 752, height: 25);
        dailyToolStrip.TabIndex = 0;
        dailyToolStrip.Text = ResourceStore.ResolveString(-415542843);
        dailySaveImageButton.Image = Images.SaveImage();
        dailySaveImageButton.ImageTransparentColor = Color.Transparent;
        dailySaveImageButton.Name = ResourceStore.ResolveString(-415512730);
        dailySaveImageButton.Size = new Size(width: 126, height: 22);
        dailySaveImageButton.Text = UiText.SaveAsButtonText();
        dailySaveImageButton.Click += OnDailySaveImageClick;
        dailyPrintSplitButton.DropDownItems.AddRange(new ToolStripItem[] { dailyPrintPreviewMenuItem });
        dailyPrintSplitButton.Image = Images.PrintButtonImage();
        dailyPrintSplitButton.ImageTransparentColor = Color.Transparent;
        dailyPrintSplitButton.Name = ResourceStore.ResolveString(-415512804);
        dailyPrintSplitButton.Size = new Size(width: 78, height: 22);
        dailyPrintSplitButton.Text = UiText.PrintMenuText();
        dailyPrintSplitButton.ButtonClick += OnDailyPrintClick;
        dailyPrintPreviewMenuItem.Name = ResourceStore.ResolveString(-415512773);
        dailyPrintPreviewMenuItem.Size = new Size(width: 233, height: 22);
        dailyPrintPreviewMenuItem.Text = UiText.PrintPreviewItem();
        dailyPrintPreviewMenuItem.Click += OnDailyPrintPreviewClick;
        totalsGroupBox.Controls.Add(value: totalsPanel);
        totalsGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        totalsGroupBox.Location = new Point(x: 3, y: 451);
        totalsGroupBox.Name = ResourceStore.ResolveString(-415498553);
        totalsGroupBox.Size = new Size(width: 413, height: 208);
        totalsGroupBox.TabIndex = 11;
        totalsGroupBox.TabStop = false;
        totalsGroupBox.Text = UiText.TotalsGroupTitle();
        totalsPanel.Controls.Add(value: totalsChart);
        totalsPanel.Controls.Add(value: totalsToolStrip);
        totalsPanel.Dock = DockStyle.Fill;
        totalsPanel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        totalsPanel.Location = new Point(x: 3, y: 18);
        totalsPanel.Name = ResourceStore.ResolveString(-415536507);
        totalsPanel.Size = new Size(width: 407, height: 187);
        totalsPanel.TabIndex = 1;
        totalsChartArea.Area3DStyle.Enable3D = true;
        totalsChartArea.Area3DStyle.IsClustered = true;
        totalsChartArea.Name = ResourceStore.ResolveString(-415531327);
        totalsChart.ChartAreas.Add(totalsChartArea);
        totalsChart.Dock = DockStyle.Fill;
        totalsLegend.Name = ResourceStore.ResolveString(-415531310);
        totalsChart.Legends.Add(totalsLegend);
        totalsChart.Location = new Point(x: 0, y: 25);
        totalsChart.Name = ResourceStore.ResolveString(-415512602);
        totalsFirstSeries.ChartArea = ResourceStore.ResolveString(-415531327);
        totalsFirstSeries.Color = Color.FromArgb(red: 0, green: 192, blue: 0);
        totalsFirstSeries.Legend = ResourceStore.ResolveString(-415531310);
        totalsFirstSeries.LegendText = UiText.TotalsFirstLegend();
        totalsFirstSeries.Name = ResourceStore.ResolveString(-415499538);
        totalsSecondSeries.ChartArea = ResourceStore.ResolveString(-415531327);
        totalsSecondSeries.Color = Color.Blue;
        totalsSecondSeries.Legend = ResourceStore.ResolveString(-415531310);
        totalsSecondSeries.LegendText = UiText.FactText();
        totalsSecondSeries.Name = ResourceStore.ResolveString(-415499529);
        totalsChart.Series.Add(totalsFirstSeries);
        totalsChart.Series.Add(totalsSecondSeries);
        totalsChart.Size = new Size(width: 407, height: 162);
        totalsChart.TabIndex = 1;
        totalsChart.Text = ResourceStore.ResolveString(-415531280);
        totalsToolStrip.Items.AddRange(new ToolStripItem[] { totalsSaveImageButton, totalsPrintSplitButton });
        totalsToolStrip.Location = new Point(x: 0, y: 0);
        totalsToolStrip.Name = ResourceStore.ResolveString(-415505677);
        totalsToolStrip.Size = new Size(width: 407, height: 25);
        totalsToolStrip.TabIndex = 0;
        totalsToolStrip.Text = ResourceStore.ResolveString(-415505677);
        totalsSaveImageButton.Image = Images.SaveImage();
        totalsSaveImageButton.ImageTransparentColor = Color.Transparent;
        totalsSaveImageButton.Name = ResourceStore.ResolveString(-415512590);
        totalsSaveImageButton.Size = new Size(width: 126, height: 22);
        totalsSaveImageButton.Text = UiText.SaveAsButtonText();
        totalsSaveImageButton.Click += OnTotalsSaveImageClick;
        totalsPrintSplitButton.DropDownItems.AddRange(new ToolStripItem[] { totalsPrintPreviewMenuItem });
        totalsPrintSplitButton.Image = Images.PrintButtonImage();
        totalsPrintSplitButton.ImageTransparentColor = Color.Transparent;
        totalsPrintSplitButton.Name = ResourceStore.ResolveString(-415512678);
        totalsPrintSplitButton.Size = new Size(width: 78, height: 22);
        totalsPrintSplitButton.Text = UiText.PrintMenuText();
        totalsPrintSplitButton.ButtonClick += OnTotalsPrintClick;
        totalsPrintPreviewMenuItem.Name = ResourceStore.ResolveString(-415512669);
        totalsPrintPreviewMenuItem.Size = new Size(width: 233, height: 22);
        totalsPrintPreviewMenuItem.Text = UiText.PrintPreviewItem();
        totalsPrintPreviewMenuItem.Click += (sender, args) => { try { totalsChart.Printing.PrintPreview(); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } };
        ratioGroupBox.Controls.Add(value: ratioPanel);
        ratioGroupBox.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 9.75f, style: FontStyle.Bold, unit: GraphicsUnit.Point, gdiCharSet: 204);
        ratioGroupBox.Location = new Point(x: 422, y: 451);
        ratioGroupBox.Name = ResourceStore.ResolveString(-415512980);
        ratioGroupBox.Size = new Size(width: 339, height: 208);
        ratioGroupBox.TabIndex = 12;
        ratioGroupBox.TabStop = false;
        ratioGroupBox.Text = UiText.RatioGroupTitle();
        ratioPanel.Controls.Add(value: ratioChart);
        ratioPanel.Controls.Add(value: ratioToolStrip);
        ratioPanel.Dock = DockStyle.Fill;
        ratioPanel.Font = new Font(familyName: ResourceStore.ResolveString(-415536120), emSize: 8.25f, style: FontStyle.Regular, unit: GraphicsUnit.Point, gdiCharSet: 204);
        ratioPanel.Location = new Point(x: 3, y: 18);
        ratioPanel.Name = ResourceStore.ResolveString(-415534402);
        ratioPanel.Size = new Size(width: 333, height: 187);
        ratioPanel.TabIndex = 1;
        ratioChartArea.Area3DStyle.Enable3D = true;
        ratioChartArea.Name = ResourceStore.ResolveString(-415531327);
        ratioChart.ChartAreas.Add(ratioChartArea);
        ratioChart.Dock = DockStyle.Fill;
        ratioChart.Location = new Point(x: 0, y: 25);
        ratioChart.Name = ResourceStore.ResolveString(-415512964);
        ratioChartSeries.ChartArea = ResourceStore.ResolveString(-415531327);
        ratioChartSeries.Color = Color.LightSkyBlue;
        ratioChartSeries.Name = ResourceStore.ResolveString(-415499624);
        ratioChart.Series.Add(ratioChartSeries);
        ratioChart.Size = new Size(width: 333, height: 162);
        ratioChart.TabIndex = 1;
        ratioChart.Text = ResourceStore.ResolveString(-415531280);
        ratioToolStrip.Items.AddRange(new ToolStripItem[] { ratioSaveImageButton, ratioPrintSplitButton });
        ratioToolStrip.Location = new Point(x: 0, y: 0);
        ratioToolStrip.Name = ResourceStore.ResolveString(-415513076);
        ratioToolStrip.Size = new Size(width: 333, height: 25);
        ratioToolStrip.TabIndex = 0;
        ratioToolStrip.Text = ResourceStore.ResolveString(-415513076);
        ratioSaveImageButton.Image = Images.SaveImage();
        ratioSaveImageButton.ImageTransparentColor = Color.Transparent;
        ratioSaveImageButton.Name = ResourceStore.ResolveString(-415513059);
        ratioSaveImageButton.Size = new Size(width: 126, height: 22);
        ratioSaveImageButton.Text = UiText.SaveAsButtonText();
        ratioSaveImageButton.Click += (sender, args) =>
        { string fileName;
            using (SaveFileDialog dialog = new SaveFileDialog())
            { dialog.DefaultExt = ResourceStore.ResolveString(-415531095);
                dialog.AddExtension = true;
                dialog.CheckPathExists = true;
                dialog.CreatePrompt = false;
                string suggestedName = DateComboHelper.MakeSafeFileName(string.Format(format: UiText.RatioImageFileNameFormat(), arg0: reportDate.Date.ToString(format: UiText.DisplayDateFormat())), ResourceStore.ResolveString(-415531095));
                dialog.FileName = suggestedName;
                dialog.Filter = ResourceStore.ResolveFilter(-415531076);
                if (dialog.ShowDialog() != DialogResult.OK) { return; }
                fileName = dialog.FileName; }
            try { ratioChart.SaveImage(fileName, ChartImageFormat.Png); } catch (Exception exception)
            { string message = FileHelpers.ToErrorMessage(exception);
                AppContext.ShowError(message);
                return; }
            FilePathDialog.ShowPath(fileName); };
        ratioPrintSplitButton.DropDownItems.AddRange(new ToolStripItem[] { ratioPrintPreviewMenuItem });
        ratioPrintSplitButton.Image = Images.PrintButtonImage();
        ratioPrintSplitButton.ImageTransparentColor = Color.Transparent;
        ratioPrintSplitButton.Name = ResourceStore.ResolveString(-415513027);
        ratioPrintSplitButton.Size = new Size(width: 78, height: 22);
        ratioPrintSplitButton.Text = UiText.PrintMenuText();
        ratioPrintSplitButton.ButtonClick += (sender, args) => { try { ratioChart.Printing.Print(true); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } };
        ratioPrintPreviewMenuItem.Name = ResourceStore.ResolveString(-415512896);
        ratioPrintPreviewMenuItem.Size = new Size(width: 233, height: 22);
        ratioPrintPreviewMenuItem.Text = UiText.PrintPreviewItem();
        ratioPrintPreviewMenuItem.Click += (sender, args) => { try { ratioChart.Printing.PrintPreview(); } catch (InvalidPrinterException exception) { AppContext.ShowError(string.Format(format: UiText.ChartPrinterErrorFormat(), arg0: exception.Message)); } };
        AutoScaleDimensions = new SizeF(width: 6f, height: 13f);
        AutoScaleMode = AutoScaleMode.Font;
        AutoScroll = true;
        ClientSize = new Size(width: 1489, height: 660);
        Controls.Add(value: ratioGroupBox);
        Controls.Add(value: totalsGroupBox);
        Controls.Add(value: dailyGroupBox);
        Controls.Add(value: balancesGroupBox);
        Controls.Add(value: recentGroupBox);
        Controls.Add(value: upcomingGroupBox);
        Controls.Add(value: statusGroupBox);
        Controls.Add(value: refreshButton);
        Controls.Add(value: dateLabel);
        Icon = (Icon)resources.GetObject(name: ResourceStore.ResolveString(-415536972));
        MinimumSize = new Size(width: 787, height: 497);
        Name = ResourceStore.ResolveString(-415512843);
        Text = UiText.MonthlyReportTitle();
        FormClosed += OnFormClosed;
        statusGroupBox.ResumeLayout(performLayout: false);
        statusGroupBox.PerformLayout();
        upcomingGroupBox.ResumeLayout(performLayout: false);
        recentGroupBox.ResumeLayout(performLayout: false);
        balancesGroupBox.ResumeLayout(performLayout: false);
        balancesPanel.ResumeLayout(performLayout: false);
        balancesPanel.PerformLayout();
        ((ISupportInitialize)balancesGrid).EndInit();
        balancesToolStrip.ResumeLayout(performLayout: false);
        balancesToolStrip.PerformLayout();
        dailyGroupBox.ResumeLayout(performLayout: false);
        dailyPanel.ResumeLayout(performLayout: false);
        dailyPanel.PerformLayout();
        ((ISupportInitialize)dailyChart).EndInit();
        dailyToolStrip.ResumeLayout(performLayout: false);
        dailyToolStrip.PerformLayout();
        totalsGroupBox.ResumeLayout(performLayout: false);
        totalsPanel.ResumeLayout(performLayout: false);
        totalsPanel.PerformLayout();
        ((ISupportInitialize)totalsChart).EndInit();
        totalsToolStrip.ResumeLayout(performLayout: false);
        totalsToolStrip.PerformLayout();
        ratioGroupBox.ResumeLayout(performLayout: false);
        ratioPanel.ResumeLayout(performLayout: false);
        ratioPanel.PerformLayout();
        ((ISupportInitialize)ratioChart).EndInit();
        ratioToolStrip.ResumeLayout(performLayout: false);
        ratioToolStrip.PerformLayout();
        ResumeLayout(performLayout: false);
        PerformLayout(); }
    
	/// <summary>
	/// RowResult carries a subtree's outcome: an error message, or null on success, plus whether
	/// any row in it is visible. On error the flag is always true.
	/// </summary>
	private struct RowResult
	{
		/// <summary>
		/// A null message means the subtree was built without error.
		/// </summary>
		private readonly string errorMessage;
		private bool hasChanges;
		/// <summary>
		/// FillNode creates every failure with a message and the flag set to true, so callers check
		/// the message before they read the flag.
		/// </summary>
		public RowResult(string errorMessage, bool hasChanges)
		{
			this.errorMessage = errorMessage;
			this.hasChanges = hasChanges;
		}
		public string ErrorMessage()
		{
			return errorMessage;
		}
		public bool HasChanges()
		{
			return hasChanges;
		}
	}
}
