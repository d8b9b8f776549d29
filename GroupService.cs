/// <summary>
/// Edit entry points of the contractor groups (NavigationNode) of ContractorForm and ItemListForm, as the catalog window calls them.
/// Each opens ContractorGroupDialog and answers true (with the group's id) when the group was saved.
/// </summary>
internal static class GroupService
{
    /// <summary>
    /// Opens the group with this id for editing; true when it was saved.
    /// </summary>
    public static bool EditById(int id)
    {
        return ContractorGroupDialog.ShowById(id);
    }

    /// <summary>
    /// Adds a root group; true and its id when it was saved.
    /// </summary>
    public static bool Create(out int id)
    {
        return ContractorGroupDialog.ShowNew(null, out id);
    }

    /// <summary>
    /// Adds a group under parent; true and its id when it was saved.
    /// </summary>
    public static bool CreateIn(NavigationNode parent, out int id)
    {
        return ContractorGroupDialog.ShowNew(parent, out id);
    }

    /// <summary>
    /// Opens the group for editing; true and its id when it was saved.
    /// </summary>
    public static bool Edit(NavigationNode group, out int id)
    {
        id = -1;
        if (!ContractorGroupDialog.ShowById(group.GetId()))
            return false;
        id = group.GetId();
        return true;
    }
}
