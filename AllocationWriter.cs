using System.Collections.Generic;

/// <summary>
/// Lists the records that the server reports as blocking a change to a budget period.
/// </summary>
internal static class AllocationWriter
{
    /// <summary>
    /// Shows one line per record (title, subtitle, caption and its index range) under the period's
    /// label and year; ordered sorts the records by their start index first.
    /// </summary>
    public static void ShowRecords(ItemKey[] records, RowKey period, bool ordered)
    {
        List<ItemKey> list = new List<ItemKey>(records);
        if (ordered)
            list.Sort((a, b) => a.GetStartIndex().CompareTo(b.GetStartIndex()));
        List<string> lines = new List<string>(list.Count + 1);
        lines.Add((period.GetLabel() + " " + period.GetItemId()).Trim());
        foreach (ItemKey record in list)
        {
            lines.Add(string.Join(" ", new string[] { record.GetTitle(), record.GetSubtitle(), record.GetCaption() }).Trim()
                + " (" + record.GetStartIndex() + "-" + record.GetEndIndex() + ")");
        }
        ItemListDialog2.ShowItems(lines);
    }
}
