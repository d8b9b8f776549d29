/*
 * Reports the outcome of a single-row operation without data; the base keeps the error code and
 * exception, and the view is fixed as single under the view permission.
 */
using System;

/// <summary>
/// Single-row result with no payload, under the view permission.
/// </summary>
internal sealed class RowResult : ResultBase
{
    public RowResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
    }

    public RowResult()
        : base(DatabaseErrorCode.NoError, null)
    {
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.FMAView;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAView;
    }

    /// <summary>
    /// Null on success as well.
    /// </summary>
    public override object GetData()
    {
        return null;
    }
}
