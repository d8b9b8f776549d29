/// <summary>
/// Whether a date range includes or excludes the matching rows.
/// </summary>
internal enum RangeKind
{
    Include = 0,
    Exclude = 1,
}
