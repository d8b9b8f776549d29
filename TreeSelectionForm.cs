/// <summary>
/// Picks what a budget window loads: the budget template (page), the listing and the period, a
/// month and year or, for an ad hoc budget, a year alone.
/// </summary>
internal static class TreeSelectionForm
{
    /// <summary>
    /// Null when any step is cancelled.
    /// </summary>
    public static BudgetLoadRequest ShowSelector(bool isMonth)
    {
        bool accepted;
        PageRecord page = BudgetTemplateListForm.SelectTemplate(null, null, out accepted);
        if (!accepted || page == null)
            return null;
        Listing listing = TemplatePickerForm.SelectItem(null, null, out accepted);
        if (!accepted || listing == null)
            return null;
        BudgetLoadRequest request = new BudgetLoadRequest();
        request.SetPage(page);
        request.SetListing(listing);
        request.SetIsCorrection(false);
        request.SetIsAdHoc(!isMonth);
        if (isMonth)
        {
            RowKey period = RecordLookup.SelectRecord(false);
            if (period == null)
                return null;
            request.SetYear(period.GetItemId());
            request.SetMonth(period.GetVersion());
            request.SetTitle(period.GetLabel());
            return request;
        }
        int? year = NumberPickerDialog.ShowValueDialog();
        if (!year.HasValue)
            return null;
        request.SetYear(year.Value);
        request.SetMonth(0);
        request.SetTitle(string.Empty);
        return request;
    }
}
