/// <summary>
/// Result of a report edit request.
/// </summary>
internal sealed class ReportEditFailure : ResultBase
{
    /// <summary>
    /// The report.
    /// </summary>
    private ComplexInfo report;

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportEditFailure"/> class.
    /// </summary>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public ReportEditFailure(DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        // With no report, GetData and GetReport return null on this path.
        this.report = null;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportEditFailure"/> class.
    /// </summary>
    /// <param name="report">The report.</param>
    public ReportEditFailure(ComplexInfo report)
    : base(DatabaseErrorCode.NoError, null)
    {
        // This constructor represents success: the code is NoError and there is no exception.
        this.report = report;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="ReportEditFailure"/> class.
    /// </summary>
    /// <param name="report">The report.</param>
    /// <param name="code">The response code.</param>
    /// <param name="exception">The exception that may have occurred.</param>
    public ReportEditFailure(ComplexInfo report, DatabaseErrorCode code, System.Exception exception)
    : base(code, exception)
    {
        this.report = report;
    }

    /// <summary>
    /// Returns the report.
    /// </summary>
    /// <returns>Returns the report.</returns>
    public ComplexInfo GetReport()
    {
        return this.report;
    }

    /// <summary>
    /// Returns the result object.
    /// </summary>
    /// <returns>Returns an object.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        // GetData returns the same report object that GetReport does.
        return this.report;
    }

    /// <summary>
    /// Returns the parameters.
    /// </summary>
    /// <returns>Returns an array of objects.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // This result never carries parameters; callers get null, not an empty array.
        return null;
    }

    /// <summary>
    /// Returns the cardinality of the result.
    /// </summary>
    /// <returns>Returns an instance of <see cref="ViewMode2"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        // Single cardinality: the result is one report.
        return ViewMode2.Single;
    }

    /// <summary>
    /// Returns the request kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="AccessPermission"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        // Request kind and operation kind both identify a report edit and must stay consistent
        // with each other.
        return AccessPermission.ReportRequestEdit;
    }

    /// <summary>
    /// Returns the operation kind.
    /// </summary>
    /// <returns>Returns an instance of <see cref="PermissionTarget"/>.</returns>
    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ReportEdit;
    }
}
