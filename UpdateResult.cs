using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class UpdateResult : ResultBase
{
    private EmptyContext context;

    public UpdateResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public UpdateResult(EmptyContext context) : base(DatabaseErrorCode.NoError, null)
    {
        this.context = context;
    }

    public EmptyContext GetContext()
    {
        return this.context;
    }

    public override object GetData()
    {
        return this.context;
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
