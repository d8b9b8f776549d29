/*
 * Carries an array of FlagRecord items alongside an optional database error code and exception,
 * shown in table view under the Iternal operation and the Internal scope. The same array is
 * returned by GetItems, GetData and GetParameters.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System;

internal sealed class ItemArrayFault : ResultBase
{
  FlagRecord[]
  items;

  /// <summary>
  /// Error-only constructor; items stays null, so GetData and GetParameters both return null.
  /// </summary>
  public ItemArrayFault(DatabaseErrorCode code, Exception exception)
  :
  base(code, exception)
  {
    items = null;
  }

  public ItemArrayFault(FlagRecord[] records)
  :
  base(DatabaseErrorCode.NoError, null) { items = records; }

  public ItemArrayFault(FlagRecord[] records, DatabaseErrorCode code, Exception exception)
  :
  base(code, exception) { items = records; }

  public FlagRecord[] GetItems() { return items; }

  #region GetData

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData()
  {
    return items;
  }

  #endregion GetData
  #region GetParameters

  [System.Runtime.CompilerServices.SpecialName]
  public override object[] GetParameters()
  {
    // Array covariance lets FlagRecord[] be returned as object[] without copying, so this is the
    // instance GetItems returns; storing a non-FlagRecord element through the object[] view throws
    // ArrayTypeMismatchException.
    return items;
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
