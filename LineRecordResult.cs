using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class LineRecordResult : ResultBase
{
    private int? linkedId;
    private int? parentId;

    public LineRecordResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public LineRecordResult(int? linkedId, int? parentId) : base(DatabaseErrorCode.NoError, null)
    {
        this.linkedId = linkedId;
        this.parentId = parentId;
    }

    public int? GetLinkedId()
    {
        return this.linkedId;
    }

    public int? GetParentId()
    {
        return this.parentId;
    }

    public override object GetData()
    {
        return this.linkedId;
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
