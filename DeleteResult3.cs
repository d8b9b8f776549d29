using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class DeleteResult3 : ResultBase
{
    private DeleteSuccess3 deletedItem;
    private string message;

    public DeleteResult3(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates the result of a delete refused because other records refer to this one.
    /// </summary>
    public DeleteResult3(string message, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error)
    {
        this.message = message;
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public DeleteResult3(DeleteSuccess3 deletedItem) : base(DatabaseErrorCode.NoError, null)
    {
        this.deletedItem = deletedItem;
    }

    public DeleteSuccess3 GetDeletedItem()
    {
        return this.deletedItem;
    }

    public string GetReferenceNote()
    {
        return this.message;
    }

    public override object GetData()
    {
        return this.deletedItem;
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
