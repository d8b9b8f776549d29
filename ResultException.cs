/*
 * Result for a delete operation that carries an ErrorInfo alongside the base error code and
 * exception. It reports single view mode, delete permission and delete scope, returns no
 * parameters, and returns the ErrorInfo as its data.
 */
using System;

/// <summary>
/// Результат операции удаления
/// </summary>
internal sealed class ResultException : ResultBase
{
    private ErrorInfo errorInfo;

    public ResultException(DatabaseErrorCode code, Exception exception) : base(code, exception)
    {
        errorInfo = null;
    }

    /// <summary>
    /// This form takes only the info and records NoError with no exception.
    /// </summary>
    public ResultException(ErrorInfo info) : base(DatabaseErrorCode.NoError, null)
    {
        errorInfo = info;
    }

    public ResultException(ErrorInfo info, DatabaseErrorCode code, Exception exception) : base(code, exception)
    {
        errorInfo = info;
    }

    public ErrorInfo GetResult()
    {
        return errorInfo;
    }

    public override object GetData()
    {
        return errorInfo;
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
        return AccessPermission.FMADelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMADelete;
    }

    // Удаляемая запись имеет ссылки
    public override bool IsExpectedError()
    {
        // Only the referenced-record code counts as expected; every other code, NoError included,
        // returns false.
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
