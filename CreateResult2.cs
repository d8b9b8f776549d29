using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class CreateResult2 : ResultBase
{
    private IndexedValue document;

    public CreateResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public CreateResult2(IndexedValue document) : base(DatabaseErrorCode.NoError, null)
    {
        this.document = document;
    }

    public IndexedValue GetDocument()
    {
        return this.document;
    }

    public override object GetData()
    {
        return this.document;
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
