/*
 * Result object for a delete operation that may carry the deleted item's reference or the name of
 * a record that still refers to it. Each constructor picks the error code: NoError when only a
 * reference is given, DeletedRecordHaveReferenced when a referenced name is given, and the passed
 * code otherwise.
 */
using System;

internal sealed class DeleteReferenceException : ResultBase
{
    private ItemReference reference;
    private string referencedName;

    public DeleteReferenceException(DatabaseErrorCode code, Exception exception) : base(code, exception)
    {
        this.reference = null;
    }

    public DeleteReferenceException(ItemReference reference) : base(DatabaseErrorCode.NoError, null)
    {
        this.reference = reference;
    }

    public DeleteReferenceException(ItemReference reference, DatabaseErrorCode code, Exception exception) : base(code, exception)
    {
        this.reference = reference;
    }

    /// <summary>
    /// Only this constructor sets referencedName; every other constructor leaves it null.
    /// </summary>
    public DeleteReferenceException(string referencedName, Exception exception) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        this.reference = null;
        this.referencedName = referencedName;
    }

    public string GetReferencedName()
    {
        return this.referencedName;
    }

    public ItemReference GetPayload()
    {
        return this.reference;
    }

    public override object GetData()
    {
        return this.reference;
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
        return AccessPermission.ReportGroupDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportGroupDelete;
    }

    /// <summary>
    /// True only for the still-referenced case, whichever constructor supplied that code.
    /// </summary>
    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
