using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class CloseResult : ResultBase
{

    public CloseResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result without data.
    /// </summary>
    public CloseResult() : base(DatabaseErrorCode.NoError, null)
    {
    }

    public override object GetData()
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
