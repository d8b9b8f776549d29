/*
 * Represents the outcome of an insert request as a ResultBase, holding an optional ApplyPayload
 * and display name alongside the inherited error code and exception. It reports a single-item
 * view, the insert operation and the add scope as fixed values, and GetData exposes the same
 * payload as GetDetail.
 */
using System;

internal sealed class DuplicateKeyException : ResultBase, IDisplayable
{
    private ApplyPayload payload;
    private string displayName;

    public DuplicateKeyException(DatabaseErrorCode code, Exception error)
        : base(code, error)
    {
        // Error-only results carry no payload, so GetDetail and GetData return null for them.
        payload = null;
    }

    public DuplicateKeyException(ApplyPayload payload)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.payload = payload;
    }

    public DuplicateKeyException(ApplyPayload payload, DatabaseErrorCode code, Exception error)
        : base(code, error)
    {
        this.payload = payload;
    }

    /// <summary>
    /// This constructor sets the duplicate-key code, so IsExpectedError returns true only for
    /// results built this way or given that code explicitly.
    /// </summary>
    public DuplicateKeyException(string displayName, Exception error)
        : base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, error)
    {
        payload = null;
        this.displayName = displayName;
    }

    public string GetDisplayName()
    {
        return displayName;
    }

    public ApplyPayload GetDetail()
    {
        return payload;
    }

    /// <summary>
    /// Returns the same object as GetDetail, typed as object for ResultBase callers.
    /// </summary>
    public override object GetData()
    {
        return payload;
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
        return AccessPermission.FRCRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FRCAdd;
    }

    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
