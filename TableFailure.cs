/// <summary>
/// Result of a table edit request.
/// </summary>
internal sealed class TableFailure : ResultBase
{
    /// <summary>
    /// The table.
    /// </summary>
    private DetailedItemRecord table;

    /// <summary>
    /// Initializes a new instance of the <see cref="TableFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public TableFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        // With no table, GetData and GetTable return null on this path.
        this.table = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TableFailure"/> class.
    /// </summary>
    /// <param name="table">The table.</param>
    public TableFailure(DetailedItemRecord table)
    : base(DatabaseErrorCode.NoError, null)
    {
        // This constructor represents success: the code is NoError and there is no exception.
        this.table = table;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="TableFailure"/> class.
    /// </summary>
    /// <param name="table">The table.</param>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public TableFailure(DetailedItemRecord table, DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        this.table = table;
    }

    /// <summary>
    /// Returns the table.
    /// </summary>
    /// <returns>Returns the table.</returns>
    public DetailedItemRecord GetTable()
    {
        return this.table;
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // GetData exposes the same table as GetTable, so callers using the base type get the
        // table object.
        return this.table;
    }

    /// <summary>
    /// Returns the parameters.
    /// </summary>
    /// <returns>Returns an array of objects.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // This result never carries parameters; callers must handle null rather than an empty
        // array.
        return null;
    }

    /// <summary>
    /// Returns the cardinality of the result.
    /// </summary>
    /// <returns>Returns an instance of <see cref="ViewMode2"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        // Single cardinality: the result is one table record, not a list.
        return ViewMode2.Single;
    }

    /// <summary>
    /// Returns the request kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="AccessPermission"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // The request and operation kinds tag this result as an edit of the FMA kind, and must
        // stay paired with GetChangeScope.
        return AccessPermission.FMARequestEdit;
    }

    /// <summary>
    /// Returns the operation kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="PermissionTarget"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAEdit;
    }
}
