using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ItemResult : ResultBase
{
    private ColumnSpec item;

    public ItemResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ItemResult(ColumnSpec item) : base(DatabaseErrorCode.NoError, null)
    {
        this.item = item;
    }

    public ColumnSpec GetItem()
    {
        return this.item;
    }

    public override object GetData()
    {
        return this.item;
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
