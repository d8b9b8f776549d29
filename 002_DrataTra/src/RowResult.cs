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

    public override AccessPermission Permission
    {
        get { return AccessPermission.FMAView; }
    }

    public override ViewMode2 ViewKind
    {
        get { return ViewMode2.Single; }
    }

    public override PermissionTarget Target
    {
        get { return PermissionTarget.FMAView; }
    }

    public override object Value
    {
        get { return null; }
    }
}
