/*
 * Carries the outcome of a delete: the deleted DefaultRecord on success, or an error code with an
 * exception, and a reference key when a reference blocks the delete. The constructor without an
 * error code records NoError. Every instance reports Single view mode and the
 * FMAPayDirectionDelete operation and change scope.
 */
using System;

internal sealed class DeletedRecordException : ResultBase
{
    /// <summary>
    /// This field stays null in the error-only and reference-key constructors, so GetRecord and
    /// GetData return null in those cases.
    /// </summary>
    private DefaultRecord record;
    /// <summary>
    /// Only the reference-key constructor sets this field; in the other constructors it stays null.
    /// </summary>
    private string referenceKey;

    public DeletedRecordException(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.record = null;
    }

    public DeletedRecordException(DefaultRecord record) : base(DatabaseErrorCode.NoError, null)
    {
        this.record = record;
    }

    public DeletedRecordException(DefaultRecord record, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.record = record;
    }

    /// <summary>
    /// Used when the delete is blocked by a reference. The error code is fixed to
    /// DeletedRecordHaveReferenced, which IsExpectedError tests.
    /// </summary>
    public DeletedRecordException(string referenceKey, Exception exception) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        this.record = null;
        this.referenceKey = referenceKey;
    }

    public string GetReferenceKey()
    {
        return this.referenceKey;
    }

    public DefaultRecord GetRecord()
    {
        return this.record;
    }

    public override object GetData()
    {
        return this.record;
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
        return AccessPermission.FMAPayDirectionDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAPayDirectionDelete;
    }

    /// <summary>
    /// Any other code, including NoError, counts as unexpected.
    /// </summary>
    public override bool IsExpectedError()
    {
        return (this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced);
    }
}
