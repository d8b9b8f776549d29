using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class SummaryUpdateResult : ResultBase
{
    private SpacerItem item;

    public SummaryUpdateResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public SummaryUpdateResult(SpacerItem item) : base(DatabaseErrorCode.NoError, null)
    {
        this.item = item;
    }

    public SpacerItem GetItem()
    {
        return this.item;
    }

    public override object GetData()
    {
        return this.item;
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
