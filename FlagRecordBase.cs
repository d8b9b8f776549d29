/// <summary>
/// Base of the change messages RecordService broadcasts to the sessions and ScheduleData carries to
/// the clients; the record kind tells which ScheduleData array a message belongs to.
/// </summary>
internal abstract class FlagRecordBase
{
    /// <summary>
    /// Returns the kind of this message.
    /// </summary>
    public abstract RecordKind GetRecordKind();
}
