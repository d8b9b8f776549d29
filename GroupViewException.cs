/*
 * Carries an array of CategoryNode groups, or an error code with an exception, and reports table
 * view mode. Its operation and change scope are both BudgetGroupView. GetData and GetParameters
 * return the same array.
 */
using System;

internal sealed class GroupViewException : ResultBase
{
    private CategoryNode[] groups;

    public GroupViewException(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        // The groups array is null only in this error constructor; the other constructors store
        // the array they are given.
        this.groups = null;
    }

    public GroupViewException(CategoryNode[] groups) : base(DatabaseErrorCode.NoError, null)
    {
        this.groups = groups;
    }

    public GroupViewException(CategoryNode[] groups, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.groups = groups;
    }

    public CategoryNode[] GetGroups()
    {
        return this.groups;
    }

    public override object GetData()
    {
        return this.groups;
    }

    /// <summary>
    /// Returns the same array as GetData; the view reads it in table mode.
    /// </summary>
    public override object[] GetParameters()
    {
        return this.groups;
    }

    public override ViewMode2 GetViewMode()
    {
        // This result uses Table mode because it carries an array, while the single-record results
        // use Single mode.
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetGroupView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetGroupView;
    }
}
