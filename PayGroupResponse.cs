/*
 * Holds one DetailBlock as the result of a pay-group CSV import edit, shown as a single item. The
 * three constructors cover error only (group null), success with NoError, and data paired with an
 * error.
 */
using System;

internal sealed class PayGroupResponse : ResultBase
{
	private DetailBlock payGroup;

	public PayGroupResponse(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		payGroup = null;
	}

	public PayGroupResponse(DetailBlock payGroup) : base(DatabaseErrorCode.NoError, null)
	{
		this.payGroup = payGroup;
	}

	public PayGroupResponse(DetailBlock payGroup, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		this.payGroup = payGroup;
	}

	/// <summary>
	/// Returns the same reference that GetData exposes untyped.
	/// </summary>
	public DetailBlock GetPayGroup()
	{
		return payGroup;
	}

	public override object GetData()
	{
		return payGroup;
	}

	/// <summary>
	/// Returns null because a single group supplies no parameter rows.
	/// </summary>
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
		return AccessPermission.PaysCSVImportDataGroupRequestEdit;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.PaysCSVImportDataGroupEdit;
	}
}
