/// <summary>
/// Edit entry points of the project groups (TreeNode2) of ProjectBrowserForm and SelectionGridForm, as the catalog window calls them.
/// The editor dialog they open is not part of this source, so each call edits nothing and
/// answers false (no id), and the catalog stays as it is.
/// </summary>
internal static class SelectionRules
{
    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool CanSelectId(int id)
    {
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetDefaultId(out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryGetNodeId(TreeNode2 parent, out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool TryEditNode(TreeNode2 node, out int id)
    {
        id = -1;
        return false;
    }
}
