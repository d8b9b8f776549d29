using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class ContractorGroupDeleteResult : ResultBase
{
    private PayloadData contractor;
    private string message;

    public ContractorGroupDeleteResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates the result of a delete refused because other records refer to this one.
    /// </summary>
    public ContractorGroupDeleteResult(string message, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error)
    {
        this.message = message;
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public ContractorGroupDeleteResult(PayloadData contractor) : base(DatabaseErrorCode.NoError, null)
    {
        this.contractor = contractor;
    }

    public PayloadData GetContractor()
    {
        return this.contractor;
    }

    public string GetMessage()
    {
        return this.message;
    }

    public override object GetData()
    {
        return this.contractor;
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

    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
