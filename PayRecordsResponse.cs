/*
 * Returns an array of ValidatedValue as a table-view pay-records result under the
 * PaysCSVImportDataView operation and scope. Unlike the single-item responses, it hands the array
 * out both as data and as parameters.
 */
using System;


internal sealed class PayRecordsResponse : ResultBase
{
	private ValidatedValue[] payRecords;

	/// <summary>
	/// Error-only form: payRecords stays null, so both getters return null.
	/// </summary>
	public PayRecordsResponse(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		payRecords = null;
	}

	public PayRecordsResponse(ValidatedValue[] payRecords) : base(DatabaseErrorCode.NoError, null)
	{
		this.payRecords = payRecords;
	}

	public PayRecordsResponse(ValidatedValue[] payRecords, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		this.payRecords = payRecords;
	}

	public ValidatedValue[] GetPayRecords()
	{
		return payRecords;
	}

	public override object GetData()
	{
		return payRecords;
	}

	/// <summary>
	/// Returns the same array as GetData through array covariance, so storing a non-ValidatedValue
	/// into it throws ArrayTypeMismatchException.
	/// </summary>
	public override object[] GetParameters()
	{
		return payRecords;
	}

	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}

	public override AccessPermission GetOperation()
	{
		return AccessPermission.PaysCSVImportDataView;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.PaysCSVImportDataView;
	}
}
