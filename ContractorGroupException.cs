/// <summary>
/// Carries the result of inserting a contractor group as a single item: the CodeMessage on success,
/// or a database error code and exception. GetOperation reports ContractorGroupRequestInsert, while
/// GetChangeScope reports ContractorGroupAdd. IsExpectedError treats duplicate-key failures as
/// expected.
/// </summary>
internal sealed class ContractorGroupException : ResultBase
{
    private CodeMessage group;
    public ContractorGroupException(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.group = null;
    }

    public ContractorGroupException(CodeMessage group) : base(DatabaseErrorCode.NoError, null)
    {
        this.group = group;
    }

    public ContractorGroupException(CodeMessage group, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.group = group;
    }

    public CodeMessage GetGroup()
    {
        return this.group;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return this.group;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // Unlike GetData, no parameters are exposed: callers get null rather than an empty array.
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
        return AccessPermission.ContractorGroupRequestInsert;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ContractorGroupAdd;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        // Only DuplicateUniqueKeyExpectedError counts. NoError and every other code return false,
        // including codes passed in together with a group.
        return this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
