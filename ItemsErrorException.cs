/*
 * Holds a result made of an array of PaymentSummary rows next to the inherited error code and
 * exception, reporting a table view and fixed view permissions. GetData returns the same array as
 * GetItems, and it is null when only an error was given.
 */
using System;

internal sealed class ItemsErrorException : ResultBase
{
    private PaymentSummary[] items;

    public ItemsErrorException(DatabaseErrorCode code, Exception error)
        : base(code, error)
    {
        items = null;
    }

    public ItemsErrorException(PaymentSummary[] items)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public ItemsErrorException(PaymentSummary[] items, DatabaseErrorCode code, Exception error)
        : base(code, error)
    {
        this.items = items;
    }

    public PaymentSummary[] GetItems()
    {
        return items;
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
        return items;
    }
}
