/// <summary>
/// Объект возвращает информацию о факте редактирования отчета.
/// </summary>
[global::System.Serializable()]
internal sealed class InternalFailure2 : ResultBase
{
    #region Поля
    /// <summary>
    /// Обновленный объект.
    /// </summary>
    private QueryOptions options;
    #endregion
    #region Методы

    /// <summary>
    /// Failure form: keeps the error code and exception in the base and leaves no data object.
    /// </summary>
    public InternalFailure2(DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        options = null;
    }

    /// <summary>
    /// Success form: the error code is NoError with no exception, and the updated object becomes
    /// the result data.
    /// </summary>
    public InternalFailure2(QueryOptions formUniqueObject)
        : base(DatabaseErrorCode.NoError, null)
    {
        options = formUniqueObject;
    }

    /// <summary>
    /// Carries both the object and an error, for results that have data and a failure code
    /// together.
    /// </summary>
    public InternalFailure2(QueryOptions formUniqueObject, DatabaseErrorCode spError, global::System.Exception oex)
        : base(spError, oex)
    {
        options = formUniqueObject;
    }

    public QueryOptions GetRecord()
    {
        return options;
    }
    #endregion

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // Returns the same object as GetRecord, or null after the failure-only constructor.
        return options;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // No parameters are attached to this result.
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
        // The operation and change scope are fixed for this class.
        return AccessPermission.Iternal;
    }

    [global::System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
