/// <summary>
/// Timed record that carries a list of IDs.
/// </summary>
internal sealed class TimedIdListRecord : AuditEntry
{
    /// <summary>
    /// The IDs.
    /// </summary>
    internal int[] Ids;

    /// <summary>
    /// Initializes a new instance of the <see cref="TimedIdListRecord"/> class.
    /// </summary>
    public TimedIdListRecord()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TimedIdListRecord"/> class.
    /// </summary>
    /// <param name="id">The ID.</param>
    /// <param name="since">The start timestamp.</param>
    /// <param name="firstFlag">The first flag.</param>
    /// <param name="secondFlag">The second flag.</param>
    /// <param name="thirdFlag">The third flag.</param>
    /// <param name="now">The current timestamp.</param>
    /// <param name="ids">The IDs.</param>
    public TimedIdListRecord(int id, System.DateTime since, bool firstFlag, bool secondFlag, bool thirdFlag, System.DateTime now, int[] ids)
    : base(id, since, firstFlag, secondFlag, thirdFlag, now)
    {
        // The array is stored as passed in, so later changes made by the caller will be visible
        // through GetIds.
        this.Ids = ids;
    }

    /// <summary>
    /// Returns the IDs.
    /// </summary>
    /// <returns>Returns the IDs.</returns>
    public int[] GetIds()
    {
        return this.Ids;
    }

    /// <summary>
    /// Returns the record kind.
    /// </summary>
    /// <returns>Returns an instance of RecordKind.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override RecordKind GetRecordKind()
    {
        // The record kind lets consumers of AuditEntry tell this ID-list variant apart from the
        // others.
        return RecordKind.IdList;
    }
}
