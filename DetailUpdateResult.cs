using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DetailUpdateResult : ResultBase
{
    private Holder holder;

    public DetailUpdateResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DetailUpdateResult(Holder holder) : base(DatabaseErrorCode.NoError, null)
    {
        this.holder = holder;
    }

    public Holder GetHolder()
    {
        return this.holder;
    }

    public override object GetData()
    {
        return this.holder;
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
