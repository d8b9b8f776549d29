/*
 * Wraps one ProfileRecord as a budget-edit result, marked with a single view, the
 * BudgetRequestEdit operation and the BudgetEdit scope. One constructor carries only an error, one
 * carries only data with NoError, and one carries both.
 */
using System;


internal sealed class BudgetResponse : ResultBase
{
	private ProfileRecord budget;

	/// <summary>
	/// Used on failure; the budget stays null, so GetData and GetBudget return null.
	/// </summary>
	public BudgetResponse(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		budget = null;
	}

	public BudgetResponse(ProfileRecord budget) : base(DatabaseErrorCode.NoError, null)
	{
		this.budget = budget;
	}

	public BudgetResponse(ProfileRecord budget, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		this.budget = budget;
	}

	public ProfileRecord GetBudget()
	{
		return budget;
	}

	public override object GetData()
	{
		return budget;
	}

	/// <summary>
	/// No parameter array is supplied for this single-record result.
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
		return AccessPermission.BudgetRequestEdit;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.BudgetEdit;
	}
}
