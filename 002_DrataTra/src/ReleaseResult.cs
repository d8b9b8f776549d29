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

    public override object Value
    {
        get { return null; }
    }

    public override ViewMode2 ViewKind
    {
        get { return ViewMode2.Table; }
    }

    public override AccessPermission Permission
    {
        get { return AccessPermission.Iternal; }
    }

    public override PermissionTarget Target
    {
        get { return PermissionTarget.Internal; }
    }
}
