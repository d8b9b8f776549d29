using TortaRo.Common;

internal sealed class FailureResult: ResultBase
{
	public FailureResult(DatabaseErrorCode _Error, System.Exception _Exception): base (_Error, _Exception)
	{
	}

	public FailureResult(): base (DatabaseErrorCode.NoError, null)
	{
	}

	public override object Details
	{
		get
		{
			return null;
		}
	}

	public override ViewMode2 Context
	{
		get
		{
			return ViewMode2.Table;
		}
	}

	public override AccessPermission GetInternalKind()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetScope()
	{
		return PermissionTarget.Internal;
	}
}
