/*
 * Result for the FMAView operation, holding a bool flag with an optional database error code and
 * exception. Its overrides report a single-item view, FMAView as both operation and change scope,
 * and the flag boxed as the data.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class FmaViewFault2 : ResultBase
{
  bool flag;

  /// <summary>
  /// With this constructor the flag keeps its default, false.
  /// </summary>
  public FmaViewFault2(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  public FmaViewFault2(bool value, DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { flag = value; }

  public FmaViewFault2(bool value)
  :
  base(DatabaseErrorCode.NoError, null) { flag = value; }

  public bool GetFlag() { return flag; }

  #region GetOperation

  [System.Runtime.CompilerServices.SpecialName]
  public override
  AccessPermission
  GetOperation()
  {
    return AccessPermission.FMAView;
  }

  #endregion GetOperation
  #region GetViewMode

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Single;
  }

  #endregion GetViewMode
  #region GetChangeScope

  [System.Runtime.CompilerServices.SpecialName]
  public override
  PermissionTarget
  GetChangeScope()
  {
    return PermissionTarget.FMAView;
  }

  #endregion GetChangeScope
  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override
  object
  GetData()
  {
    return flag;
  }

  #endregion GetData
}
