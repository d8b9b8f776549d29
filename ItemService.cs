/// <summary>
/// Edit entry points of the contractors (AccountChoice) of ContractorForm, as the catalog window calls them.
/// Each opens ContractorDialog and answers true (with the contractor's id) when the contractor was saved.
/// </summary>
internal static class ItemService
{
    /// <summary>
    /// Opens the contractor with this id for editing; true when it was saved.
    /// </summary>
    public static bool EditById(int id)
    {
        return ContractorDialog.ShowById(id);
    }

    /// <summary>
    /// Adds an ungrouped contractor; true and its id when it was saved.
    /// </summary>
    public static bool Create(out int id)
    {
        return ContractorDialog.ShowNew(null, out id);
    }

    /// <summary>
    /// Adds a contractor to group; true and its id when it was saved.
    /// </summary>
    public static bool CreateIn(NavigationNode group, out int id)
    {
        return ContractorDialog.ShowNew(group, out id);
    }

    /// <summary>
    /// Opens the contractor for editing; true and its id when it was saved.
    /// </summary>
    public static bool Edit(AccountChoice item, out int id)
    {
        id = -1;
        if (!ContractorDialog.ShowById(item.GetId()))
            return false;
        id = item.GetId();
        return true;
    }
}
