/*
 * Pairs an optional array of report rows with a database error code and exception, and reports it
 * as project-view table data.
 */
using System;

internal sealed class RecordListResult : ResultBase
{
    private ReportRow[] records;

    /// <summary>
    /// Error-only form; records stay null.
    /// </summary>
    public RecordListResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        records = null;
    }

    public RecordListResult(ReportRow[] records)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.records = records;
    }

    public RecordListResult(ReportRow[] records, DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        this.records = records;
    }

    public ReportRow[] GetRecords()
    {
        return records;
    }

    public override object GetData()
    {
        return records;
    }

    /// <summary>
    /// Returns the same array as object[] through array covariance. Storing an element that is not
    /// a ReportRow through that reference throws ArrayTypeMismatchException.
    /// </summary>
    public override object[] GetParameters()
    {
        return records;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.ProjectView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectView;
    }
}
