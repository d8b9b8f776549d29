using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class NodeListResult : ResultBase
{
    private HierarchyNode[] payloadValue;

    public NodeListResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public NodeListResult(HierarchyNode[] payloadValue) : base(DatabaseErrorCode.NoError, null)
    {
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Returns the nodes read.
    /// </summary>
    public HierarchyNode[] GetNodes()
    {
        return this.payloadValue;
    }

    public override object GetData()
    {
        return this.payloadValue;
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
