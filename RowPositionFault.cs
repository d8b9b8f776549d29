/*
 * Result carrying a row index, a column index and a flag, shown in table view under the Iternal
 * operation and the Internal scope. GetData and GetParameters both return null, so the position is
 * available only through the getters.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class RowPositionFault : ResultBase
{
  /// <summary>
  /// -1 marks no position and stays so when the error constructor is used; the flag then keeps
  /// false.
  /// </summary>
  int row = -1;
  int column = -1;
  bool flag;

  public RowPositionFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { }

  /// <summary>
  /// Success constructor; the indices are stored as given with no range check, so -1 can also be
  /// passed in.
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
}
