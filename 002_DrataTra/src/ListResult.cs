using System;

/// <summary>
/// Result wrapping pay directions, checked against the pay direction view permission.
/// </summary>
internal sealed class ListResult : ResultBase
{
    private PayDirection[] payDirections;

    /// <summary>
    /// On the error path the array stays null.
    /// </summary>
    public ListResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        payDirections = null;
    }

    public ListResult(PayDirection[] payDirections)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.payDirections = payDirections;
    }

    public ListResult(PayDirection[] payDirections, DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        this.payDirections = payDirections;
    }

    public PayDirection[] GetPayDirections()
    {
        return payDirections;
    }

    public override object Value
    {
        get { return payDirections; }
    }

    public override object[] Values
    {
        get { return payDirections; }
    }

    public override ViewMode2 ViewKind
    {
        get { return ViewMode2.Table; }
    }

    public override AccessPermission Permission
    {
        get { return AccessPermission.FMAPayDirectionView; }
    }

    public override PermissionTarget Target
    {
        get { return PermissionTarget.FMAPayDirectionView; }
    }
}
