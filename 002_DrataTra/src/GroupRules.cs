/// <summary>
/// Edit entry points of the FMA categories (CategoryNode3) of FmaListForm and ItemSelectorForm2, as the catalog window calls them.
/// The editor dialog they open is not part of this source, so each call edits nothing and
/// answers false (no id), and the catalog stays as it is.
/// </summary>
internal static class GroupRules
{
    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool IsValidCode(int id)
    {
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetNextId(out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetRowId(CategoryNode3 parent, out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryEditGroup(CategoryNode3 group, out int id)
    {
        id = -1;
        return false;
    }
}
