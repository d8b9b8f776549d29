using System;

/// <summary>
/// A result holding a single Item. It never exposes a payload array.
/// </summary>
internal sealed class GroupEditException : ResultBase {
    private Item result;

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

    public override object GetResultObject() {
        return result;
    }

    public override object[] GetPayloadArray() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetViewKind() {
        return AccessPermission.FRCGroupRequestEdit;
    }

    public override PermissionTarget GetGroupViewKind() {
        return PermissionTarget.FRCGroupEdit;
    }
}
