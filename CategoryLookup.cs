/// <summary>
/// Picker over the budget categories (ItemDetails) and their page groups.
/// </summary>
internal sealed class CategoryLookup : LookupPickerForm
{
    private CategoryLookup() : base(UiText.CategoryLookupTitle())
    {
    }

    protected override bool LoadItems()
    {
        SchemaTable table = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (table.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(table.GetDescription());
            Grid.GetRootRows().Clear();
            return false;
        }
        ShowRows(table.GetTables(), table.GetColumns());
        return true;
    }

    protected override string GetRowText(NodeBase node)
    {
        ReportNode group = node as ReportNode;
        return group != null ? group.GetName() : ((ItemDetails)node).GetLabel();
    }

    /// <summary>
    /// Lets the user pick a category; accepted is false when the load fails or the dialog is
    /// cancelled.
    /// </summary>
    public static ItemDetails SelectItem(int? selectedId, int? excludedId, out bool accepted)
    {
        CategoryLookup form = new CategoryLookup();
        form.ExcludedId = excludedId;
        return Pick(form, selectedId, null, out accepted) as ItemDetails;
    }
}
