/*
 * A result that carries two Int32 values on success, or an error code and an exception on failure.
 * It has no data object and uses the table view mode. It reports the Iternal operation and the
 * Internal change scope.
 */
using System;

internal sealed class ErrorCodeResponse : ResultBase
{
    /// <summary>
    /// Both values start at -1. The error constructor never sets them, so after it both getters
    /// return -1.
    /// </summary>
    private Int32 _firstValue = -1;
    private Int32 _secondValue = -1;

    public ErrorCodeResponse(DatabaseErrorCode code, Exception exception)
        : base(code, exception)
    {
    }

    public ErrorCodeResponse(Int32 firstValue, Int32 secondValue)
        : base(DatabaseErrorCode.NoError, null)
    {
        _secondValue = secondValue;
        _firstValue = firstValue;
    }

    public Int32 GetSecondValue()
    {
        return _secondValue;
    }

    public Int32 GetFirstValue()
    {
        return _firstValue;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object GetData()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object[] GetParameters()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
