/*
 * Carries an Item outcome through the ResultBase contract with a DatabaseErrorCode and exception,
 * and reports a single-item view, the group request-edit operation and the group-edit scope.
 */
using System;

/// <summary>
/// A result holding a single Item. It never exposes a payload array.
/// </summary>
internal sealed class GroupEditException : ResultBase {
    private Item result;

    /// <summary>
    /// In the error-only form the result stays null, so GetResult and GetData both return null.
    /// </summary>
    public GroupEditException(DatabaseErrorCode code, Exception error) : base(code, error) {
        result = null;
    }

    public GroupEditException(Item result) : base(DatabaseErrorCode.NoError, null) {
        this.result = result;
    }

    public GroupEditException(Item result, DatabaseErrorCode code, Exception error) : base(code, error) {
        this.result = result;
    }

    public Item GetResult() {
        return result;
    }

    public override object GetData() {
        return result;
    }

    public override object[] GetParameters() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.FRCGroupRequestEdit;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.FRCGroupEdit;
    }
}
