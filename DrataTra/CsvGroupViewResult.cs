/*
 * Wraps the result of a grouped CSV import data view: either an error code with its exception, or
 * an array of CacheNode groups shown in table mode.
 */
using System;

namespace DrataTra {

	internal sealed class CsvGroupViewResult : ResultBase {
		private CacheNode[] groups;

		/// <summary>
		/// On this error path groups is null, so GetGroups, GetData and GetParameters all return
		/// null.
		/// </summary>
		public CsvGroupViewResult(DatabaseErrorCode code, Exception error) : base(code, error) {
			groups = null;
		}

		public CsvGroupViewResult(CacheNode[] groups) : base(DatabaseErrorCode.NoError, null) {
			this.groups = groups;
		}

		public CsvGroupViewResult(CacheNode[] groups, DatabaseErrorCode code, Exception error) : base(code, error) {
			this.groups = groups;
		}

		public CacheNode[] GetGroups() {
			return groups;
		}

		public override object GetData() {
			return groups;
		}

		/// <summary>
		/// Returns the same array instance as GetData, passed as object[] through array covariance.
		/// </summary>
		public override object[] GetParameters() {
			return groups;
		}

		public override ViewMode2 GetViewMode() {
			return ViewMode2.Table;
		}

		public override AccessPermission GetOperation() {
			return AccessPermission.CSVImportDataGroupView;
		}

		public override PermissionTarget GetChangeScope() {
			return PermissionTarget.CSVImportDataGroupView;
		}
	}
}
