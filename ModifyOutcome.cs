using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ModifyOutcome : ResultBase
{
    private EmptyBody body;

    public ModifyOutcome(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ModifyOutcome(EmptyBody body) : base(DatabaseErrorCode.NoError, null)
    {
        this.body = body;
    }

    public EmptyBody GetBody()
    {
        return this.body;
    }

    public override object GetData()
    {
        return this.body;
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
