/*
 * Carries one item selection from a database call, with the error code and exception kept by the
 * base. It exposes the selection through GetData and GetSelection in single view mode under the
 * data group request insert permission.
 */
using System;

/// <summary>
/// Single-value result holding one selection. Values is always null.
/// </summary>
internal sealed class SelectionResult : ResultBase
{
    private ItemSelection selection;

    /// <summary>
    /// On the error path the selection stays null.
    /// </summary>
    public SelectionResult(DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        selection = null;
    }

    public SelectionResult(ItemSelection selection)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.selection = selection;
    }

    public SelectionResult(ItemSelection selection, DatabaseErrorCode errorCode, Exception exception)
        : base(errorCode, exception)
    {
        this.selection = selection;
    }

    public ItemSelection GetSelection()
    {
        return selection;
    }

    public override object GetData()
    {
        return selection;
    }

    /// <summary>
    /// Returns null rather than wrapping the selection, unlike the list results, which return their
    /// arrays here.
    /// </summary>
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
        return AccessPermission.PaysCSVImportDataGroupRequestInsert;
    }

    /// <summary>
    /// Differs from the operation: the scope names the add member, while the operation names
    /// request insert.
    /// </summary>
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaysCSVImportDataGroupAdd;
    }
}
