using System;

/// <summary>
/// Change message about a dated document or record: its number, its dates and three flags. Written
/// and read field by field by ScheduleState.
/// </summary>
internal class AuditEntry : FlagRecordBase
{
    internal int Number;
    internal DateTime FromDate;
    internal bool HasFrom;
    internal bool HasTo;
    internal DateTime ToDate;
    internal bool IsClosed;

    /// <summary>
    /// Creates an empty entry; ScheduleState fills it.
    /// </summary>
    public AuditEntry()
    {
    }

    /// <summary>
    /// Creates the entry.
    /// </summary>
    public AuditEntry(int number, DateTime fromDate, bool hasFrom, bool hasTo, bool isClosed, DateTime toDate)
    {
        this.Number = number;
        this.FromDate = fromDate;
        this.HasFrom = hasFrom;
        this.HasTo = hasTo;
        this.IsClosed = isClosed;
        this.ToDate = toDate;
    }

    /// <summary>
    /// Returns the number of the record the entry is about.
    /// </summary>
    public int GetAccountId()
    {
        return this.Number;
    }

    /// <summary>
    /// Returns the start date.
    /// </summary>
    public DateTime GetStartDate()
    {
        return this.FromDate;
    }

    /// <summary>
    /// Returns the end date.
    /// </summary>
    public DateTime GetEndDate()
    {
        return this.ToDate;
    }

    /// <summary>
    /// Returns the first flag (set when the receivers are to ignore the entry).
    /// </summary>
    public bool GetIsDeleted()
    {
        return this.HasFrom;
    }

    /// <summary>
    /// Returns the last flag (set when the document is posted).
    /// </summary>
    public bool GetIsPosted()
    {
        return this.IsClosed;
    }

    public override RecordKind GetRecordKind()
    {
        return RecordKind.AuditEntry;
    }
}
