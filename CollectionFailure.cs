using System;

/// <summary>
/// Result holding AppointmentRecord items, or an error. It is exposed as a table view.
/// </summary>
internal sealed class CollectionFailure : ResultBase
{
    private AppointmentRecord[] items;

    public CollectionFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = null;
    }

    /// <summary>
    /// Success case with code NoError.
    /// </summary>
    public CollectionFailure(AppointmentRecord[] items) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public CollectionFailure(AppointmentRecord[] items, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = items;
    }

    public AppointmentRecord[] GetItems()
    {
        return this.items;
    }

    public override object GetData()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the same array instance, without copying it.
    /// </summary>
    public override object[] GetParameters()
    {
        return this.items;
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
