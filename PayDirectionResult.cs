/*
 * Holds the result of saving a pay direction: the ResultBase error state plus the saved
 * DefaultItem. It is exposed as a single-item view with the save permission as its operation and
 * the edit target as its change scope.
 */
using System;

/// <summary>
/// 支出方向（保存）
/// </summary>
internal sealed class PayDirectionResult : ResultBase
{
    private DefaultItem m__objSource;
    public PayDirectionResult(DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        // Error-only results carry no item, so GetPayDirection and GetData return null.
        m__objSource = null;
    }

    public PayDirectionResult(DefaultItem _objSource)
        : base(DatabaseErrorCode.NoError, null)
    {
        m__objSource = _objSource;
    }

    public PayDirectionResult(DefaultItem _objSource, DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        m__objSource = _objSource;
    }
    public DefaultItem GetPayDirection() { return m__objSource; }

    // 区块 CS 中的访问器方法

    public override object GetData() { return m__objSource; }

    public override object[] GetParameters() { return null; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }

    public override AccessPermission GetOperation() { return AccessPermission.FMAPayDirectionSave; }

    public override PermissionTarget GetChangeScope() { return PermissionTarget.FMAPayDirectionEdit; }
    // 区块 CS 中的方法有效性验证器

    public override Boolean IsExpectedError()
    {
        // Only a duplicate unique key is treated as an expected error; NoError and every other
        // code return false.
        return (GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}
