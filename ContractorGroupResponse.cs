/*
 * Carries an array of NavigationNode groups, along with the DatabaseErrorCode and exception passed
 * to ResultBase. It reports them as a table view under the contractor group view permission and
 * target.
 */
using System;

internal sealed class ContractorGroupResponse : ResultBase
{
	private NavigationNode[] data;

	public ContractorGroupResponse(DatabaseErrorCode result, Exception ex) : base(result, ex)
	{
		data = null;
	}

	public ContractorGroupResponse(NavigationNode[] rows) : base(DatabaseErrorCode.NoError, null)
	{
		data = rows;
	}

	public ContractorGroupResponse(NavigationNode[] rows, DatabaseErrorCode result, Exception ex) : base(result, ex)
	{
		data = rows;
	}

	public NavigationNode[] GetGroups()
	{
		return data;
	}

	public override object GetData()
	{
		return data;
	}

	public override object[] GetParameters()
	{
		// The same array serves as both data and parameters, so with the error-only constructor
		// both are null.
		return data;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.ContractorGroupView;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.ContractorGroupView;
	}
}
