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

    public override object __n54fb296868dae30559efabf8()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the same array instance, without copying it.
    /// </summary>
    public override object[] GetItemArray()
    {
        return this.items;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetViewInternal()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetInternalState()
    {
        return PermissionTarget.Internal;
    }
}
