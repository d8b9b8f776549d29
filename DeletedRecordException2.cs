/// <summary>
/// Reports the outcome of deleting a record: a DeleteSuccessResult on success, or an error code and
/// exception, optionally with a message. It is shown as a single item under the Iternal operation
/// and the Internal change scope. IsExpectedError keys purely on the error code. A
/// DeletedRecordHaveReferenced failure therefore counts as expected whichever constructor supplied
/// it.
/// </summary>
internal sealed class DeletedRecordException2 : ResultBase
{
    private DeleteSuccessResult record;
    private string message;
    /// <summary>
    /// In this error-only form, record and message both stay null, so GetData and GetMessage return
    /// null.
    /// </summary>
    public DeletedRecordException2(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.record = null;
    }

    /// <summary>
    /// This form fixes the error code to DeletedRecordHaveReferenced, so IsExpectedError is true for it.
    /// </summary>
    public DeletedRecordException2(string message, System.Exception exception) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        this.record = null;
        this.message = message;
    }

    /// <summary>
    /// The success form records NoError with no exception, and message remains null.
    /// </summary>
    public DeletedRecordException2(DeleteSuccessResult record) : base(DatabaseErrorCode.NoError, null)
    {
        this.record = record;
    }

    public DeletedRecordException2(DeleteSuccessResult record, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.record = record;
    }

    public DeleteSuccessResult GetRecord()
    {
        return this.record;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return this.record;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        return null;
    }

    public string GetMessage()
    {
        return this.message;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        // Compares against the base error code, so passing this code to either general constructor
        // also yields true.
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
