/*
 * Carries the outcome of deleting an account group: the ResultBase error code and exception, plus
 * either an EmptyReply payload or, when the record is still referenced, a message. Callers read
 * the payload through GetAccountGroup or GetData. The fixed overrides report a single-item view,
 * no parameters, and the AccountGroupDelete permission and scope.
 */
using System;

/// <summary>
/// 账户组（删除）
/// </summary>
internal sealed class AccountGroupDeleteResult : ResultBase
{
    private EmptyReply m__objSource;
    /// <summary>
    /// Set only by the message constructor. It stays null for the other three constructors, so
    /// GetReferenceMessage returns null for their results.
    /// </summary>
    private String m_strErrorMessage;
    public AccountGroupDeleteResult(DatabaseErrorCode _enumMessageType, System.Exception _objException) :
        base(_enumMessageType, _objException)
    {
        m__objSource = null;
    }

    public AccountGroupDeleteResult(EmptyReply _objSource) :
        base(DatabaseErrorCode.NoError, null)
    {
        m__objSource = _objSource;
    }

     public AccountGroupDeleteResult(EmptyReply _objSource, DatabaseErrorCode _enumMessageType, System.Exception _objException) :
        base(_enumMessageType, _objException)
    {
        m__objSource = _objSource;
    }

    /// <summary>
    /// Always records DeletedRecordHaveReferenced, so IsExpectedError is true for results built
    /// this way.
    /// </summary>
    public AccountGroupDeleteResult(String _strErrorMessage, System.Exception _objException) :
        base(DatabaseErrorCode.DeletedRecordHaveReferenced, _objException)
    {
        m__objSource = null;
        m_strErrorMessage = _strErrorMessage;
    }

    public String GetReferenceMessage() { return m_strErrorMessage; }

    public EmptyReply GetAccountGroup() { return m__objSource; }

    /// <summary>
    /// Returns the same payload as GetAccountGroup, which is null for error-only and message
    /// results.
    /// </summary>
    public override object GetData() { return m__objSource; }

    public override object[] GetParameters() { return null; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }

    public override AccessPermission GetOperation() { return AccessPermission.AccountGroupDelete; }

    public override PermissionTarget GetChangeScope() { return PermissionTarget.AccountGroupDelete; }

    /// <summary>
    /// Only the referenced-record code counts as expected, so NoError and every other code return
    /// false.
    /// </summary>
    public override Boolean IsExpectedError()
    {
        return (GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced);
    }
}
