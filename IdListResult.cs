/*
 * Wraps an array of integer ids as a table-shaped result with a database error code and an
 * optional exception, and reports ReportView as both its operation and its change scope.
 */
using System;

internal sealed class IdListResult : ResultBase {
    private int[] ids;

    /// <summary>
    /// In the error form ids stays null, so GetIds and GetData both return null.
    /// </summary>
    public IdListResult(DatabaseErrorCode errorCode, Exception exceptionData) : base(errorCode, exceptionData) {
        ids = null;
    }

    /// <summary>
    /// Success form: the code is NoError and there is no exception.
    /// </summary>
    public IdListResult(int[] ids) : base(DatabaseErrorCode.NoError, null) {
        this.ids = ids;
    }

    public IdListResult(int[] ids, DatabaseErrorCode errorCode, Exception exceptionData) : base(errorCode, exceptionData) {
        this.ids = ids;
    }

    public int[] GetIds() {
        return ids;
    }

    public override object GetData() {
        return ids;
    }

    public override object[] GetParameters() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.ReportView;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.ReportView;
    }
}
