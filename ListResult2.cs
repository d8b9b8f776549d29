using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ListResult2 : ResultBase
{
    private FolderNode[] items;

    public ListResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ListResult2(FolderNode[] items) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public FolderNode[] GetItems()
    {
        return this.items;
    }

    public override object GetData()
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
