using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class TagUpdateResult2 : ResultBase
{
    private EmptyRequest2 result;

    public TagUpdateResult2(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public TagUpdateResult2(EmptyRequest2 result) : base(DatabaseErrorCode.NoError, null)
    {
        this.result = result;
    }

    public EmptyRequest2 GetResult()
    {
        return this.result;
    }

    public override object GetData()
    {
        return this.result;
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
