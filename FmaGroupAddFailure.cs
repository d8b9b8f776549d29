/// <summary>
/// Result of a group insert request.
/// </summary>
internal sealed class FmaGroupAddFailure : ResultBase
{
    /// <summary>
    /// The group.
    /// </summary>
    private CodeMessage2 group;

    /// <summary>
    /// Initializes a new instance of the <see cref="FmaGroupAddFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public FmaGroupAddFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        // With no group, GetData and GetGroup return null.
        this.group = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FmaGroupAddFailure"/> class.
    /// </summary>
    /// <param name="group">The group.</param>
    public FmaGroupAddFailure(CodeMessage2 group)
    : base(DatabaseErrorCode.NoError, null)
    {
        // This constructor represents success: NoError and no exception.
        this.group = group;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FmaGroupAddFailure"/> class.
    /// </summary>
    /// <param name="group">The group.</param>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public FmaGroupAddFailure(CodeMessage2 group, DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        this.group = group;
    }

    /// <summary>
    /// Returns the group.
    /// </summary>
    /// <returns>Returns the group.</returns>
    public CodeMessage2 GetGroup()
    {
        return this.group;
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // GetData returns the same group object as GetGroup.
        return this.group;
    }

    /// <summary>
    /// Returns the parameters.
    /// </summary>
    /// <returns>Returns an array of objects.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // No parameters are carried; callers receive null.
        return null;
    }

    /// <summary>
    /// Returns the cardinality of the result.
    /// </summary>
    /// <returns>Returns an instance of <see cref="ViewMode2"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    /// <summary>
    /// Returns the request kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="AccessPermission"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // Request and operation kinds both mark an FMA group insert and must agree.
        return AccessPermission.FMAGroupRequestInsert;
    }

    /// <summary>
    /// Returns the operation kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="PermissionTarget"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAGroupAdd;
    }

    /// <summary>
    /// Checks whether the request failed on a duplicate unique key.
    /// </summary>
    /// <returns>Returns true if duplicate otherwise false.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsExpectedError()
    {
        // Only a duplicate-unique-key error counts here, so other failures give false even when
        // the insert failed.
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
