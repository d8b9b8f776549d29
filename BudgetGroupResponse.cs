/*
 * Wraps a single ConfigMessage request, along with the DatabaseErrorCode and exception passed to
 * ResultBase. It reports that request as a single-item view tied to the budget group edit
 * permission and target.
 */
using System;

internal sealed class BudgetGroupResponse : ResultBase
{
	private ConfigMessage _req;

	public BudgetGroupResponse(DatabaseErrorCode result, Exception ex) : base(result, ex)
	{
		_req = null;
	}

	public BudgetGroupResponse(ConfigMessage req) : base(DatabaseErrorCode.NoError, null)
	{
		_req = req;
	}

	public BudgetGroupResponse(ConfigMessage req, DatabaseErrorCode result, Exception ex) : base(result, ex)
	{
		_req = req;
	}

	public ConfigMessage GetBudgetGroup()
	{
		return _req;
	}

	public override object GetData()
	{
		return _req;
	}

	public override object[] GetParameters()
	{
		// This returns null rather than an empty array, so no parameters come from this response.
		return null;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.BudgetGroupRequestEdit;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.BudgetGroupEdit;
	}
}
