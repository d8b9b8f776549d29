/*
 * Holds an array of TreeNode2 errors as a ResultBase outcome, alongside a DatabaseErrorCode and an
 * optional exception. The outcome reports a table view, and both its operation and its change
 * scope are ProjectGroupView.
 */
using System;

internal sealed class GroupListException : ResultBase {
    private TreeNode2[] errors;

    public GroupListException(DatabaseErrorCode code, Exception error) : base(code, error) {
        // With only a code and an exception, there is no array, and GetErrors, GetData and
        // GetParameters return null.
        errors = null;
    }

    /// <summary>
    /// Supplying only the array records DatabaseErrorCode.NoError and no exception.
    /// </summary>
    public GroupListException(TreeNode2[] errors) : base(DatabaseErrorCode.NoError, null) {
        this.errors = errors;
    }

    public GroupListException(TreeNode2[] errors, DatabaseErrorCode code, Exception error) : base(code, error) {
        this.errors = errors;
    }

    public TreeNode2[] GetErrors() {
        return errors;
    }

    public override object GetData() {
        return errors;
    }

    /// <summary>
    /// Returns the same array as GetData.
    /// </summary>
    public override object[] GetParameters() {
        // The TreeNode2[] reaches callers as object[] through array covariance. Storing any value
        // that is not a TreeNode2 into the returned array throws ArrayTypeMismatchException.
        return errors;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.ProjectGroupView;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.ProjectGroupView;
    }
}
