/*
 * Result object that carries an AltItemData context and no parameters, and reports a single-record
 * view with the project group request edit operation and change scope. Its three constructors
 * cover success with data, error without data, and error with data.
 */
using System;

internal sealed class RequestFault : ResultBase
{
    private AltItemData busRequestGroupData;

    public RequestFault(DatabaseErrorCode k, Exception e)
    : base(k, e)
    {
        this.busRequestGroupData = null;
    }

    public RequestFault(AltItemData p)
    : base(DatabaseErrorCode.NoError, null)
    {
        this.busRequestGroupData = p;
    }

    public RequestFault(AltItemData p, DatabaseErrorCode k, Exception e)
    : base(k, e)
    {
        this.busRequestGroupData = p;
    }

    /// <summary>
    /// Returns the same object as GetData, typed as AltItemData; it is null after the error-only
    /// constructor.
    /// </summary>
    public AltItemData GetContext()
    {
        return this.busRequestGroupData;
    }

    public override object GetData()
    {
        return this.busRequestGroupData;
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
        return AccessPermission.ProjectGroupRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectGroupEdit;
    }
}
