/*
 * Carries the result of a view over TreeNode3 items in table mode, with ResultBase holding the
 * error code and exception. The error-only constructor stores a null array. Otherwise GetData,
 * GetParameters and GetTemplateGroups all return the same array instance, so a change made through
 * one is seen through the others.
 */
using System;

internal sealed class TemplateGroupViewException : ResultBase
{
    private TreeNode3[] _table;

    public TemplateGroupViewException(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _table = null;
    }

    public TemplateGroupViewException(TreeNode3[] descriptors)
        : base(DatabaseErrorCode.NoError, null)
    {
        _table = descriptors;
    }

    public TemplateGroupViewException(TreeNode3[] descriptors, DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _table = descriptors;
    }

    public TreeNode3[] GetTemplateGroups()
    {
        return _table;
    }

    public override Object GetData()
    {
        return _table;
    }

    public override Object[] GetParameters()
    {
        return _table;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaymentRegisterTemplateGroupView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateGroupView;
    }
}
