/// <summary>
/// Edit entry points of the page groups (ReportNode) of PageTreeForm, as the catalog window calls them.
/// The editor dialog they open is not part of this source, so each call edits nothing and
/// answers false (no id), and the catalog stays as it is.
/// </summary>
internal static class PageRules
{
    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool EditById(int id)
    {
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool Create(out int id)
    {
        id = -1;
        return false;
    }

    /// <summary>
    /// No editor: nothing is edited; false.
    /// </summary>
    public static bool CreateIn(ReportNode parent, out int id)
    {
        id = -1;
        return false;
    }
}
