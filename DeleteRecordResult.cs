/// <summary>
/// Holds the outcome of a delete: a QueryRequest on success, or an error code and an exception on
/// failure, reported as a single-view ProjectDelete operation. One constructor records the name of
/// a record that could not be deleted because it is still referenced, and IsExpectedError treats
/// that case as an expected error.
/// </summary>
internal sealed class DeleteRecordResult : ResultBase
{
    private QueryRequest _value;
    private string _recordName;

    public DeleteRecordResult(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        _value = null;
    }

    public DeleteRecordResult(QueryRequest value) : base(DatabaseErrorCode.NoError, null)
    {
        _value = value;
    }

    public DeleteRecordResult(QueryRequest value, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        _value = value;
    }

    /// <summary>
    /// This constructor fixes the code to DeletedRecordHaveReferenced, the only code
    /// IsExpectedError accepts. The other constructors leave _recordName null.
    /// </summary>
    public DeleteRecordResult(string recordName, System.Exception exception) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        _value = null;
        _recordName = recordName;
    }

    public string GetRecordName()
    {
        return _recordName;
    }

    public QueryRequest GetValue()
    {
        return _value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // Returns the same object as GetValue, which is null after either error-only constructor.
        return _value;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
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
        return AccessPermission.ProjectDelete;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectDelete;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
