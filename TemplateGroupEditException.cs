/*
 * Carries the result of an edit on one DetailRecord5 in single-item mode, alongside the ResultBase
 * error code and exception. The descriptor-only constructor records success as NoError with no
 * exception, and the error-only constructor leaves the record null. GetData and GetTemplateGroup
 * return the same object.
 */
using System;

internal sealed class TemplateGroupEditException : ResultBase
{
    private DetailRecord5 _templateGroup;

    public TemplateGroupEditException(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _templateGroup = null;
    }

    public TemplateGroupEditException(DetailRecord5 descriptor)
        : base(DatabaseErrorCode.NoError, null)
    {
        _templateGroup = descriptor;
    }

    public TemplateGroupEditException(DetailRecord5 descriptor, DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _templateGroup = descriptor;
    }

    public DetailRecord5 GetTemplateGroup()
    {
        return _templateGroup;
    }

    public override Object GetData()
    {
        return _templateGroup;
    }

    public override Object[] GetParameters()
    {
        // No parameters are exposed here, unlike the table-mode results, which return their array
        // from this method.
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaymentRegisterTemplateGroupRequestEdit;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateGroupEdit;
    }
}
