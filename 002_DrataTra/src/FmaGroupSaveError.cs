/// <summary>
/// Save result for an account group. The single-argument constructor marks success with NoError and
/// no exception.
/// </summary>
internal sealed class FmaGroupSaveError : ResultBase {
    
    private BlankNode group;
    
    public FmaGroupSaveError(
                DatabaseErrorCode code,
                System.Exception exception) : 
            base(code, exception) {
        this.group = null;
    }
    
    public FmaGroupSaveError(BlankNode group) : 
            base(DatabaseErrorCode.NoError, null) {
        this.group = group;
    }
    
    public FmaGroupSaveError(
                BlankNode group,
                DatabaseErrorCode code,
                System.Exception exception) : 
            base(code, exception) {
        this.group = group;
    }
    
    public BlankNode FmaGroup() {
        return this.group;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object GetSubject() {
        return this.group;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object[] InnerFaults() {
        return null;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission OperationKind() {
        return AccessPermission.FMAGroupSave;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget EditKind() {
        return PermissionTarget.FMAGroupEdit;
    }
    
    /// <summary>
    /// A duplicate unique key is reported through this error code, not as a separate exception
    /// type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsDuplicateKey() {
        return (this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
