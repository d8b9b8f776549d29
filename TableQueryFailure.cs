using System;

/// <summary>
/// Result of a table query: either column records or an error code with its exception. It is
/// exposed as a table view.
/// </summary>
internal sealed class TableQueryFailure : ResultBase
{
    private ColumnInfo[] records;

    public TableQueryFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.records = null;
    }

    /// <summary>
    /// Success case. The code is NoError and no exception is stored.
    /// </summary>
    public TableQueryFailure(ColumnInfo[] records) : base(DatabaseErrorCode.NoError, null)
    {
        this.records = records;
    }

    /// <summary>
    /// Records and an error can be kept together, for example a partial result.
    /// </summary>
    public TableQueryFailure(ColumnInfo[] records, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.records = records;
    }

    public ColumnInfo[] GetRecords()
    {
        return this.records;
    }

    public override object GetData()
    {
        return this.records;
    }

    /// <summary>
    /// Returns the same array instance, without copying it.
    /// </summary>
    public override object[] GetParameters()
    {
        return this.records;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.ReportView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportView;
    }
}
