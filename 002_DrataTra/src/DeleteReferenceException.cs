using System;

/// <summary>
/// Result carrying an item reference or the name of a record that still has references, used when a
/// delete fails or is refused.
/// </summary>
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
    /// This form always reports DeletedRecordHaveReferenced and leaves the reference null; only the
    /// name is kept.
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

    public override object __n54fb296868dae30559efabf8()
    {
        return this.reference;
    }

    public override object[] GetExtraArgs()
    {
        return null;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperationKind()
    {
        return AccessPermission.ReportGroupDelete;
    }

    public override PermissionTarget GetCategory()
    {
        return PermissionTarget.ReportGroupDelete;
    }

    /// <summary>
    /// True only for the referenced-record code, whichever constructor set it.
    /// </summary>
    public override bool IsReferenceError()
    {
        return this.jtz() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
