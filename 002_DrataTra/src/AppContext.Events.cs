using System;
using System.Windows.Forms;

/// <summary>
/// The event hub: subscriptions by delegate type, raised by local changes and by the server's
/// broadcasts; and the in-app clipboard.
/// </summary>
internal static partial class AppContext
{
    private static object clipboard;

    private static EntryAction entryHandlers;
    private static NodeAction nodeHandlers;
    private static ItemHandler itemHandlers;
    private static MessageHandler messageHandlers;
    private static ResultHandler resultHandlers;
    private static ItemAction valueStampHandlers;
    private static RecordAction refreshHandlers;
    private static ItemAction2 itemActionHandlers;
    private static ColumnLayoutHandler columnLayoutHandlers;
    private static ScheduleHandler scheduleHandlers;
    private static ViewStateHandler viewStateHandlers;
    private static Callback totalsHandlers;
    private static ValueChangedHandler2 valueChangedHandlers;

    public static void AddEntryHandler(EntryAction handler) { entryHandlers += handler; }

    public static void RemoveEntryHandler(EntryAction handler) { entryHandlers -= handler; }

    public static void SubscribeNode(NodeAction handler) { nodeHandlers += handler; }

    public static void UnsubscribeNode(NodeAction handler) { nodeHandlers -= handler; }

    public static void SubscribeItem(ItemHandler handler) { itemHandlers += handler; }

    public static void UnsubscribeItem(ItemHandler handler) { itemHandlers -= handler; }

    public static void SubscribeMessage(MessageHandler handler) { messageHandlers += handler; }

    public static void UnsubscribeMessage(MessageHandler handler) { messageHandlers -= handler; }

    public static void SubscribeResult(ResultHandler handler) { resultHandlers += handler; }

    public static void UnsubscribeResult(ResultHandler handler) { resultHandlers -= handler; }

    public static void AddItemHandler(ItemAction handler) { valueStampHandlers += handler; }

    public static void RemoveItemHandler(ItemAction handler) { valueStampHandlers -= handler; }

    public static void AddRefreshHandler(RecordAction handler) { refreshHandlers += handler; }

    public static void RemoveRefreshHandler(RecordAction handler) { refreshHandlers -= handler; }

    public static void SubscribeItemAction(ItemAction2 handler) { itemActionHandlers += handler; }

    public static void UnsubscribeItemAction(ItemAction2 handler) { itemActionHandlers -= handler; }

    public static void SubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers += handler; }

    public static void UnsubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers -= handler; }

    public static void SubscribeSchedule(ScheduleHandler handler) { scheduleHandlers += handler; }

    public static void UnsubscribeSchedule(ScheduleHandler handler) { scheduleHandlers -= handler; }

    public static void SubscribeViewState(ViewStateHandler handler) { viewStateHandlers += handler; }

    public static void UnsubscribeViewState(ViewStateHandler handler) { viewStateHandlers -= handler; }

    public static void AddTotalsHandler(Callback handler) { totalsHandlers += handler; }

    public static void RemoveTotalsHandler(Callback handler) { totalsHandlers -= handler; }

    public static void AddValueChangedHandler(ValueChangedHandler2 handler) { valueChangedHandlers += handler; }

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
    /// Hands each broadcast the server queued for this session to its subscribers. Every batch
    /// moves the data version on, so open lists know they are stale.
    /// </summary>
    public static void DispatchUserData(ScheduleData data)
    {
        if (data == null)
        {
            return;
        }
        foreach (AuditEntry2 entry in data.GetSecondaryAuditEntries() ?? new AuditEntry2[0])
        {
            NextStamp();
            entryHandlers?.Invoke(entry);
        }
        foreach (SortOptions options in data.GetSortOptions() ?? new SortOptions[0])
        {
            NextStamp();
            itemHandlers?.Invoke(options);
        }
        foreach (AuditEntry entry in data.GetAuditEntries() ?? new AuditEntry[0])
        {
            NextStamp();
            nodeHandlers?.Invoke(entry);
        }
        foreach (FlagItem item in data.GetFlagItems() ?? new FlagItem[0])
        {
            NextStamp();
            messageHandlers?.Invoke(item);
        }
        foreach (EnabledOption option in data.GetEnabledOptions() ?? new EnabledOption[0])
        {
            NextStamp();
            refreshHandlers?.Invoke(option);
        }
        foreach (ValidationRule rule in data.GetValidationRules() ?? new ValidationRule[0])
        {
            NextStamp();
            resultHandlers?.Invoke(rule);
        }
        foreach (ValueStamp stamp in data.GetValueStamps() ?? new ValueStamp[0])
        {
            NextStamp();
            valueStampHandlers?.Invoke(stamp);
        }
        foreach (FlagTriple triple in data.GetFlagTriples() ?? new FlagTriple[0])
        {
            NextStamp();
            itemActionHandlers?.Invoke(triple);
        }
        if ((data.GetAuditRecords() ?? new AuditRecord[0]).Length > 0 || (data.GetTimedIdLists() ?? new TimedIdListRecord[0]).Length > 0)
        {
            NextStamp();
        }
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
