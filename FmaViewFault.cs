/*
 * Wraps the result of an FMA view request as a ResultBase carrying an ItemRecord2 array. It may
 * hold an error code with its exception, items reported as NoError, or both. It reports FMAView in
 * Table view mode, and GetItems and GetData return the same array reference.
 */
using System;

internal sealed class FmaViewFault : ResultBase
{
    private ItemRecord2[] items;

    public FmaViewFault(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = null;
    }

    public FmaViewFault(ItemRecord2[] items) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public FmaViewFault(ItemRecord2[] items, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = items;
    }

    public ItemRecord2[] GetItems()
    {
        return this.items;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.FMAView;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAView;
    }

    public override object GetData()
    {
        return this.items;
    }
}
