/// <summary>
/// Edit entry points of the account folders (Folder) of ItemBrowserForm and ItemSelectionForm, as the catalog window calls them.
/// The editor dialog they open is not part of this source, so each call edits nothing and
/// answers false (no id), and the catalog stays as it is.
/// </summary>
internal static class FolderRules
{
    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool ShowExisting(int id)
    {
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool ShowNew(out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool ShowCreate(Folder parent, out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool ShowEdit(Folder folder, out int id)
    {
        id = -1;
        return false;
    }
}
