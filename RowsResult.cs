using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class RowsResult : ResultBase
{
    private CodedLabel[] rows;

    public RowsResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public RowsResult(CodedLabel[] rows) : base(DatabaseErrorCode.NoError, null)
    {
        this.rows = rows;
    }

    public CodedLabel[] GetRows()
    {
        return this.rows;
    }

    public override object GetData()
    {
        return this.rows;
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
