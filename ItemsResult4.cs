using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ItemsResult4 : ResultBase
{
    private StatusRecord[] statuses;

    public ItemsResult4(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ItemsResult4(StatusRecord[] statuses) : base(DatabaseErrorCode.NoError, null)
    {
        this.statuses = statuses;
    }

    public StatusRecord[] GetStatuses()
    {
        return this.statuses;
    }

    public override object GetData()
    {
        return this.statuses;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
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
