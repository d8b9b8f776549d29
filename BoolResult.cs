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
    public override object GetData()
    {
        return this.value;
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
