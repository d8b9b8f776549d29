/// <summary>
/// Edit entry points of the FMA categories (CategoryNode3) of FmaListForm and ItemSelectorForm2, as the catalog window calls them.
/// Each opens CategoryEditDialog and answers true (with the id) only when the category was saved.
/// </summary>
internal static class GroupRules
{
    /// <summary>
    /// Opens the category with this id for editing; true when saved.
    /// </summary>
    public static bool IsValidCode(int id)
    {
        int savedId;
        return CategoryEditDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates a top-level category; true and its id when saved.
    /// </summary>
    public static bool TryGetNextId(out int id)
    {
        return CategoryEditDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates a category under the parent; true and its id when saved.
    /// </summary>
    public static bool TryGetRowId(CategoryNode3 parent, out int id)
    {
        return CategoryEditDialog.ShowCreate(parent, out id);
    }

    /// <summary>
    /// Edits the category; true and its id when saved.
    /// </summary>
    public static bool TryEditGroup(CategoryNode3 group, out int id)
    {
        return CategoryEditDialog.ShowById(group.GetId(), out id);
    }
}
