using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class CreateResult : ResultBase
{
    private CreatedReport contact;

    public CreateResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public CreateResult(CreatedReport contact) : base(DatabaseErrorCode.NoError, null)
    {
        this.contact = contact;
    }

    public CreatedReport GetContact()
    {
        return this.contact;
    }

    public override object GetData()
    {
        return this.contact;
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
