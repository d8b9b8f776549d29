using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DeleteResult4 : ResultBase
{
    private DeleteSuccess entry;
    private string message;

    public DeleteResult4(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates the result of a delete refused because other records refer to this one.
    /// </summary>
    public DeleteResult4(string message, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error)
    {
        this.message = message;
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DeleteResult4(DeleteSuccess entry) : base(DatabaseErrorCode.NoError, null)
    {
        this.entry = entry;
    }

    public DeleteSuccess GetEntry()
    {
        return this.entry;
    }

    public string GetMessage()
    {
        return this.message;
    }

    public override object GetData()
    {
        return this.entry;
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
