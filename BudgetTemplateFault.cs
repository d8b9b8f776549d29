/*
 * Result of a budget-template insert that carries either a database error code with its exception
 * or, on success, an integer code. The overrides report a single-item view, the
 * BudgetTemplateRequestInsert operation and the BudgetTemplateAdd change scope.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class BudgetTemplateFault : ResultBase
{
  int code;

  public BudgetTemplateFault(DatabaseErrorCode errorCode, Exception exception)
  :
  base(errorCode, exception) { }

  /// <summary>
  /// Success constructor: the error code is NoError and no exception is kept, so the int is the
  /// only payload.
  /// </summary>
  public BudgetTemplateFault(int value)
  :
  base(DatabaseErrorCode.NoError, null) { code = value; }

  public int GetCode() { return code; }

  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    // The int is boxed, so callers of GetData must unbox it; after the error constructor it is 0.
    return code;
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
    return AccessPermission.BudgetTemplateRequestInsert;
  }

  #endregion GetOperation
  #region GetChangeScope

  [System.Runtime.CompilerServices.SpecialName]
  public override PermissionTarget GetChangeScope()
  {
    return PermissionTarget.BudgetTemplateAdd;
  }

  #endregion GetChangeScope
}
