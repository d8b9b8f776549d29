/*
 * Reports the outcome of deleting imported pay CSV data: the ResultBase error code and exception,
 * with either the PaysCsvImportData payload or, when the record is still referenced, an error
 * message. Fixed overrides give a single-item view, no parameters, and the PaysCSVImportDataDelete
 * permission and scope.
 */
using System;

/// <summary>
/// 支出CSV导入数据（删除）
/// </summary>
internal sealed class PaysCsvImportDeleteResult : ResultBase
{
    private PaysCsvImportData m__objSource;
    /// <summary>
    /// Filled only by the message constructor. It remains null for the other three, so
    /// GetErrorMessage returns null for those results.
    /// </summary>
    private String m_strErrorMessage;
    public PaysCsvImportDeleteResult(DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        // Error-only results carry neither import data nor a message.
        m__objSource = null;
    }

    public PaysCsvImportDeleteResult(PaysCsvImportData _objSource)
        : base(DatabaseErrorCode.NoError, null)
    {
        m__objSource = _objSource;
    }

    public PaysCsvImportDeleteResult(PaysCsvImportData _objSource, DatabaseErrorCode _enumMessageType, System.Exception _objException)
        : base(_enumMessageType, _objException)
    {
        m__objSource = _objSource;
    }

    /// <summary>
    /// Always uses DeletedRecordHaveReferenced as the error code, so IsExpectedError returns true
    /// for it.
    /// </summary>
    public PaysCsvImportDeleteResult(String _strErrorMessage, System.Exception _objException)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, _objException)
    {
        m__objSource = null;
        m_strErrorMessage = _strErrorMessage;
    }

    public String GetErrorMessage() { return m_strErrorMessage; }

    public PaysCsvImportData GetImportData() { return m__objSource; }
    // 区块 CS 中的访问器方法

    public override object GetData() { return m__objSource; }

    public override object[] GetParameters() { return null; }

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }

    public override AccessPermission GetOperation() { return AccessPermission.PaysCSVImportDataDelete; }
    public override PermissionTarget GetChangeScope() { return PermissionTarget.PaysCSVImportDataDelete; }
    /// <summary>
    /// Only the referenced-record code is expected, so a NoError result or any other failure code
    /// returns false.
    /// </summary>
    public override Boolean IsExpectedError()
    {
        return (GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced);
    }
}
