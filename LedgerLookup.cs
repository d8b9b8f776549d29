/// <summary>
/// Picks the key of a ledger (listing) summary window: a listing from the listing catalog, then
/// its period, a year alone for an ad hoc (yearly) ledger or a month and year otherwise.
/// </summary>
internal static class LedgerLookup
{
    /// <summary>
    /// Null when any step is cancelled. fullYear asks for the year only and marks the key
    /// partial. planned tells which view the key opens (the plain or the Alt ledger); both
    /// are picked the same way.
    /// </summary>
    public static CacheKey SelectLedger(bool fullYear, bool planned)
    {
        bool accepted;
        Listing listing = TemplatePickerForm.SelectItem(null, null, out accepted);
        if (!accepted || listing == null)
            return null;
        CacheKey key = new CacheKey();
        key.SetKey(listing);
        key.SetPartial(fullYear);
        if (fullYear)
        {
            int? year = NumberPickerDialog.ShowValueDialog();
            if (!year.HasValue)
                return null;
            key.SetPartition(year.Value);
            key.SetRevision(0);
            key.SetLabel(string.Empty);
            return key;
        }
        RowKey period = RecordLookup.SelectRecord(false);
        if (period == null)
            return null;
        key.SetPartition(period.GetItemId());
        key.SetRevision(period.GetVersion());
        key.SetLabel(period.GetLabel());
        return key;
    }
}
