/// <summary>
/// Edit entry points of the page groups (ReportNode) of PageTreeForm, as the catalog window calls them.
/// Each opens PageGroupEditDialog and answers true (with the id) only when the page group was saved.
/// </summary>
internal static class PageRules
{
    /// <summary>
    /// Opens the page group with this id for editing; true when saved.
    /// </summary>
    public static bool EditById(int id)
    {
        int savedId;
        return PageGroupEditDialog.ShowById(id, out savedId);
    }

    /// <summary>
    /// Creates a top-level page group; true and its id when saved.
    /// </summary>
    public static bool Create(out int id)
    {
        return PageGroupEditDialog.ShowCreate(null, out id);
    }

    /// <summary>
    /// Creates a page group under the parent; true and its id when saved.
    /// </summary>
    public static bool CreateIn(ReportNode parent, out int id)
    {
        return PageGroupEditDialog.ShowCreate(parent, out id);
    }
}
