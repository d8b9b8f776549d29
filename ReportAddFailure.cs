/// <summary>
/// Result of a report insert request.
/// </summary>
internal sealed class ReportAddFailure : ResultBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReportAddFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public ReportAddFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportAddFailure"/> class.
    /// </summary>
    public ReportAddFailure()
    : base(DatabaseErrorCode.NoError, null)
    {
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // This result never carries an object or parameters, whether it succeeded or failed.
        return null;
    }

    /// <summary>
    /// Returns the parameters.
    /// </summary>
    /// <returns>Returns an array of objects.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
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
        // Request kind and operation kind both mark a report insert and must agree.
        return AccessPermission.ReportRequestInsert;
    }

    /// <summary>
    /// Returns the operation kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="PermissionTarget"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportAdd;
    }
}
