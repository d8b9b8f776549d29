using System;

/// <summary>
/// Error-only result. It never carries content, so both content accessors return null.
/// </summary>
internal sealed class GenericFailure : ResultBase
{
    public GenericFailure(DatabaseErrorCode code, Exception error) : base(code, error)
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
