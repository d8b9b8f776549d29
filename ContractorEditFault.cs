/*
 * Wraps the result of a contractor edit request as a ResultBase. It holds an error code with its
 * exception, a FilterCriteria payload reported as NoError, or both. The overrides identify it as
 * ContractorRequestEdit in Single view mode, scoped to ContractorEdit, with no parameters.
 */
using System;

internal sealed class ContractorEditFault : ResultBase
{
    private FilterCriteria payload;

    /// <summary>
    /// Error-only form: the payload stays null, so GetPayload and GetData return null.
    /// </summary>
    public ContractorEditFault(DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = null;
    }

    public ContractorEditFault(FilterCriteria payload) : base(DatabaseErrorCode.NoError, null)
    {
        this.payload = payload;
    }

    public ContractorEditFault(FilterCriteria payload, DatabaseErrorCode code, Exception error) : base(code, error)
    {
        this.payload = payload;
    }

    public FilterCriteria GetPayload()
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
        return AccessPermission.ContractorRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ContractorEdit;
    }
}
