/*
 * Result of editing a payment register template, holding a DetailRow with an optional database
 * error code and exception. It reports a single-item view, PaymentRegisterTemplateRequestEdit as
 * operation and PaymentRegisterTemplateEdit as change scope, and GetData returns the row.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class PaymentRegisterTemplateFault : ResultBase
{
  DetailRow
  request;

  /// <summary>
  /// Error-only constructor; the row is null, so GetData and GetRequest return null.
  /// </summary>
  public PaymentRegisterTemplateFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception)
  {
    request = null;
  }

  public PaymentRegisterTemplateFault(DetailRow row)
  :
  base
  (
  DatabaseErrorCode.NoError,
  null
  )
  {
    request = row;
  }

  /// <summary>
  /// Keeps a row even when an error code is given, so a result with an error can still return a row
  /// from GetData.
  /// </summary>
  public PaymentRegisterTemplateFault(DetailRow row, DatabaseErrorCode code, Exception exception)
  :
  base(code, exception)
  {
    request = row;
  }

  public DetailRow GetRequest() { return request; }

  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    return request;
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
    return AccessPermission.PaymentRegisterTemplateRequestEdit;
  }

  #endregion GetOperation
  #region GetChangeScope

  [System.Runtime.CompilerServices.SpecialName]
  public override
  PermissionTarget
  GetChangeScope()
  {
    return PermissionTarget.PaymentRegisterTemplateEdit;
  }

  #endregion GetChangeScope
}
