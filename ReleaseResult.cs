/*
 * Reports only the outcome of an operation: the base keeps the error code and exception, while
 * GetData returns null on both paths, and the view mode and permission are fixed as table and
 * internal.
 */
using System;

/// <summary>
/// Result with no payload, reported as table view under internal permission.
/// </summary>
internal sealed class ReleaseResult : ResultBase
{
    public ReleaseResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
    }

    public ReleaseResult()
        : base(DatabaseErrorCode.NoError, null)
    {
    }

    public override object GetData()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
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
