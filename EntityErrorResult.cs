using System;

internal sealed class ErrorResultWithErrors : ResultBase {

    private IndexRange[] errors;

    public ErrorResultWithErrors(DatabaseErrorCode code, Exception exception) : base(code, exception) {
        this.errors = null;
    }

    public ErrorResultWithErrors(IndexRange[] errors) : base(DatabaseErrorCode.NoError, null) {
        this.errors = errors;
    }

    public ErrorResultWithErrors(IndexRange[] errors, DatabaseErrorCode code, Exception exception) : base(code, exception) {
        this.errors = errors;
    }

    public IndexRange[] GetErrors() {
        return this.errors;
    }

    public override object GetData() {
        return this.errors;
    }

    public override object[] GetParameters() {
        return this.errors;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.FMAView;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.FMAView;
    }
}

internal sealed class CodeErrorResult : ResultBase {

    private int code;
    private string message;

    public CodeErrorResult(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
    }

    public CodeErrorResult(int code, string message) : base(DatabaseErrorCode.NoError, null) {
        this.code = code;
        this.message = message;
    }

    public int GetCode() {
        return this.code;
    }

    public string GetMessage() {
        return this.message;
    }

    public override object GetData() {
        return this.code;
    }

    public override object[] GetParameters() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.AccountSave;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.AccountEdit;
    }
}

internal sealed class EntityErrorResult : ResultBase {

    private ItemTarget entity;

    public EntityErrorResult(DatabaseErrorCode code, Exception exception) : base(code, exception) {
        this.entity = null;
    }

    public EntityErrorResult(ItemTarget entity) : base(DatabaseErrorCode.NoError, null) {
        this.entity = entity;
    }

    public EntityErrorResult(ItemTarget entity, DatabaseErrorCode code, Exception exception) : base(code, exception) {
        this.entity = entity;
    }

    public ItemTarget GetEntity() {
        return this.entity;
    }

    public override object GetData() {
        return this.entity;
    }

    public override object[] GetParameters() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.CompanySave;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.CompanyEdit;
    }

    public override bool IsExpectedError() {
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
