using System;

internal sealed class KeyedErrorResult : ResultBase, IDisplayable
{
	private EmptyNode item;
	private string displayName;

	public KeyedErrorResult(DatabaseErrorCode code, Exception exception)
		: base(code, exception)
	{
		this.item = null;
	}

	public KeyedErrorResult(EmptyNode item)
		: base(DatabaseErrorCode.NoError, null)
	{
		this.item = item;
	}

	public KeyedErrorResult(EmptyNode item, DatabaseErrorCode code, Exception exception)
		: base(code, exception)
	{
		this.item = item;
	}

	public KeyedErrorResult(string displayName, Exception exception)
		: base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, exception)
	{
		this.item = null;
		this.displayName = displayName;
	}

	public string GetDisplayName()
	{
		return this.displayName;
	}

	public EmptyNode GetItem()
	{
		return this.item;
	}

	public override object GetData()
	{
		return this.item;
	}

	public override object[] GetParameters()
	{
		return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.Internal;
	}

	public override bool IsExpectedError()
	{
		return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
	}
}
