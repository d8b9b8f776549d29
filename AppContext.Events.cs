using System;
using System.Windows.Forms;

/// <summary>
/// The event hub for local changes (subscriptions by delegate type, raised by the Notify calls)
/// and the in-app clipboard.
/// </summary>
internal static partial class AppContext
{
    private static object clipboard;

    private static ColumnLayoutHandler columnLayoutHandlers;
    private static ScheduleHandler scheduleHandlers;
    private static ViewStateHandler viewStateHandlers;
    private static Callback totalsHandlers;
    private static ValueChangedHandler2 valueChangedHandlers;

    /// <summary>
    /// Adds a handler to the ColumnLayoutHandler event.
    /// </summary>
    public static void SubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ColumnLayoutHandler event.
    /// </summary>
    public static void UnsubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ScheduleHandler event.
    /// </summary>
    public static void SubscribeSchedule(ScheduleHandler handler) { scheduleHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ScheduleHandler event.
    /// </summary>
    public static void UnsubscribeSchedule(ScheduleHandler handler) { scheduleHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ViewStateHandler event.
    /// </summary>
    public static void SubscribeViewState(ViewStateHandler handler) { viewStateHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ViewStateHandler event.
    /// </summary>
    public static void UnsubscribeViewState(ViewStateHandler handler) { viewStateHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the Callback event.
    /// </summary>
    public static void AddTotalsHandler(Callback handler) { totalsHandlers += handler; }

    /// <summary>
    /// Removes a handler from the Callback event.
    /// </summary>
    public static void RemoveTotalsHandler(Callback handler) { totalsHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ValueChangedHandler2 event.
    /// </summary>
    public static void AddValueChangedHandler(ValueChangedHandler2 handler) { valueChangedHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ValueChangedHandler2 event.
    /// </summary>
    public static void RemoveValueChangedHandler(ValueChangedHandler2 handler) { valueChangedHandlers -= handler; }

    /// <summary>
    /// A budget was opened for a period, profile, year and month: open views follow it.
    /// </summary>
    public static void OpenBudget(int period, int profile, int year, int month, bool adHoc, bool external)
    {
        columnLayoutHandlers?.Invoke(period, profile, year, month, adHoc, external);
    }

    /// <summary>
    /// Entries of a document were saved or its date moved from previousDate to date.
    /// </summary>
    public static void NotifyEntriesSaved(int documentId, DateTime date, DateTime previousDate, int? parentId, bool flag)
    {
        NextStamp();
        scheduleHandlers?.Invoke(documentId, date, previousDate, parentId, flag);
    }

    /// <summary>
    /// The monthly entries of a year and month were changed.
    /// </summary>
    public static void NotifyViewState(int year, int month, bool isMonthly, bool external)
    {
        NextStamp();
        viewStateHandlers?.Invoke(year, month, isMonthly, external);
    }

    /// <summary>
    /// Data shown in totals and transaction lists changed; their views rebuild.
    /// </summary>
    public static void NotifyDataChanged()
    {
        NextStamp();
        totalsHandlers?.Invoke();
    }

    /// <summary>
    /// A project (agreement) was saved: open views see the data version move on.
    /// </summary>
    public static void NotifyProjectSaved(int projectId, int? parentId)
    {
        NextStamp();
    }

    /// <summary>
    /// An ad-hoc budget entry changed: open views see the data version move on.
    /// </summary>
    public static void RefreshAdHocEntry(int entryId, int profile, int period)
    {
        NextStamp();
    }

    /// <summary>
    /// A document was changed: open views see the data version move on.
    /// </summary>
    public static void ReloadDocument(int documentId, DateTime date)
    {
        NextStamp();
    }

    /// <summary>
    /// A report layout of the given kind was saved: open views see the data version move on.
    /// </summary>
    public static void NotifyReportChanged(int reportKind)
    {
        NextStamp();
    }

    /// <summary>
    /// Puts a value (e.g. copied budget entries) on the in-app clipboard.
    /// </summary>
    public static void SetClipboard(object value)
    {
        clipboard = value;
        valueChangedHandlers?.Invoke(null, value);
    }

    /// <summary>
    /// The in-app clipboard; null when empty.
    /// </summary>
    public static object GetClipboard()
    {
        return clipboard;
    }
}
