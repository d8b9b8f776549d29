/// <summary>
/// Result of a request that returns a list of IDs.
/// </summary>
internal sealed class IdListFailure : ResultBase
{
    /// <summary>
    /// The IDs.
    /// </summary>
    private int[] ids;

    /// <summary>
    /// Initializes a new instance of the <see cref="IdListFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public IdListFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        // With no IDs, GetData and GetIds return null.
        this.ids = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IdListFailure"/> class.
    /// </summary>
    /// <param name="ids">The IDs.</param>
    public IdListFailure(int[] ids)
    : base(DatabaseErrorCode.NoError, null)
    {
        // This constructor represents success; the array is stored as passed in, without a copy.
        this.ids = ids;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="IdListFailure"/> class.
    /// </summary>
    /// <param name="ids">The IDs.</param>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public IdListFailure(int[] ids, DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        this.ids = ids;
    }

    /// <summary>
    /// Returns the IDs.
    /// </summary>
    /// <returns>Returns the IDs.</returns>
    public int[] GetIds()
    {
        return this.ids;
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // GetData returns the same array as GetIds.
        return this.ids;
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
        // Table cardinality, unlike the single-object results, because the result is a list of
        // IDs.
        return ViewMode2.Table;
    }

    /// <summary>
    /// Returns the request kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="AccessPermission"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // The ID-list result is tagged as internal in both request and operation kind.
        return AccessPermission.Iternal;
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
}
