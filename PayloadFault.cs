/*
 * Result object that carries a ConnectionScope as its data and reports a table view with the
 * internal operation and change scope. The scope constructor marks success with NoError, while the
 * error constructor leaves the scope null.
 */
using System;

internal sealed class PayloadFault : ResultBase
{
    private ConnectionScope scope;

    public PayloadFault(DatabaseErrorCode k, Exception e)
    : base(k, e)
    {
    }

    public PayloadFault(ConnectionScope s)
    : base(DatabaseErrorCode.NoError, null)
    {
        this.scope = s;
    }

    public ConnectionScope GetPayload()
    {
        return this.scope;
    }

    public override object GetData()
    {
        return this.scope;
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
