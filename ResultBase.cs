using System;

/// <summary>
/// Base of every result handed back by the data layer: the database error code and the exception
/// that caused it (both empty on success), plus the payload, the view and the rights each result
/// type reports about itself.
/// </summary>
internal abstract class ResultBase
{
    private DatabaseErrorCode errorCode;

    private Exception exception;

    /// <summary>
    /// Sets the error code and the exception; a success passes NoError and null.
    /// </summary>
    protected ResultBase(DatabaseErrorCode code, Exception error)
    {
        errorCode = code;
        exception = error;
    }

    /// <summary>
    /// True when the result carries an error code other than NoError.
    /// </summary>
    public bool HasError()
    {
        return errorCode != DatabaseErrorCode.NoError;
    }

    /// <summary>
    /// The database error code, NoError on success.
    /// </summary>
    public DatabaseErrorCode GetErrorCode()
    {
        return errorCode;
    }

    /// <summary>
    /// The exception that caused the error, or null.
    /// </summary>
    public Exception GetException()
    {
        return exception;
    }

    /// <summary>
    /// True when the error is one the result type expects and reports to the user as such (a duplicate
    /// key, a referenced record ...) rather than a database failure. False unless a result type says so.
    /// </summary>
    public virtual bool IsExpectedError()
    {
        return false;
    }

    /// <summary>
    /// The result's payload as an untyped object.
    /// </summary>
    public abstract object GetData();

    /// <summary>
    /// The result's items or arguments as an untyped array; null unless a result type has them.
    /// </summary>
    public virtual object[] GetParameters()
    {
        return null;
    }

    /// <summary>
    /// Whether the result holds a single record or a table.
    /// </summary>
    public abstract ViewMode2 GetViewMode();

    /// <summary>
    /// The permission the operation behind this result needs.
    /// </summary>
    public abstract AccessPermission GetOperation();

    /// <summary>
    /// The area and action the operation behind this result changes.
    /// </summary>
    public abstract PermissionTarget GetChangeScope();
}
