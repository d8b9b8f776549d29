/*
 * Wraps the outcome of editing a PaysCSVImportData request. The base class keeps the error code
 * and exception, while m_request keeps the DetailRecord, which is null after the error-only
 * constructor. GetData and GetImportRequest return that same record, GetParameters returns null,
 * and the view mode is Single.
 */
using System;

/// <summary>
///	支払CSV取込データの編集結果
/// </summary>
internal sealed class PaysCsvImportFault : ResultBase {

	private DetailRecord m_request;

	public PaysCsvImportFault(DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_request = null;
	}

	public PaysCsvImportFault(DetailRecord request) : base(DatabaseErrorCode.NoError, null) {
		m_request = request;
	}

	public PaysCsvImportFault(DetailRecord request, DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_request = request;
	}

	public DetailRecord GetImportRequest() {
		return m_request;
	}

	public override object GetData() {
		return m_request;
	}

	public override object[] GetParameters() {
		return null;
	}

	public override ViewMode2 GetViewMode() {
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation() {
		return AccessPermission.PaysCSVImportDataRequestEdit;
	}

	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.PaysCSVImportDataEdit;
	}

}
