using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class RecordResult3 : ResultBase
{
    private DocumentHeader document;

    public RecordResult3(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public RecordResult3(DocumentHeader document) : base(DatabaseErrorCode.NoError, null)
    {
        this.document = document;
    }

    public DocumentHeader GetDocument()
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
