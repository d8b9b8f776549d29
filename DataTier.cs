/// <summary>
/// Grouping level of a report (None, then the six tiers and the catalogs a tier groups by).
/// </summary>
internal enum DataTier
{
    None = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Fifth = 5,
    Sixth = 6,
    Item = 7,
    Contractor = 8,
    Project = 9,
    Manager = 10,
    Region = 11,
    Department = 12,
}
