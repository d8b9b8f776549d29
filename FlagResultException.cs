/*
 * Carries a single Boolean result in single-item mode, with ResultBase holding the error code and
 * exception.
 */
using System;

internal sealed class FlagResultException : ResultBase
{
    private Boolean _flag;

    /// <summary>
    /// The error path leaves _flag at its default of false, so callers check the error code to tell
    /// a failure from a false result.
    /// </summary>
    public FlagResultException(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {

    }

    public FlagResultException(Boolean exceptionable)
        : base(DatabaseErrorCode.NoError, null)
    {
        _flag = exceptionable;
    }

    public Boolean GetFlag()
    {
        return _flag;
    }

    public override Object GetData()
    {
        return _flag;
    }

    public override Object[] GetParameters()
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
