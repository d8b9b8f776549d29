using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ListResult3 : ResultBase
{
    private ExtendedRecord2[] records;

    public ListResult3(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ListResult3(ExtendedRecord2[] records) : base(DatabaseErrorCode.NoError, null)
    {
        this.records = records;
    }

    public ExtendedRecord2[] GetRecords()
    {
        return this.records;
    }

    public override object GetData()
    {
        return this.records;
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
