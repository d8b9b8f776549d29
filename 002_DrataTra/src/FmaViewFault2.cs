#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

/// <summary>
/// Result carrying a single boolean for the FMA view request; the error constructor leaves the flag
/// false.
/// </summary>
internal sealed class FmaViewFault2 : ResultBase
{
  bool flag;

  public FmaViewFault2(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  public FmaViewFault2(bool value, DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { flag = value; }

  /// <summary>
  /// Success path: error code NoError and no exception.
  /// </summary>
  public FmaViewFault2(bool value)
  :
  base(DatabaseErrorCode.NoError, null) { flag = value; }

  public bool GetFlag() { return flag; }

  #region __n2d1055cb24a29e87913e5fe0

  [System.Runtime.CompilerServices.SpecialName]
  public override
  AccessPermission
  GetOperation()
  {
    return AccessPermission.FMAView;
  }

  #endregion __n2d1055cb24a29e87913e5fe0
  #region __nc5df0957ca48ef602badf0cc

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Single;
  }

  #endregion __nc5df0957ca48ef602badf0cc
  #region __nfd87301868db1bcc5fdb18f5

  [System.Runtime.CompilerServices.SpecialName]
  public override
  PermissionTarget
  GetChangeScope()
  {
    return PermissionTarget.FMAView;
  }

  #endregion __nfd87301868db1bcc5fdb18f5
  #region __n54fb296868dae30559efabf8

  [System.Runtime.CompilerServices.SpecialName]
  public override
  object
  GetData()
  {
    // The flag is boxed, so callers reading the payload get a bool, never null.
    return flag;
  }

  #endregion __n54fb296868dae30559efabf8
}
