using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DetailResult : ResultBase
{
    private ReportFilter filter;

    public DetailResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DetailResult(ReportFilter filter) : base(DatabaseErrorCode.NoError, null)
    {
        this.filter = filter;
    }

    public ReportFilter GetFilter()
    {
        return this.filter;
    }

    public override object GetData()
    {
        return this.filter;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
