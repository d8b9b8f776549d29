using System;

/// <summary>
/// Error-only result. It never carries content, so both content accessors return null.
/// </summary>
internal sealed class GenericFailure : ResultBase
{
    public GenericFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    public override object __n54fb296868dae30559efabf8()
    {
        return null;
    }

    public override object[] GetNoArray()
    {
        return null;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetViewInternal()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetInternalState()
    {
        return PermissionTarget.Internal;
    }
}
