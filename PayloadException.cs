using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class PayloadException : ResultBase
{
    private DetailRecord2 payloadValue;

    public PayloadException(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public PayloadException(DetailRecord2 payloadValue) : base(DatabaseErrorCode.NoError, null)
    {
        this.payloadValue = payloadValue;
    }

    public DetailRecord2 GetPayload()
    {
        return this.payloadValue;
    }

    public override object GetData()
    {
        return this.payloadValue;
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
