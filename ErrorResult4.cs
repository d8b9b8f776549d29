using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ErrorResult4 : ResultBase
{
    private DefaultBlob detail;

    public ErrorResult4(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ErrorResult4(DefaultBlob detail) : base(DatabaseErrorCode.NoError, null)
    {
        this.detail = detail;
    }

    public DefaultBlob GetDetail()
    {
        return this.detail;
    }

    public override object GetData()
    {
        return this.detail;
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
