/// <summary>
/// Edit entry points of the payment-register template groups (GroupNode) of TemplatePickerForm and LookupService, as the catalog window calls them.
/// Each opens TemplateGroupDialog and answers true (with the id) only when the group was saved.
/// </summary>
internal static class TemplateGroupRules
{
    /// <summary>
    /// Opens the group with this id for editing; true when saved.
    /// </summary>
    public static bool EditById(int id)
    {
        int savedId;
        return TemplateGroupDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates a top-level group; true and its id when saved.
    /// </summary>
    public static bool Create(out int id)
    {
        return TemplateGroupDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates a group under the parent; true and its id when saved.
    /// </summary>
    public static bool CreateIn(GroupNode parent, out int id)
    {
        return TemplateGroupDialog.ShowCreate(parent, out id);
    }

    /// <summary>
    /// Edits the group; true and its id when saved.
    /// </summary>
    public static bool Edit(GroupNode group, out int id)
    {
        return TemplateGroupDialog.ShowById(group.GetLevel(), out id);
    }
}
