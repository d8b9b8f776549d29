/*
 * Wraps the result of an account edit request as a ResultBase. It holds an error code with its
 * exception, a ConnectionOptions payload reported as NoError, or both. The overrides identify it
 * as AccountRequestEdit in Single view mode, scoped to AccountEdit, with no parameters.
 */
using System;

internal sealed class AccountEditFault : ResultBase
{
    private ConnectionOptions payload;

    /// <summary>
    /// Error-only form: the payload stays null, so GetPayload and GetData return null.
    /// </summary>
    public AccountEditFault(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = null;
    }

    public AccountEditFault(ConnectionOptions payload) : base(DatabaseErrorCode.NoError, null)
    {
        this.payload = payload;
    }

    public AccountEditFault(ConnectionOptions payload, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = payload;
    }

    public ConnectionOptions GetPayload()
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
        return AccessPermission.AccountRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.AccountEdit;
    }
}
