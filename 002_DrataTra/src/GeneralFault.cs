#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

/// <summary>
/// Generic table-mode result with no payload, for internal errors or an empty success.
/// </summary>
internal sealed class GeneralFault : ResultBase
{
  public GeneralFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  #region __n54fb296868dae30559efabf8

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    // There is no payload in either success or failure.
    return null;
  }

  #endregion __n54fb296868dae30559efabf8
  #region __nc5df0957ca48ef602badf0cc

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Table;
  }

  #endregion __nc5df0957ca48ef602badf0cc
  #region __n2d1055cb24a29e87913e5fe0

  [System.Runtime.CompilerServices.SpecialName]
  public override
  AccessPermission
  GetOperation()
  {
    return AccessPermission.Iternal;
  }

  #endregion __n2d1055cb24a29e87913e5fe0
  #region __nfd87301868db1bcc5fdb18f5

  [System.Runtime.CompilerServices.SpecialName]
  public override PermissionTarget GetChangeScope()
  {
    return PermissionTarget.Internal;
  }

  #endregion __nfd87301868db1bcc5fdb18f5
  
  /// <summary>
  /// Success with no payload: NoError and no exception.
  /// </summary>
  public GeneralFault() : base(DatabaseErrorCode.NoError, null) { }
}
