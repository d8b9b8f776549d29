/*
 * Reports the outcome of inserting a project request as a ResultBase, with the CountRequest as its
 * data. The overrides tie it to a single view, the ProjectRequestInsert operation and the
 * ProjectAdd scope, and it supplies no parameters.
 */
using System;
using System.Data.SqlServerCe;

internal sealed class ProjectInsertException : ResultBase
{
    
    private CountRequest request;
    
    /// <summary>
    /// Builds a failure with no request attached, so GetRequest and GetData return null.
    /// </summary>
    public ProjectInsertException(DatabaseErrorCode errorCode, System.Exception exception) : 
            base(errorCode, exception)
    {
        this.request = null;
    }
    
    /// <summary>
    /// A request alone means success: NoError and no exception.
    /// </summary>
    public ProjectInsertException(CountRequest request) : 
            base(DatabaseErrorCode.NoError, null)
    {
        this.request = request;
    }
    
    /// <summary>
    /// Keeps the request even on failure, so GetData still returns it alongside the error.
    /// </summary>
    public ProjectInsertException(CountRequest request, DatabaseErrorCode errorCode, System.Exception exception) : 
            base(errorCode, exception)
    {
        this.request = request;
    }
    
    public CountRequest GetRequest()
    {
        return this.request;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object GetData()
    {
        return this.request;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object[] GetParameters()
    {
        return null;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.ProjectRequestInsert;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectAdd;
    }
}
