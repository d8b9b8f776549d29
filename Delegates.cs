/*
 * Callback signatures used across the program. All are void except ItemPredicate, which returns a
 * bool test on a node. Several pass positional ints, dates or flags, so a handler depends on
 * argument order rather than on names.
 */
using System;

internal delegate void ItemAction(ValueStamp stamp);

public delegate bool ItemPredicate(NodeBase node);

internal delegate void RecordAction(EnabledOption option);

internal delegate void EntryAction(AuditEntry2 entry);

internal delegate void ColumnLayoutHandler(int first, int second, int third, int fourth, bool firstFlag, bool secondFlag);

internal delegate void ChangeHandler(object sender, GridEventArgs e);

internal delegate void NodeAction(AuditEntry entry);

internal delegate void Callback();

internal delegate void ViewStateHandler(int first, int second, bool firstFlag, bool secondFlag);

internal delegate void ValueChangedHandler2(object source, object value);

internal delegate void ScheduleHandler(int id, DateTime fromDate, DateTime toDate, int? optionalId, bool flag);

internal delegate void DateHandler(int id, DateTime date);

internal delegate void ItemHandler(SortOptions options);

internal delegate void WorkItemHandler(AuditRecord record);
