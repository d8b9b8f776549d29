/// <summary>
/// Edit entry points of the account folders (Folder) of ItemBrowserForm and ItemSelectionForm, as the catalog window calls them.
/// Each opens FolderEditDialog and answers true (with the id) only when the folder was saved.
/// </summary>
internal static class FolderRules
{
    /// <summary>
    /// Opens the folder with this id for editing; true when saved.
    /// </summary>
    public static bool ShowExisting(int id)
    {
        int savedId;
        return FolderEditDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates a top-level folder; true and its id when saved.
    /// </summary>
    public static bool ShowNew(out int id)
    {
        return FolderEditDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates a folder under the parent; true and its id when saved.
    /// </summary>
    public static bool ShowCreate(Folder parent, out int id)
    {
        return FolderEditDialog.ShowCreate(parent, out id);
    }

    /// <summary>
    /// Edits the folder; true and its id when saved.
    /// </summary>
    public static bool ShowEdit(Folder folder, out int id)
    {
        return FolderEditDialog.ShowById(folder.GetId(), out id);
    }
}
