/*
 * Reports the FMA view result using only the base error code and exception. GetData returns null,
 * so callers get the status, view mode and permissions but no payload.
 */
using System;

/// <summary>
///	FMA表示画面の結果
/// </summary>
internal sealed class ViewFault : ResultBase {

	public ViewFault(DatabaseErrorCode errtype, Exception e) : base(errtype, e) {
	}

	public ViewFault() : base(DatabaseErrorCode.NoError, null) {
	}

	public override AccessPermission GetOperation() {
		return AccessPermission.FMAView;
	}

	public override ViewMode2 GetViewMode() {
		return ViewMode2.Single;
	}

	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.FMAView;
	}

	public override object GetData() {
		return null;
	}

}
