using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class CsvImportFault : ResultBase
{
    private IdRequest request;

    public CsvImportFault(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public CsvImportFault(IdRequest request) : base(DatabaseErrorCode.NoError, null)
    {
        this.request = request;
    }

    public IdRequest GetRequest()
    {
        return this.request;
    }

    public override object GetData()
    {
        return this.request;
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
