/*
 * Outcome of deleting a company group: it holds a BaseMarker record, an error code with its
 * exception, or a text reason for a delete refused because the record is still referenced. GetData
 * hands back the record, and IsExpectedError lets callers treat that referenced-record refusal as
 * an expected outcome rather than a failure.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class CompanyGroupDeleteFault : ResultBase
{
  BaseMarker
  record = null;

  string
  reason = null;

  public CompanyGroupDeleteFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception)
  {
    record = null;
  }

  public CompanyGroupDeleteFault(BaseMarker marker)
  :
  base(DatabaseErrorCode.NoError, null) { record = marker; }

  public CompanyGroupDeleteFault(BaseMarker marker, DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { record = marker; }

  /// <summary>
  /// This constructor fixes the error code to DeletedRecordHaveReferenced, the case IsExpectedError
  /// reports as expected; the record is left null.
  /// </summary>
  public CompanyGroupDeleteFault(string text, Exception exception)
  :
  base
  (
  DatabaseErrorCode.DeletedRecordHaveReferenced,
  exception
  )
  {
    record = null;
    reason = text;
  }

  /// <summary>
  /// Null unless the text constructor was used.
  /// </summary>
  public string GetReason() { return reason; }

  public BaseMarker GetRecord() { return record; }

  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    return record;
  }

  #endregion GetData
  #region GetParameters

  [System.Runtime.CompilerServices.SpecialName]
  public override object[] GetParameters()
  {
    return null;
  }

  #endregion GetParameters
  #region GetViewMode

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Single;
  }

  #endregion GetViewMode
  #region GetOperation

  [System.Runtime.CompilerServices.SpecialName]
  public override
  AccessPermission
  GetOperation()
  {
    return AccessPermission.CompanyGroupDelete;
  }

  #endregion GetOperation
  #region GetChangeScope

  [System.Runtime.CompilerServices.SpecialName]
  public override
  PermissionTarget
  GetChangeScope()
  {
    return PermissionTarget.CompanyGroupDelete;
  }

  #endregion GetChangeScope
  #region IsExpectedError
  
  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsExpectedError()
  {
    // True only for DeletedRecordHaveReferenced; any other code, NoError included, gives false.
    return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
  }
  
  #endregion IsExpectedError
}
