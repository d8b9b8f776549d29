/*
 * Generic result with no data of its own, tied to the Iternal operation and the Internal change
 * scope and shown in table view. The parameterless constructor at the end builds a NoError
 * instance with no exception.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class GeneralFault : ResultBase
{
  public GeneralFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  #region GetData

  /// <summary>
  /// Always null, so callers get no payload from this result.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    return null;
  }

  #endregion GetData
  #region GetViewMode

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Table;
  }

  #endregion GetViewMode
  #region GetOperation

  [System.Runtime.CompilerServices.SpecialName]
  public override
  AccessPermission
  GetOperation()
  {
    return AccessPermission.Iternal;
  }

  #endregion GetOperation
  #region GetChangeScope

  [System.Runtime.CompilerServices.SpecialName]
  public override PermissionTarget GetChangeScope()
  {
    return PermissionTarget.Internal;
  }

  #endregion GetChangeScope
  
  public GeneralFault() : base(DatabaseErrorCode.NoError, null) { }
}
