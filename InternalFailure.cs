/// <summary>
/// Result of an internal request.
/// </summary>
internal sealed class InternalFailure : ResultBase
{
    /// <summary>
    /// Initializes a new instance of the <see cref="InternalFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public InternalFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InternalFailure"/> class.
    /// </summary>
    public InternalFailure()
    : base(DatabaseErrorCode.NoError, null)
    {
    }

    /// <summary>
    /// Returns the request kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="AccessPermission"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // Request kind and operation kind both mark this as internal and must stay consistent.
        return AccessPermission.Iternal;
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
    /// Returns the operation kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="PermissionTarget"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // This result never carries an object, even on success.
        return null;
    }
}
