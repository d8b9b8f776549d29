/*
 * Carries the result of editing an FMA group. The base class keeps the error code and exception,
 * while m_group keeps the group record, left null by the error-only constructor. It reports a
 * single-item view, no parameters, the group-request-edit operation and the group-edit scope.
 */
using System;

/// <summary>
///	FMAにおける各グループの編集結果
/// </summary>
internal sealed class FmaGroupFault : ResultBase {

	private DetailRecord3 m_group;

	public FmaGroupFault(DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_group = null;
	}

	public FmaGroupFault(DetailRecord3 group) : base(DatabaseErrorCode.NoError, null) {
		m_group = group;
	}

	public FmaGroupFault(DetailRecord3 group, DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
		m_group = group;
	}

	public DetailRecord3 GetGroupRequest() {
		return m_group;
	}

	public override object GetData() {
		return m_group;
	}

	public override object[] GetParameters() {
		return null;
	}

	public override ViewMode2 GetViewMode() {
		return ViewMode2.Single;
	}

	public override AccessPermission GetOperation() {
		return AccessPermission.FMAGroupRequestEdit;
	}

	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.FMAGroupEdit;
	}

}
