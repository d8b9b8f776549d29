/*
 * Wraps an array of ExportOptions or an error, shown in table view with Internal scope. GetTables,
 * GetData and GetParameters all return the same array, which is null with the error-only
 * constructor.
 */
using System;

namespace DrataTra {
	internal sealed class TableResult3 : ResultBase {
		private ExportOptions[] tables;

		public TableResult3(DatabaseErrorCode code, Exception error) : base(code, error) {
			tables = null;
		}

		public TableResult3(ExportOptions[] tables) : base(DatabaseErrorCode.NoError, null) {
			this.tables = tables;
		}

		public TableResult3(ExportOptions[] tables, DatabaseErrorCode code, Exception error) : base(code, error) {
			this.tables = tables;
		}

		public ExportOptions[] GetTables() {
			return tables;
		}

		public override object GetData() {
			return tables;
		}

		public override object[] GetParameters() {
			return tables;
		}

		public override ViewMode2 GetViewMode() {
			return ViewMode2.Table;
		}

		public override AccessPermission GetOperation() {
			return AccessPermission.Iternal;
		}

		public override PermissionTarget GetChangeScope() {
			return PermissionTarget.Internal;
		}
	}
}
