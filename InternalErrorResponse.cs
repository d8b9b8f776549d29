/// <summary>
/// Signals an internal failure with no data, so GetData returns null, with a table view and the
/// Internal operation and scope. The parameterless constructor reports NoError with no exception.
/// </summary>
internal sealed class InternalErrorResponse : ResultBase
{
	public InternalErrorResponse(DatabaseErrorCode errorCode, global::System.Exception exception) : base(errorCode, exception)
	{
	}

	public InternalErrorResponse() : base(DatabaseErrorCode.NoError, null)
	{
	}

	public override object GetData()
	{
		return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}
}
