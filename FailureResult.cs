using TortaRo.Common;

internal sealed class FailureResult: ResultBase
{
	public FailureResult(DatabaseErrorCode _Error, System.Exception _Exception): base (_Error, _Exception)
	{
	}

	public FailureResult(): base (DatabaseErrorCode.NoError, null)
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
