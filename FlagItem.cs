/// <summary>
/// Change message like AuditEntry2 that also names the record holding the changed one (Id).
/// Written and read field by field by ScheduleState.
/// </summary>
internal sealed class FlagItem : FlagRecordBase
{
    internal int Id;
    internal EventKind Kind;
    internal ActionKind2 Action;
    internal bool IsActive;
    internal int Value;

    /// <summary>
    /// Creates an empty item; ScheduleState fills it.
    /// </summary>
    public FlagItem()
    {
    }

    /// <summary>
    /// Creates the item.
    /// </summary>
    public FlagItem(EventKind kind, ActionKind2 action, bool isActive, int value, int id)
    {
        this.Kind = kind;
        this.Action = action;
        this.IsActive = isActive;
        this.Value = value;
        this.Id = id;
    }

    /// <summary>
    /// Returns the area that changed.
    /// </summary>
    public EventKind GetKind()
    {
        return this.Kind;
    }

    /// <summary>
    /// Returns the flag (set when the receivers are to ignore the item).
    /// </summary>
    public bool GetIsDeleted()
    {
        return this.IsActive;
    }

    /// <summary>
    /// Returns the id of the record that holds the changed one.
    /// </summary>
    public int GetId()
    {
        return this.Id;
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.FlagItem;
    }
}
