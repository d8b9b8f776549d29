using System;

/// <summary>
/// Result carrying one group object, which is also what the generic content accessor returns.
/// </summary>
internal sealed class BudgetTemplateGroupResponse : ResultBase
{
    private EmptyColumnBase _group;

    /// <summary>
    /// Error results carry no group.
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

    /// <summary>
    /// Lets a group be returned together with an error code, for example a partial result.
    /// </summary>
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
    public override Object __n54fb296868dae30559efabf8()
    {
        return _group;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override Object[] __nde4545c9c54ad2bbd1bfe625()
    {
        return null;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission __n2d1055cb24a29e87913e5fe0()
    {
        return AccessPermission.BudgetTemplateGroupSave;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget __nfd87301868db1bcc5fdb18f5()
    {
        return PermissionTarget.BudgetTemplateGroupEdit;
    }
}
