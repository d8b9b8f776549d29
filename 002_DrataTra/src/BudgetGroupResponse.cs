using System;

/// <summary>
/// Response for a single budget group, shown as one item rather than a table.
/// </summary>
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

	public override object __n54fb296868dae30559efabf8()
	{
		return _req;
	}

	/// <summary>
	/// There is no list of items for a single group, so this always returns null.
	/// </summary>
	public override object[] GetItemValues()
	{
		return null;
	}

	public override ViewMode2 __nc5df0957ca48ef602badf0cc()
	{
		return ViewMode2.Single;
	}

	public override AccessPermission GetViewKind()
	{
		return AccessPermission.BudgetGroupRequestEdit;
	}

	public override PermissionTarget GetScreenKind()
	{
		return PermissionTarget.BudgetGroupEdit;
	}
}
