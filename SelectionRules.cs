/// <summary>
/// Edit entry points of the project groups (TreeNode2) of ProjectBrowserForm and SelectionGridForm, as the catalog window calls them.
/// Each opens ProjectGroupDialog and answers true (with the id) only when the group was saved.
/// </summary>
internal static class SelectionRules
{
    /// <summary>
    /// Opens the group with this id for editing; true when saved.
    /// </summary>
    public static bool CanSelectId(int id)
    {
        int savedId;
        return ProjectGroupDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates a top-level group; true and its id when saved.
    /// </summary>
    public static bool TryGetDefaultId(out int id)
    {
        return ProjectGroupDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates a group under the parent; true and its id when saved.
    /// </summary>
    public static bool TryGetNodeId(TreeNode2 parent, out int id)
    {
        return ProjectGroupDialog.ShowCreate(parent, out id);
    }

    /// <summary>
    /// Edits the group; true and its id when saved.
    /// </summary>
    public static bool TryEditNode(TreeNode2 node, out int id)
    {
        return ProjectGroupDialog.ShowById(node.GetId(), out id);
    }
}
