using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DetailResult2 : ResultBase
{
    private ReportOptions options;

    public DetailResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DetailResult2(ReportOptions options) : base(DatabaseErrorCode.NoError, null)
    {
        this.options = options;
    }

    public ReportOptions GetOptions()
    {
        return this.options;
    }

    public override object GetData()
    {
        return this.options;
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
