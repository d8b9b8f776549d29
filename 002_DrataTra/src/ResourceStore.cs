// STAND-IN: the string table behind ResourceStore is not part of this source, and the owner's rule is
// that its texts are neither decoded nor replaced. ResolveString hands back the marker "#" + id, so every
// caller gets a stable, distinct string for each id and nothing more.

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
}
