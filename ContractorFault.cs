/*
 * Carries the outcome of saving a contractor. The base class holds the error code and exception,
 * and m_contractor holds the contractor, which the error-only constructor leaves null. It reports
 * a single-item view, no parameters, the contractor-save operation and the contractor-edit scope,
 * and treats a duplicate unique key as an expected error.
 */
using System;

/// <summary>
///	工務店の保存結果
/// </summary>
internal sealed class ContractorFault : ResultBase {

	private ContractorModel m_contractor;

	public ContractorFault(DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_contractor = null;
	}

	public ContractorFault(ContractorModel contractor) : base(DatabaseErrorCode.NoError, null) {
		m_contractor = contractor;
	}

	public ContractorFault(ContractorModel contractor, DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_contractor = contractor;
	}

	public ContractorModel GetContractor() {
		return m_contractor;
	}

	public override object GetData() {
		return m_contractor;
	}

	public override object[] GetParameters() {
		return null;
	}

	public override ViewMode2 GetViewMode() {
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation() {
		return AccessPermission.ContractorSave;
	}

	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.ContractorEdit;
	}

	/// <summary>
	///	保存先のキーが重複していたかどうか
	/// </summary>
	public override bool IsExpectedError() {
		// Any other code, including NoError, returns false.
		return (GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
	}

}
