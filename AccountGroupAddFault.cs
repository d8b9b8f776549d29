/*
 * Wraps the result of an account group insert request as a ResultBase. It holds an error code with
 * its exception, a RowIndex payload reported as NoError, or both. The overrides identify it as
 * AccountGroupRequestInsert in Single view mode, scoped to AccountGroupAdd, with no parameters.
 */
using System;

internal sealed class AccountGroupAddFault : ResultBase
{
    private RowIndex payload;

    /// <summary>
    /// Error-only form: the payload stays null, so GetPayload and GetData return null.
    /// </summary>
    public AccountGroupAddFault(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = null;
    }

    public AccountGroupAddFault(RowIndex payload) : base(DatabaseErrorCode.NoError, null)
    {
        this.payload = payload;
    }

    public AccountGroupAddFault(RowIndex payload, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = payload;
    }

    public RowIndex GetPayload()
    {
        return this.payload;
    }

    public override object GetData()
    {
        return this.payload;
    }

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
        return AccessPermission.AccountGroupRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.AccountGroupAdd;
    }
}
