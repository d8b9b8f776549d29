using System;

/// <summary>
/// The event hub for the server's broadcasts: subscriptions by delegate type, fed by the polling
/// of the session's queue.
/// </summary>
internal static partial class AppContext
{
    private static EntryAction entryHandlers;
    private static NodeAction nodeHandlers;
    private static ItemHandler itemHandlers;
    private static MessageHandler messageHandlers;
    private static ResultHandler resultHandlers;
    private static ItemAction valueStampHandlers;
    private static RecordAction refreshHandlers;
    private static ItemAction2 itemActionHandlers;

    /// <summary>
    /// Adds a handler to the EntryAction event.
    /// </summary>
    public static void AddEntryHandler(EntryAction handler) { entryHandlers += handler; }

    /// <summary>
    /// Removes a handler from the EntryAction event.
    /// </summary>
    public static void RemoveEntryHandler(EntryAction handler) { entryHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the NodeAction event.
    /// </summary>
    public static void SubscribeNode(NodeAction handler) { nodeHandlers += handler; }

    /// <summary>
    /// Removes a handler from the NodeAction event.
    /// </summary>
    public static void UnsubscribeNode(NodeAction handler) { nodeHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ItemHandler event.
    /// </summary>
    public static void SubscribeItem(ItemHandler handler) { itemHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ItemHandler event.
    /// </summary>
    public static void UnsubscribeItem(ItemHandler handler) { itemHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the MessageHandler event.
    /// </summary>
    public static void SubscribeMessage(MessageHandler handler) { messageHandlers += handler; }

    /// <summary>
    /// Removes a handler from the MessageHandler event.
    /// </summary>
    public static void UnsubscribeMessage(MessageHandler handler) { messageHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ResultHandler event.
    /// </summary>
    public static void SubscribeResult(ResultHandler handler) { resultHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ResultHandler event.
    /// </summary>
    public static void UnsubscribeResult(ResultHandler handler) { resultHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ItemAction event.
    /// </summary>
    public static void AddItemHandler(ItemAction handler) { valueStampHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ItemAction event.
    /// </summary>
    public static void RemoveItemHandler(ItemAction handler) { valueStampHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the RecordAction event.
    /// </summary>
    public static void AddRefreshHandler(RecordAction handler) { refreshHandlers += handler; }

    /// <summary>
    /// Removes a handler from the RecordAction event.
    /// </summary>
    public static void RemoveRefreshHandler(RecordAction handler) { refreshHandlers -= handler; }

    /// <summary>
    /// Adds a handler to the ItemAction2 event.
    /// </summary>
    public static void SubscribeItemAction(ItemAction2 handler) { itemActionHandlers += handler; }

    /// <summary>
    /// Removes a handler from the ItemAction2 event.
    /// </summary>
    public static void UnsubscribeItemAction(ItemAction2 handler) { itemActionHandlers -= handler; }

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
}
