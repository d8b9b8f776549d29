using System;

/// <summary>
/// Result of a delete. It can carry the deleted entry, an error, or a message explaining that the
/// record is still referenced.
/// </summary>
internal sealed class DeleteFailure : ResultBase
{
    private DefaultWrapper entry;

    private string message;

    public DeleteFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.entry = null;
    }

    public DeleteFailure(DefaultWrapper entry) : base(DatabaseErrorCode.NoError, null)
    {
        this.entry = entry;
    }

    public DeleteFailure(DefaultWrapper entry, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.entry = entry;
    }

    /// <summary>
    /// This constructor always sets the code to DeletedRecordHaveReferenced, which is what
    /// IsExpectedError checks.
    /// </summary>
    public DeleteFailure(string message, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error)
    {
        this.entry = null;
        this.message = message;
    }

    public string GetMessage()
    {
        return this.message;
    }

    public DefaultWrapper GetEntry()
    {
        return this.entry;
    }

    public override object GetData()
    {
        return this.entry;
    }

    /// <summary>
    /// A single entry has no array form, so this returns null.
    /// </summary>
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

    /// <summary>
    /// True only when the stored code is DeletedRecordHaveReferenced.
    /// </summary>
    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
