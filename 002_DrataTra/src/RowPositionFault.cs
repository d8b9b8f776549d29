#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

/// <summary>
/// Result carrying a row and column position plus a flag; both indices stay -1 when built from an
/// error.
/// </summary>
internal sealed class RowPositionFault : ResultBase
{
  /// <summary>
  /// -1 marks "no position", since 0 is a valid index.
  /// </summary>
  int row = -1;
  int column = -1;
  bool flag;

  public RowPositionFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  /// <summary>
  /// Success constructor; the indices are stored as given with no range check.
  /// </summary>
  public RowPositionFault(int rowIndex, int columnIndex, bool value)
  :
  base(DatabaseErrorCode.NoError, null)
  {
    row = rowIndex;
    column = columnIndex;

    flag = value;
  }

  public int GetRow() { return row; }

  public int GetColumn() { return column; }

  public bool GetFlag() { return flag; }

  #region __n54fb296868dae30559efabf8

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    // The position is exposed only through the getters; the payload and item list are both null.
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
}
