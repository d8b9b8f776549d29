/// <summary>
/// Result of a budget-group request insert that carries an optional inserted id beside the error
/// code and exception handed to the base constructor. GetData and GetPayload both return that id.
/// The result always reports Single view mode, the BudgetGroupRequestInsert operation,
/// BudgetGroupAdd scope and null parameters. Only a duplicate unique key is treated as an expected
/// error.
/// </summary>
internal sealed class ErrorResult5 : ResultBase
{
    private OptionInsertedId insertedId;

    // (DatabaseErrorCode, Exception) ctor
    public ErrorResult5(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        // Failures built this way have no id, so GetPayload and GetData return null.
        insertedId = null;
    }

    // (OptionInsertedId) ctor
    public ErrorResult5(OptionInsertedId id) : base(DatabaseErrorCode.NoError, null)
    {
        // The success form always passes NoError with a null exception.
        insertedId = id;
    }

    // (OptionInsertedId, DatabaseErrorCode, Exception) ctor
    public ErrorResult5(OptionInsertedId id, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        insertedId = id;
    }

    public OptionInsertedId GetPayload()
    {
        return insertedId;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return insertedId;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // This returns null rather than an empty array, so callers must check for null before
        // indexing.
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
        return AccessPermission.BudgetGroupRequestInsert;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetGroupAdd;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        // Any other code is not expected, and that includes NoError.
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
