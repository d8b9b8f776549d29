using System;

//---------------------------------------------------------------------------
/// <summary>
/// Error result of a service request
/// </summary>
internal sealed class ServiceError : ResultBase
{
  private FaultDetail mDetail;

  public ServiceError(DatabaseErrorCode errorCode, Exception exception)
    : base(errorCode, exception)
  {
    mDetail = null;
  }

  /// <summary>
  /// Built from a fault detail alone, the base is given NoError and no exception.
  /// </summary>
  public ServiceError(FaultDetail detail)
    : base(DatabaseErrorCode.NoError, null)
  {
    mDetail = detail;
  }

  public ServiceError(FaultDetail detail, DatabaseErrorCode errorCode, Exception exception)
    : base(errorCode, exception)
  {
    mDetail = detail;
  }

  public FaultDetail GetDetail()
  {
    return mDetail;
  }

  /// <summary>
  /// The result handed out is the fault detail, which is null when only the error code and
  /// exception were given.
  /// </summary>
  public override object GetData()
  {
    return mDetail;
  }

  public override object[] GetParameters()
  {
    return null;
  }

  public override ViewMode2 GetViewMode()
  {
    return ViewMode2.Single;
  }

  /// <summary>
  /// Request kind and action are fixed values here and do not depend on the error held.
  /// </summary>
  public override AccessPermission GetOperation()
  {
    return AccessPermission.AccountRequestInsert;
  }

  public override PermissionTarget GetChangeScope()
  {
    return PermissionTarget.AccountAdd;
  }
}
