/// <summary>
/// Edit entry points of the FMA accounts (TableDefinition3) of FmaListForm, as the catalog window calls them.
/// The editor dialog they open is not part of this source, so each call edits nothing and
/// answers false (no id), and the catalog stays as it is.
/// </summary>
internal static class RecordRules
{
    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool CanSelect(int id)
    {
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetSelectedId(out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetId(CategoryNode3 group, out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryEditRecord(TableDefinition3 record, out int id)
    {
        id = -1;
        return false;
    }
}
