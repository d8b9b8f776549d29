/*
 * Carries only an error code and exception and maps to the Iternal operation and the Internal
 * scope, like GeneralFault, but reports a single-item view and overrides GetParameters to return
 * null. It has no success constructor, so every instance is built from a code and an exception.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class InternalFault2 : ResultBase
{
  public InternalFault2(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    return null;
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
}
