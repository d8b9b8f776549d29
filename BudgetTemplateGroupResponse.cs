/*
 * Wraps a budget template group result: an EmptyColumnBase group on success, an error code with an
 * exception, or both together. The overrides give the group as the data, no parameters, a
 * single-item view, the BudgetTemplateGroupSave operation and the BudgetTemplateGroupEdit scope.
 * Callers holding a ResultBase can therefore route it without knowing the concrete type.
 */
using System;

internal sealed class BudgetTemplateGroupResponse : ResultBase
{
    private EmptyColumnBase _group;

    /// <summary>
    /// On the error path the group stays null, so GetGroup and GetData both return null.
    /// </summary>
    public BudgetTemplateGroupResponse(DatabaseErrorCode code, Exception exception)
        : base(code, exception)
    {
        _group = null;
    }

    public BudgetTemplateGroupResponse(EmptyColumnBase group)
        : base(DatabaseErrorCode.NoError, null)
    {
        _group = group;
    }

    public BudgetTemplateGroupResponse(EmptyColumnBase group, DatabaseErrorCode code, Exception exception)
        : base(code, exception)
    {
        _group = group;
    }

    public EmptyColumnBase GetGroup()
    {
        return _group;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object GetData()
    {
        return _group;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object[] GetParameters()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetTemplateGroupSave;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetTemplateGroupEdit;
    }
}
