using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class InsertIdResult : ResultBase
{
    private DrataTra.ItemSelection payloadValue;

    public InsertIdResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public InsertIdResult(DrataTra.ItemSelection payloadValue) : base(DatabaseErrorCode.NoError, null)
    {
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Returns the inserted item with its new id.
    /// </summary>
    public DrataTra.ItemSelection GetItem()
    {
        return this.payloadValue;
    }

    public override object GetData()
    {
        return this.payloadValue;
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
}
