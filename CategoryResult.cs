using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class CategoryResult : ResultBase
{
    private ReportNode[] nodes;

    public CategoryResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public CategoryResult(ReportNode[] nodes) : base(DatabaseErrorCode.NoError, null)
    {
        this.nodes = nodes;
    }

    public ReportNode[] GetNodes()
    {
        return this.nodes;
    }

    public override object GetData()
    {
        return this.nodes;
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
