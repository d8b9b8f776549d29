/*
 * Represents an internal error and carries only the error code and exception. It has no data or
 * parameters, uses Single view mode, and reports the Iternal operation with Internal scope.
 */
using System;

internal sealed class InternalErrorException : ResultBase
{
    public InternalErrorException(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
    }

    public override object GetData()
    {
        return null;
    }

    public override object[] GetParameters()
    {
        return null;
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
