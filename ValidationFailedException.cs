/*
 * A result object that pairs an ItemSummary with a DatabaseErrorCode and an optional exception,
 * and reports a single-item FMAPayDirectionRequestEdit operation in the FMAPayDirectionEdit scope.
 * The summary-only constructor records NoError with no exception.
 */
using System;
using System.Windows.Forms;

internal sealed class ValidationFailedException : ResultBase
{
    private ItemSummary _mRequestData;

    public ValidationFailedException(DatabaseErrorCode assemblyErrorCode, Exception originalException) : base(assemblyErrorCode, originalException)
    {
        // With only an error, GetPayload and GetData both return null.
        this._mRequestData = null;
    }

    public ValidationFailedException(ItemSummary requestData)
        : base(DatabaseErrorCode.NoError, null)
    {
        this._mRequestData = requestData;
    }

    public ValidationFailedException(ItemSummary requestData, DatabaseErrorCode assemblyErrorCode, Exception originalException)
        : base(assemblyErrorCode, originalException)
    {
        this._mRequestData = requestData;
    }

    public ItemSummary GetPayload()
    {
        return this._mRequestData;
    }

    public override object GetData()
    {
        return _mRequestData;
    }

    public override object[] GetParameters()
    {
        // Always null rather than an empty array, so callers must check before indexing.
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.FMAPayDirectionRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAPayDirectionEdit;
    }
}
