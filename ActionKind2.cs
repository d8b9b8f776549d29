/// <summary>
/// What happened to a record in a broadcast entry (AuditEntry2, FlagItem ...); sent as Int32.
/// </summary>
internal enum ActionKind2
{
    Update = 0,
    Insert = 1,
    Delete = 2,
    Add = 3,
    Edit = 4,
    Read = 5,
    Changed = 6,
    View = 7,
    Added = 8,
    Removed = 9,
    Change = 10,
    Create = 11,
    Succeeded = 12,
    Deleted = 13,
    Modified = 14,
}
