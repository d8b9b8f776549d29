/*
 * A result object for a save that carries an EmptyResponse2 entity, a DatabaseErrorCode, an
 * optional exception and an optional message. The string constructor is the only one that sets the
 * message and always uses DuplicateUniqueKeyExpectedError, so IsExpectedError is true for it; the
 * entity-only constructor records NoError with no exception.
 */
using System;

internal sealed class DuplicateKeyException3 : ResultBase, IDisplayable
{
    private EmptyResponse2 _mRequestData;
    private string _mPfGenericErrorMsg;

    public DuplicateKeyException3(DatabaseErrorCode assemblyErrorCode, Exception originalException) : base(assemblyErrorCode, originalException)
    {
        this._mRequestData = null;
    }

    public DuplicateKeyException3(EmptyResponse2 requestData)
        : base(DatabaseErrorCode.NoError, null)
    {
        this._mRequestData = requestData;
    }

    public DuplicateKeyException3(EmptyResponse2 requestData, DatabaseErrorCode assemblyErrorCode, Exception originalException)
        : base(assemblyErrorCode, originalException)
    {
        this._mRequestData = requestData;
    }

    public DuplicateKeyException3(string pfGenericErrorMsg, Exception originalException)
        : base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, originalException)
    {
        this._mRequestData = null;
        this._mPfGenericErrorMsg = pfGenericErrorMsg;
    }

    public string GetDisplayName()
    {
        // Null unless the instance was built with the string constructor.
        return this._mPfGenericErrorMsg;
    }

    public EmptyResponse2 GetEntity()
    {
        return this._mRequestData;
    }

    public override object GetData()
    {
        return _mRequestData;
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
        return AccessPermission.FMASave;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAEdit;
    }

    /// <summary>
    /// True only for DuplicateUniqueKeyExpectedError; the other constructors give this code too
    /// when it is passed to them explicitly.
    /// </summary>
    public override bool IsExpectedError()
    {
        return (this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
