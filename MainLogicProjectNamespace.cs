/*
 * Defines two ResultBase subclasses with the same shape. Each has a constructor for an error code
 * and exception only, one for a payload with NoError, and one for a payload with an error. The
 * payload is returned both by GetData and by a typed getter. Fixed overrides report a
 * single-record view, with operation and change-scope values for CSV import requests in one class
 * and project request edits in the other.
 */
using System;

#region ProjectNamespaceProjectHeader
#endregion
#region ProjectNamespaceProjectHeaderResponse
#endregion
#region ProjectNamespaceRequestAdd
#endregion
#region ProjectNamespaceRequestAddResponse
#endregion
#region ProjectNamespaceRequestArticleLoad
#endregion
#region ProjectNamespaceRequestArticleLoadResponse
#endregion
#region ProjectNamespaceRequestArticleQuickCount
#endregion
#region ProjectNamespaceRequestArticleQuickCountResponse
#endregion
#region ProjectNamespaceRequestCostLoad
#endregion
#region ProjectNamespaceRequestCostLoadResponse
#endregion
#region ProjectNamespaceRequestCostQuickCount
#endregion
#region ProjectNamespaceRequestCostQuickCountResponse
#endregion
#region ProjectNamespaceRequestCSVExport
#endregion
#region ProjectNamespaceRequestCSVExportResponse
#endregion
#region ProjectNamespaceRequestCSVImportAssignment
/// <summary>
/// A result whose payload is an IdValue. Under the error-only constructor the payload is null, so
/// both GetData and GetImportRequest return null.
/// </summary>
internal sealed class CsvImportException : ResultBase
{
    private IdValue request;
    public CsvImportException ( DatabaseErrorCode errocu , System.Exception except ) : base ( errocu , except )
    {
        this.request = null;
    }

    /// <summary>
    /// This is the success path: the base receives NoError and no exception.
    /// </summary>
    public CsvImportException ( IdValue importRequest ) : base ( DatabaseErrorCode.NoError , null )
    {
        this.request = importRequest;
    }

    /// <summary>
    /// Keeps the payload alongside an error, so it stays available while the error is reported.
    /// </summary>
    public CsvImportException ( IdValue importRequest , DatabaseErrorCode errocu , System.Exception except ) : base ( errocu , except )
    {
        this.request = importRequest;
    }

    public IdValue GetImportRequest ()
    {
        return this.request;
    }

    #region Object override functions
    public override System.Object GetData ()
    {
        return this.request;
    }

    public override System.Object [ ] GetParameters ()
    {
        return null;
    }

    public override ViewMode2 GetViewMode ()
    {
        return ViewMode2.Single;
    }

    /// <summary>
    /// Operation and change scope use different enum members, CSVImportDataRequestInsert and
    /// CSVImportDataAdd, and both are the same for every instance.
    /// </summary>
    public override AccessPermission GetOperation ()
    {
        return AccessPermission.CSVImportDataRequestInsert;
    }

    public override PermissionTarget GetChangeScope ()
    {
        return PermissionTarget.CSVImportDataAdd;
    }
    #endregion
}
#endregion
#region ProjectNamespaceRequestCSVImportAssignmentResponse
#endregion
#region ProjectNamespaceRequestDelete
#endregion
#region ProjectNamespaceRequestDeleteResponse
#endregion
#region ProjectNamespaceRequestEdit
/// <summary>
/// Follows the same pattern as CsvImportException, with a ConfigRecord payload.
/// </summary>
internal sealed class ProjectRequestException : ResultBase
{
    /// <summary>
    /// This is returned by GetData and GetRequest, and it is null when the instance was built from
    /// an error code alone.
    /// </summary>
    private ConfigRecord assId;
    public ProjectRequestException ( DatabaseErrorCode errocu , System.Exception except ) : base ( errocu , except )
    {
        this.assId = null;
    }

    public ProjectRequestException ( ConfigRecord assIDar ) : base ( DatabaseErrorCode.NoError , null )
    {
        this.assId = assIDar;
    }

    public ProjectRequestException ( ConfigRecord assIDar , DatabaseErrorCode errocu , System.Exception except ) : base ( errocu , except )
    {
        this.assId = assIDar;
    }

    public ConfigRecord GetRequest ()
    {
        return this.assId;
    }

    #region Object override functions
    public override System.Object GetData ()
    {
        return this.assId;
    }

    public override System.Object [ ] GetParameters ()
    {
        return null;
    }

    public override ViewMode2 GetViewMode ()
    {
        return ViewMode2.Single;
    }

    /// <summary>
    /// These values are fixed for every instance, whatever its error code.
    /// </summary>
    public override AccessPermission GetOperation ()
    {
        return AccessPermission.ProjectRequestEdit;
    }

    public override PermissionTarget GetChangeScope ()
    {
        return PermissionTarget.ProjectEdit;
    }
    #endregion
}
#endregion
#region ProjectNamespaceRequestEditResponse
#endregion
#region ProjectNamespaceRequestList
#endregion
#region ProjectNamespaceRequestListResponse
#endregion
