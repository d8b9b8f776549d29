/// <summary>
/// Объект возвращает информацию о ошибки удаления шаблона.
/// </summary>
[global::System.Serializable()]
internal sealed class TemplateDeleteError : ResultBase
{
    #region Поля
    /// <summary>
    /// Удалённая строка.
    /// </summary>
    private EmptyRow deletedRow;
    /// <summary>
    /// Сообщение об ошибке.
    /// </summary>
    private string referenceName;
    #endregion

    #region Методы

    public TemplateDeleteError(DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        deletedRow = null;
    }

    public TemplateDeleteError(EmptyRow documentTemplateDeleteRow)
        : base(DatabaseErrorCode.NoError, null)
    {
        deletedRow = documentTemplateDeleteRow;
    }

    public TemplateDeleteError(EmptyRow documentTemplateDeleteRow, DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        deletedRow = documentTemplateDeleteRow;
    }

    /// <summary>
    /// A delete blocked by a reference. The error code is always DeletedRecordHaveReferenced, and
    /// referenceName names what refers to the row.
    /// </summary>
    public TemplateDeleteError(string paymentName, global::System.Exception oex)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, oex)
    {
        deletedRow = null;
        referenceName = paymentName;
    }

    public string GetReference()
    {
        // Set only by the referenced-record constructor. Every other constructor leaves it null.
        return referenceName;
    }

    public EmptyRow GetTemplate()
    {
        return deletedRow;
    }
    #endregion

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object __n54fb296868dae30559efabf8()
    {
        return deletedRow;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object[] get_Arguments()
    {
        return null;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Single;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission get_Request()
    {
        return AccessPermission.PaymentRegisterTemplateDelete;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget get_Action()
    {
        return PermissionTarget.PaymentRegisterTemplateDelete;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool get_IsReferenceError()
    {
        return (bool)((this.jtz() == DatabaseErrorCode.DeletedRecordHaveReferenced) ? true : false);
    }
}
