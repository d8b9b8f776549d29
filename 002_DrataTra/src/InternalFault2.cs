#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

/// <summary>
/// Error-only result with no payload; it can be built only with an error code and exception.
/// </summary>
internal sealed class InternalFault2 : ResultBase
{
  public InternalFault2(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  #region __n54fb296868dae30559efabf8

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    // Returns no payload and no item list, and uses Single mode with the internal permission and
    // target.
    return null;
  }

  #endregion __n54fb296868dae30559efabf8
  #region __nde4545c9c54ad2bbd1bfe625

  [System.Runtime.CompilerServices.SpecialName]
  public override object[] GetParameters()
  {
    return null;
  }

  #endregion __nde4545c9c54ad2bbd1bfe625
  #region __nc5df0957ca48ef602badf0cc

  [System.Runtime.CompilerServices.SpecialName]
  public override
  ViewMode2
  GetViewMode()
  {
    return ViewMode2.Single;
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
}
