/*
 * Result object that carries a database error code and an exception through ResultBase, and can
 * also carry the QueryRequest2 it belongs to. GetErrorInfo and GetData both return that request.
 * The view mode, the operation and the change scope are fixed values that do not depend on the
 * request.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VENetStream;

internal sealed class ErrorResponse : ResultBase
{
  private QueryRequest2 request;

  public ErrorResponse(DatabaseErrorCode errorCode, Exception exception)
    : base(errorCode, exception)
  {
    // With this constructor, GetData and GetErrorInfo both return null.
    this.request = null;
  }

  public ErrorResponse(QueryRequest2 request)
    : base(DatabaseErrorCode.NoError, null)
  {
    this.request = request;
  }

  public ErrorResponse(QueryRequest2 request, DatabaseErrorCode errorCode, Exception exception)
    : base(errorCode, exception)
  {
    this.request = request;
  }

  public QueryRequest2 GetErrorInfo()
  {
    return request;
  }

  [SpecialName]
  public override object GetData()
  {
    return this.request;
  }

  [SpecialName]
  public override object[] GetParameters()
  {
    return null;
  }

  [SpecialName]
  public override ViewMode2 GetViewMode()
  {
    return ViewMode2.Single;
  }

  [SpecialName]
  public override AccessPermission GetOperation()
  {
    return AccessPermission.CSVImportDataGroupRequestEdit;
  }

  [SpecialName]
  public override PermissionTarget GetChangeScope()
  {
    return PermissionTarget.CSVImportDataGroupEdit;
  }
}
