/*
 * A result object tying a PlainMessage to a DatabaseErrorCode and an optional exception, reported
 * as a single-item budget template save under BudgetTemplateEdit. Built with only the message, it
 * records NoError and no exception.
 */
using System;

internal sealed class TemplateException : ResultBase
{
    private PlainMessage _mRequestData;

    public TemplateException(DatabaseErrorCode assemblyErrorCode, Exception originalException) : base(assemblyErrorCode, originalException)
    {
        // Error-only results carry no message, so GetTemplate and GetData return null.
        this._mRequestData = null;
    }

    public TemplateException(PlainMessage requestData)
        : base(DatabaseErrorCode.NoError, null)
    {
        this._mRequestData = requestData;
    }

    public TemplateException(PlainMessage requestData, DatabaseErrorCode assemblyErrorCode, Exception originalException)
        : base(assemblyErrorCode, originalException)
    {
        this._mRequestData = requestData;
    }

    public PlainMessage GetTemplate()
    {
        return this._mRequestData;
    }

    public override object GetData()
    {
        return _mRequestData;
    }

    public override object[] GetParameters()
    {
        // No parameters accompany this result; callers get null, not an empty array.
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetTemplateSave;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetTemplateEdit;
    }
}
