/*
 * Wraps the outcome of a listing query: an error code and exception from ResultBase plus the
 * Listing array, reported as a table view under the FRCView permission and scope.
 */
using System;

/// <summary>
/// 列表查看结果
/// </summary>
internal sealed class ItemsResult3 : ResultBase
{
    private Listing[] m__objItems;

    public ItemsResult3(DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        // Error-only results carry no items, so GetItems, GetData and GetParameters all return
        // null.
        m__objItems = null;
    }

    public ItemsResult3(Listing[] _objItems)
        : base(DatabaseErrorCode.NoError, null)
    {
        m__objItems = _objItems;
    }

    public ItemsResult3(Listing[] _objItems, DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        m__objItems = _objItems;
    }

    public Listing[] GetItems() { return m__objItems; }

    // 区块 CS 中的访问器方法

    public override object GetData() { return m__objItems; }

    /// <summary>
    /// The Listing array converts to object[] by array covariance, so callers get the same array
    /// instance, not a copy.
    /// </summary>
    public override object[] GetParameters() { return m__objItems; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Table; }

    public override AccessPermission GetOperation() { return AccessPermission.FRCView; }

    public override PermissionTarget GetChangeScope() { return PermissionTarget.FRCView; }
}
