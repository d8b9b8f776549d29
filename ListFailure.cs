using System;

/// <summary>
/// Result holding a ReportOptions2 list, or an error. It is exposed as a table view.
/// </summary>
internal sealed class ListFailure : ResultBase
{
    private ReportOptions2[] items;

    public ListFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = null;
    }

    /// <summary>
    /// Success case with code NoError.
    /// </summary>
    public ListFailure(ReportOptions2[] items) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public ListFailure(BudgetRecord[] records, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.items = this.GetItems();
    }

    public ReportOptions2[] GetItems()
    {
        return this.items;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override object GetData()
    {
        return this.items;
    }
}
