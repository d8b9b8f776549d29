using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class FilterResult : ResultBase
{
    private bool items;
    private ItemKey[] keys;

    public FilterResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public FilterResult(bool items, ItemKey[] keys) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
        this.keys = keys;
    }

    public bool HasItems()
    {
        return this.items;
    }

    public ItemKey[] GetKeys()
    {
        return this.keys;
    }

    public override object GetData()
    {
        return this.items;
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
