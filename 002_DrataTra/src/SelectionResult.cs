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

    public override object Value
    {
        get { return selection; }
    }

    public override object[] Values
    {
        get { return null; }
    }

    public override ViewMode2 ViewKind
    {
        get { return ViewMode2.Single; }
    }

    public override AccessPermission Permission
    {
        get { return AccessPermission.PaysCSVImportDataGroupRequestInsert; }
    }

    public override PermissionTarget Target
    {
        get { return PermissionTarget.PaysCSVImportDataGroupAdd; }
    }
}
