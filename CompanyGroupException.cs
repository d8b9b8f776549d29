/*
 * Result object that carries a CompanyGroup together with a database error code and inner
 * exception, and reports itself as a single-item insert request.
 */
using System;

internal sealed class CompanyGroupException : ResultBase
{
    private CompanyGroup ToSave;

    // Constructors
    public CompanyGroupException(DatabaseErrorCode eid, Exception inner)
        : base(eid, inner) { this.ToSave = null; }
    /// <summary>
    /// Success form: error code NoError and no inner exception, with the group kept for GetData and
    /// GetCompanyGroup.
    /// </summary>
    public CompanyGroupException(
        CompanyGroup ToSave)
        : base(DatabaseErrorCode.NoError, null) { this.ToSave = ToSave; }
    public CompanyGroupException(
        CompanyGroup ToSave,
        DatabaseErrorCode eid, Exception inner)
        : base(eid, inner) { this.ToSave = ToSave; }

    public CompanyGroup GetCompanyGroup() { return ToSave; }

    public override object GetData() { return ToSave; }
    public override object[] GetParameters() { return null; }
    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }
    public override AccessPermission GetOperation() { return AccessPermission.CompanyGroupRequestInsert; }
    public override PermissionTarget GetChangeScope() { return PermissionTarget.CompanyGroupAdd; }
    /// <summary>
    /// Only a duplicate unique key counts as expected; every other code, including NoError, returns
    /// false.
    /// </summary>
    public override bool IsExpectedError()
    {
        return (GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
