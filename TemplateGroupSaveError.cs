/// <summary>
/// Объект возвращает информацию о факте редактирования группы шаблонов.
/// </summary>
[global::System.Serializable()]
internal sealed class TemplateGroupSaveError : ResultBase
{
    #region Поля
    /// <summary>
    /// Обновленный объект.
    /// </summary>
    private EmptyResponse group;
    #endregion

    #region Методы

    /// <summary>
    /// Failure form: the error code and exception go to the base, and no group object is kept.
    /// </summary>
    public TemplateGroupSaveError(DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        group = null;
    }

    /// <summary>
    /// Success form: NoError with no exception, and the saved group as the result data.
    /// </summary>
    public TemplateGroupSaveError(EmptyResponse documentTemplateGroupUniqueObject)
        : base(DatabaseErrorCode.NoError, null)
    {
        group = documentTemplateGroupUniqueObject;
    }

    /// <summary>
    /// Keeps the group together with an error code and exception.
    /// </summary>
    public TemplateGroupSaveError(EmptyResponse documentTemplateGroupUniqueObject, DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        group = documentTemplateGroupUniqueObject;
    }

    public EmptyResponse GetGroup()
    {
        return group;
    }
    #endregion

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // Same value as GetGroup; null after the failure-only constructor.
        return group;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // No parameters accompany this result.
        return null;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        // Always reports a single item.
        return ViewMode2.Single;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // Operation and change scope are fixed values that do not depend on the group or the
        // error.
        return AccessPermission.PaymentRegisterTemplateGroupSave;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateGroupEdit;
    }
}
