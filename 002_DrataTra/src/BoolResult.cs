using System;

/// <summary>
/// Boolean outcome of a database action. In the error case the value stays false by default.
/// </summary>
internal sealed class BoolResult : ResultBase
{
    private bool value;

    public BoolResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    public BoolResult(bool value) : base(DatabaseErrorCode.NoError, null)
    {
        this.value = value;
    }

    public bool GetValue()
    {
        return this.value;
    }

    /// <summary>
    /// The bool is boxed on each call.
    /// </summary>
    public override object __n54fb296868dae30559efabf8()
    {
        return this.value;
    }

    public override object[] GetValueArray()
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
