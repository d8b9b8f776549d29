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

    /// <summary>
    /// Failure form: the error code and exception go to the base, with neither a deleted row nor a
    /// reference name.
    /// </summary>
    public TemplateDeleteError(DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        deletedRow = null;
    }

    /// <summary>
    /// Success form: NoError with no exception, and the deleted row as the result data.
    /// </summary>
    public TemplateDeleteError(EmptyRow documentTemplateDeleteRow)
        : base(DatabaseErrorCode.NoError, null)
    {
        deletedRow = documentTemplateDeleteRow;
    }

    /// <summary>
    /// Keeps the row together with an error code and exception; the reference name stays null.
    /// </summary>
    public TemplateDeleteError(EmptyRow documentTemplateDeleteRow, DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        deletedRow = documentTemplateDeleteRow;
    }

    /// <summary>
    /// Reference form: always uses DeletedRecordHaveReferenced, stores the given name and leaves
    /// the row null, so IsExpectedError is true for it.
    /// </summary>
    public TemplateDeleteError(string paymentName, global::System.Exception oex)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, oex)
    {
        deletedRow = null;
        referenceName = paymentName;
    }

    /// <summary>
    /// Only the reference-form constructor sets this; the other constructors leave it null.
    /// </summary>
    public string GetReference()
    {
        return referenceName;
    }

    public EmptyRow GetTemplate()
    {
        return deletedRow;
    }
    #endregion

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // Same value as GetTemplate; null for the failure and reference forms.
        return deletedRow;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        return null;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaymentRegisterTemplateDelete;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateDelete;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        // True only for the DeletedRecordHaveReferenced code, whichever constructor supplied it;
        // every other error code, NoError included, gives false.
        return (bool)((this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced) ? true : false);
    }
}
