/// <summary>
/// Picker over the import/export profiles (document types) and their groups.
/// </summary>
internal sealed class ProfilePicker : LookupPickerForm
{
    private ProfilePicker() : base(UiText.ProfilePickerTitle())
    {
    }

    protected override bool LoadItems()
    {
        TableSchema schema = DelegateBridge.ConvertBinaryPayloadPacketToTableSchema(new BinaryPayloadPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (schema.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(schema.GetDescription());
            Grid.GetRootRows().Clear();
            return false;
        }
        ShowRows(schema.GetRelations(), schema.GetColumns());
        return true;
    }

    protected override string GetRowText(NodeBase node)
    {
        HierarchyNode group = node as HierarchyNode;
        return group != null ? group.GetCode() : ((ValidatedValue)node).GetLabel();
    }

    /// <summary>
    /// Lets the user pick a profile; ok is false when the load fails or the dialog is cancelled.
    /// </summary>
    public static ValidatedValue Pick(int? selectedId, int? excludedId, out bool ok)
    {
        ProfilePicker form = new ProfilePicker();
        form.ExcludedId = excludedId;
        return Pick(form, selectedId, null, out ok) as ValidatedValue;
    }
}
