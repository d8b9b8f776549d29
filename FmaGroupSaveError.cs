/// <summary>
/// Carries the outcome of saving a group node together with the node itself, which callers read
/// through FmaGroup or the generic GetData. The group-only constructor records
/// DatabaseErrorCode.NoError with no exception, while the other two record a code and an exception,
/// and the first of those leaves the group null. The overrides fix the operation to FMAGroupSave,
/// the change scope to FMAGroupEdit and the view to a single item. Only a duplicate-unique-key code
/// counts as an expected error.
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
    public override object GetData() {
        return this.group;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override object[] GetParameters() {
        return null;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override AccessPermission GetOperation() {
        return AccessPermission.FMAGroupSave;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.FMAGroupEdit;
    }
    
    [System.Runtime.CompilerServices.SpecialName()]
    public override bool IsExpectedError() {
        return (this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
