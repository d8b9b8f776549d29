/// <summary>
/// Edit entry points of the FMA accounts (TableDefinition3) of FmaListForm, as the catalog window calls them.
/// Each opens FmaAccountEditDialog and answers true (with the id) only when the account was saved.
/// </summary>
internal static class RecordRules
{
    /// <summary>
    /// Opens the account with this id for editing; true when saved.
    /// </summary>
    public static bool CanSelect(int id)
    {
        int savedId;
        return FmaAccountEditDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates an account outside any category; true and its id when saved.
    /// </summary>
    public static bool TryGetSelectedId(out int id)
    {
        return FmaAccountEditDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates an account in the category; true and its id when saved.
    /// </summary>
    public static bool TryGetId(CategoryNode3 group, out int id)
    {
        return FmaAccountEditDialog.ShowCreate(group, out id);
    }

    /// <summary>
    /// Edits the account; true and its id when saved.
    /// </summary>
    public static bool TryEditRecord(TableDefinition3 record, out int id)
    {
        return FmaAccountEditDialog.ShowById(record.GetId(), out id);
    }
}
