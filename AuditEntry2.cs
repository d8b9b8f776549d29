/// <summary>
/// Change message: which area changed, what happened, a flag and the id of the changed record.
/// Written and read field by field by ScheduleState.
/// </summary>
internal sealed class AuditEntry2 : FlagRecordBase
{
    internal EventKind Kind;
    internal ActionKind2 Action;
    internal bool IsActive;
    internal int Value;

    /// <summary>
    /// Creates an empty entry; ScheduleState fills it.
    /// </summary>
    public AuditEntry2()
    {
    }

    /// <summary>
    /// Creates the entry.
    /// </summary>
    public AuditEntry2(EventKind kind, ActionKind2 action, bool isActive, int value)
    {
        this.Kind = kind;
        this.Action = action;
        this.IsActive = isActive;
        this.Value = value;
    }

    /// <summary>
    /// Returns the area that changed.
    /// </summary>
    public EventKind GetKind()
    {
        return this.Kind;
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.AuditEntry2;
    }
}
