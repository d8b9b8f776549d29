using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ChildRecords : ResultBase
{
    private ReportColumnInfo[] items;

    public ChildRecords(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ChildRecords(ReportColumnInfo[] items) : base(DatabaseErrorCode.NoError, null)
    {
        this.items = items;
    }

    public ReportColumnInfo[] GetItems()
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
