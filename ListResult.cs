/*
 * Carries an array of pay directions from a database call, with the error code and exception kept
 * by the base. It reports the array as table data and names the pay direction view permission as
 * both operation and change scope.
 */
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

    /// <summary>
    /// Stores whatever array is given alongside any error code, so data and an error can be
    /// reported together.
    /// </summary>
    public ListResult(PayDirection[] payDirections, DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        this.payDirections = payDirections;
    }

    public PayDirection[] GetPayDirections()
    {
        return payDirections;
    }

    public override object GetData()
    {
        return payDirections;
    }

    /// <summary>
    /// Returns the same array as GetData, so both are null after the error-only constructor; the
    /// array converts to object[] by array covariance.
    /// </summary>
    public override object[] GetParameters()
    {
        return payDirections;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.FMAPayDirectionView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAPayDirectionView;
    }
}
