/// <summary>
/// Picker over the agreements (ErrorDetail) of a payment register listing and their groups
/// (TreeNode3).
/// </summary>
internal sealed class RecordPicker : LookupPickerForm
{
    private Listing listing;
    private int? direction;

    private RecordPicker(Listing listing) : base(UiText.RecordPickerTitle())
    {
        this.listing = listing;
    }

    protected override bool LoadItems()
    {
        int? listingId = this.listing != null ? this.listing.GetNumber() : (int?)null;
        TableDefinition5 table = DelegateBridge.ConvertLimitedRecordToTableDefinition5(new LimitedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), listingId));
        if (table.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(table.GetDescription());
            Grid.GetRootRows().Clear();
            return false;
        }
        ShowRows(table.GetGroups(), table.GetItems());
        return true;
    }

    protected override string GetRowText(NodeBase node)
    {
        TreeNode3 group = node as TreeNode3;
        return group != null ? group.GetName() : ((ErrorDetail)node).GetCode();
    }

    /// <summary>
    /// Lets the user pick an agreement that passes the filter; confirmed is false when the load
    /// fails or the dialog is cancelled.
    /// </summary>
    public static ErrorDetail Pick(int? selectedId, int? excludedId, out bool confirmed, ItemPredicate filter, Listing listing)
    {
        RecordPicker form = new RecordPicker(listing);
        form.ExcludedId = excludedId;
        return Pick(form, selectedId, filter, out confirmed) as ErrorDetail;
    }

    /// <summary>
    /// Lets the user pick an agreement of the given pay direction (all with null); true with its
    /// id when one was chosen.
    /// </summary>
    public static bool Pick(out int selectedId, Listing listing, int? direction)
    {
        selectedId = -1;
        RecordPicker form = new RecordPicker(listing);
        form.direction = direction;
        bool confirmed;
        ErrorDetail selected = Pick(form, null, new ItemPredicate(form.HasDirection), out confirmed) as ErrorDetail;
        if (!confirmed || selected == null)
        {
            return false;
        }
        selectedId = selected.GetId();
        return true;
    }

    private bool HasDirection(NodeBase node)
    {
        ErrorDetail detail = node as ErrorDetail;
        return detail != null && (!this.direction.HasValue || detail.GetOrdinal() == this.direction.Value);
    }

    /// <summary>
    /// Lets the user pick an agreement group; valid is false when the load fails or the dialog is
    /// cancelled.
    /// </summary>
    public static TreeNode3 Browse(int? selectedId, int? excludedId, out bool valid, Listing listing)
    {
        RecordPicker form = new RecordPicker(listing);
        form.ExcludedId = excludedId;
        return Pick(form, selectedId, new ItemPredicate(IsGroup), out valid) as TreeNode3;
    }

    private static bool IsGroup(NodeBase node)
    {
        return false;
    }
}
