using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DestroyResult : ResultBase
{
    private RecordBase record;
    private string message;

    public DestroyResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates the result of a delete refused because other records refer to this one.
    /// </summary>
    public DestroyResult(string message, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error)
    {
        this.message = message;
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DestroyResult(RecordBase record) : base(DatabaseErrorCode.NoError, null)
    {
        this.record = record;
    }

    public RecordBase GetRecord()
    {
        return this.record;
    }

    public string GetReferences()
    {
        return this.message;
    }

    public override object GetData()
    {
        return this.record;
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

    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
