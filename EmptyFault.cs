/*
 * Result type that carries no data or parameters and reports a single-record view with the
 * internal operation and change scope. The parameterless constructor marks success with NoError
 * and no exception.
 */
using System;

internal sealed class EmptyFault : ResultBase
{
    public EmptyFault(DatabaseErrorCode k, Exception e)
    : base(k, e)
    {
    }

    public EmptyFault()
    : base(DatabaseErrorCode.NoError, null)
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
