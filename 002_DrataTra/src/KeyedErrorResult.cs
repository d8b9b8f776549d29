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

	public override object Payload()
	{
		return this.item;
	}

	public override object[] Items()
	{
		return null;
	}

	public override ViewMode2 ViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission ScreenId()
	{
		return AccessPermission.Iternal;
	}

	public override PermissionTarget Screen()
	{
		return PermissionTarget.Internal;
	}

	public override bool IsDuplicateKey()
	{
		return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
	}
}
