/*
 * Defines two ResultBase subclasses that report a database outcome together with a payload. Each
 * passes a DatabaseErrorCode and an optional Exception to the base, keeps its own payload, and
 * answers the base's overrides with fixed view mode, operation and change scope values.
 * ProjectGroupException holds a ResponseEnvelope, or a group name for the referenced-record error;
 * TableException2 holds a nullable record id.
 */
using System;

#region ProjectGroupAdd
#endregion
#region ProjectGroupAddResponse
#endregion
#region ProjectGroupCost
#endregion
#region ProjectGroupCostResponse
#endregion
#region ProjectGroupDelete
internal sealed class ProjectGroupException : ResultBase
{
    /// <summary>
    /// This is the value returned by GetData and GetProjectGroup. It is null when the instance was
    /// built from an error alone or from a group name.
    /// </summary>
    private ResponseEnvelope assId;
    /// <summary>
    /// Only the string constructor sets this; in every other case it stays null.
    /// </summary>
    private string groupName;
    public ProjectGroupException (DatabaseErrorCode errocu , Exception except) : base ( errocu , except )
    {
        this.assId = null;
    }

    public ProjectGroupException ( ResponseEnvelope assIDar ) : base ( DatabaseErrorCode.NoError , null )
    {
        this.assId = assIDar;
    }

    public ProjectGroupException ( ResponseEnvelope assIDar , DatabaseErrorCode errocu , Exception except ) : base ( errocu , except)
    {
        this.assId = assIDar;
    }

    /// <summary>
    /// Fixes the error code to DeletedRecordHaveReferenced and keeps ccId, so GetGroupName can
    /// report which group the referenced-record error concerns.
    /// </summary>
    public ProjectGroupException( string ccId , Exception except ) : base( DatabaseErrorCode.DeletedRecordHaveReferenced, except )
    {
        this.assId = null;
        this.groupName = ccId;
    }

    public string GetGroupName()
    {
        return this.groupName;
    }

    public ResponseEnvelope GetProjectGroup()
    {
        return this.assId;
    }

    #region Object override functions
    public override System.Object GetData ()
    {
        return this.assId;
    }

    public override System.Object[] GetParameters ()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.ProjectGroupDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ProjectGroupDelete;
    }

    /// <summary>
    /// Returns true only for DeletedRecordHaveReferenced, the code the string constructor sets;
    /// NoError and every other code give false.
    /// </summary>
    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
    #endregion
}
#endregion
#region ProjectGroupDeleteResponse
/// <summary>
/// A result carrying an optional record id. GetData returns null, so the id is available only
/// through GetRecordId.
/// </summary>
internal sealed class TableException2 : ResultBase
{
    /// <summary>
    /// Starts without a value and stays that way under the error-only constructor; the other
    /// constructor stores whatever nullable it receives.
    /// </summary>
    private System.Nullable<System.Int32> ausId = new System.Nullable<System.Int32>();

    public TableException2 ( DatabaseErrorCode errocu , System.Exception except ) :
        base ( errocu , except ) { }

    public TableException2 ( System.Nullable<System.Int32> ausID ) :
        base ( DatabaseErrorCode.NoError , null )
    {
        this.ausId = ausID;
    }

    public System.Nullable<System.Int32> GetRecordId ()
    {
        return this.ausId;
    }

    #region Object override functions
    public override System.Object GetData ()
    {
        return null;
    }

    public override System.Object [ ] GetParameters ()
    {
        return null;
    }

    public override ViewMode2 GetViewMode ()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation ()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope ()
    {
        return PermissionTarget.Internal;
    }
    #endregion
}
#endregion
#region ProjectGroupGrpHeader
#endregion
#region ProjectGroupGrpHeaderResponse
#endregion
#region ProjectGroupImplicitCost
#endregion
#region ProjectGroupImplicitCostResponse
#endregion
#region ProjectGroupList
#endregion
#region ProjectGroupListResponse
#endregion
#region ProjectGroupSynchronization
#endregion
#region ProjectGroupSynchronizationResponse
#endregion
#region ProjectGroupUpdate
#endregion
#region ProjectGroupUpdateResponse
#endregion
