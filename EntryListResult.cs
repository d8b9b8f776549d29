/*
 * Pairs an optional array of record summaries with a database error code and exception, and
 * reports it to the base as internal-scope table data.
 */
using System;

internal sealed class EntryListResult : ResultBase
{
    private RecordSummary[] summaries;

    /// <summary>
    /// Error-only form. Summaries stay null, so callers of GetSummaries must check for null.
    /// </summary>
    public EntryListResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        summaries = null;
    }

    /// <summary>
    /// Success form: the error code is NoError and no exception is kept.
    /// </summary>
    public EntryListResult(RecordSummary[] summaries)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.summaries = summaries;
    }

    public EntryListResult(RecordSummary[] summaries, DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        this.summaries = summaries;
    }

    public RecordSummary[] GetSummaries()
    {
        return summaries;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override object GetData()
    {
        return summaries;
    }
}
