/*
 * Carries the outcome of deleting an FMA group: the group record or an error, shown in
 * single-record view under the FMAGroupDelete permission.
 */
using System;

namespace DrataTra {
	internal sealed class FmaGroupResult : ResultBase {
		private PlaceholderRecord fmaGroup;
		private string fmaGroupKey;

		public FmaGroupResult(DatabaseErrorCode code, Exception error) : base(code, error) {
			fmaGroup = null;
		}

		public FmaGroupResult(PlaceholderRecord group) : base(DatabaseErrorCode.NoError, null) {
			fmaGroup = group;
		}

		public FmaGroupResult(PlaceholderRecord group, DatabaseErrorCode code, Exception error) : base(code, error) {
			fmaGroup = group;
		}

		/// <summary>
		/// Reference-conflict overload: the code is fixed to DeletedRecordHaveReferenced, and a key
		/// is kept in place of a record.
		/// </summary>
		public FmaGroupResult(string key, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error) {
			fmaGroup = null;
			fmaGroupKey = key;
		}

		public string GetFmaGroupKey() {
			return fmaGroupKey;
		}

		public PlaceholderRecord GetFmaGroup() {
			return fmaGroup;
		}

		public override object GetData() {
			return fmaGroup;
		}

		public override object[] GetParameters() {
			return null;
		}

		public override ViewMode2 GetViewMode() {
			return ViewMode2.Single;
		}

		public override AccessPermission GetOperation() {
			return AccessPermission.FMAGroupDelete;
		}

		public override PermissionTarget GetChangeScope() {
			return PermissionTarget.FMAGroupDelete;
		}

		/// <summary>
		/// Only the referenced-record code counts as expected. The key overload always produces it,
		/// and other constructors produce it only when that code is passed in.
		/// </summary>
		public override bool IsExpectedError() {
			return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
		}
	}
}
