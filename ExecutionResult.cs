using System;

/// <summary>
/// Result of inserting a report group (tag): the id of the new group, or the error of the insert.
/// </summary>
internal sealed class ExecutionResult : ResultBase
{
    private TagId owner;

    /// <summary>
    /// A failed insert with its error code and exception.
    /// </summary>
    public ExecutionResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// A successful insert holding the id of the new group.
    /// </summary>
    public ExecutionResult(TagId owner) : base(DatabaseErrorCode.NoError, null)
    {
        this.owner = owner;
    }

    /// <summary>
    /// The id of the inserted group, null on error.
    /// </summary>
    public TagId GetOwner()
    {
        return owner;
    }

    public override object GetData()
    {
        return owner;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.ReportGroupRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportGroupAdd;
    }
}
