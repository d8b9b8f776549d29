// STAND-IN: the string table behind ResourceStore is not part of this source, and the owner's rule is
// that its texts are neither decoded nor replaced. ResolveString hands back the marker "#" + id, so every
// caller gets a stable, distinct string for each id and nothing more. File-dialog filters get the same
// marker with an all-files pattern (ResolveFilter).

/// <summary>
/// Stand-in for the hidden string table: each id resolves to its own marker text.
/// </summary>
internal static class ResourceStore
{
    /// <summary>
    /// Returns the marker of the given string id, "#" followed by the id.
    /// </summary>
    public static string ResolveString(int id)
    {
        return "#" + id;
    }

    /// <summary>
    /// Returns a file-dialog filter for a hidden filter string: the marker as its description and all
    /// files as its pattern, since a file dialog refuses a filter without a pattern.
    /// </summary>
    public static string ResolveFilter(int id)
    {
        return ResourceStore.ResolveString(id) + "|*.*";
    }
}
