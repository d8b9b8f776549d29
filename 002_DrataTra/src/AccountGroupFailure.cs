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

    public override object __n54fb296868dae30559efabf8()
    {
        return this.group;
    }

    /// <summary>
    /// A single group has no array form, so this returns null.
    /// </summary>
    public override object[] GetGroupArray()
    {
        return null;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetViewSave()
    {
        return AccessPermission.AccountGroupSave;
    }

    public override PermissionTarget GetEditState()
    {
        return PermissionTarget.AccountGroupEdit;
    }
}
