using System;

/// <summary>
/// Result of an account group save, holding the group or an error. It reports save and edit
/// permissions rather than internal ones.
/// </summary>
internal sealed class AccountGroupFailure : ResultBase
{
    private EmptyRecord group;

    public AccountGroupFailure(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.group = null;
    }

    /// <summary>
    /// Success case with code NoError.
    /// </summary>
    public AccountGroupFailure(EmptyRecord group) : base(DatabaseErrorCode.NoError, null)
    {
        this.group = group;
    }

    public AccountGroupFailure(EmptyRecord group, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.group = group;
    }

    public EmptyRecord GetGroup()
    {
        return this.group;
    }

    public override object GetData()
    {
        return this.group;
    }

    /// <summary>
    /// A single group has no array form, so this returns null.
    /// </summary>
    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.AccountGroupSave;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.AccountGroupEdit;
    }
}
