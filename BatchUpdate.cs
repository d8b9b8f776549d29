using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class BatchUpdate : ResultBase
{
    private DimensionGroup group;

    public BatchUpdate(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public BatchUpdate(DimensionGroup group) : base(DatabaseErrorCode.NoError, null)
    {
        this.group = group;
    }

    public DimensionGroup GetGroup()
    {
        return this.group;
    }

    public override object GetData()
    {
        return this.group;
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
