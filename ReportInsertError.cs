/// <summary>
/// Объект возвращает информацию о факте вставки отчета.
/// </summary>
[global::System.Serializable()]
internal sealed class ReportInsertError : ResultBase
{
    #region Поля
    /// <summary>
    /// Вставленный объект.
    /// </summary>
    private RowIndexTag record;
    #endregion
    #region Методы

    /// <summary>
    /// Failure form: the error code and exception go to the base, and no inserted record is kept.
    /// </summary>
    public ReportInsertError(DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        record = null;
    }

    /// <summary>
    /// Success form: NoError, no exception, and the inserted RowIndexTag as the result data.
    /// </summary>
    public ReportInsertError(RowIndexTag formUniqueObject)
        : base(DatabaseErrorCode.NoError, null)
    {
        record = formUniqueObject;
    }

    /// <summary>
    /// Keeps the record even when an error code is supplied.
    /// </summary>
    public ReportInsertError(RowIndexTag formUniqueObject, DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        record = formUniqueObject;
    }

    public RowIndexTag GetRecord()
    {
        return record;
    }
    #endregion

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // Same value as GetRecord; null when built from an error alone.
        return record;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // This result carries no parameters.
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
        // Operation and change scope are fixed values that do not depend on the record or the
        // error.
        return AccessPermission.ReportRequestInsert;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportAdd;
    }
}
