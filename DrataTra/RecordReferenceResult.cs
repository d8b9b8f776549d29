/*
 * Holds the outcome of deleting a CSV import data group: an EmptyRequest4 record or an error code.
 * It is shown as a single record and checked against the CSVImportDataGroupDelete permission. A
 * string-key overload keeps the key that was involved when the delete hit a reference conflict.
 */
using System;

namespace DrataTra {
	internal sealed class RecordReferenceResult : ResultBase {
		private EmptyRequest4 record;
		private string recordKey;

		/// <summary>
		/// Error path with no record; recordKey also stays null here, unlike in the key overload.
		/// </summary>
		public RecordReferenceResult(DatabaseErrorCode code, Exception error) : base(code, error) {
			record = null;
		}

		public RecordReferenceResult(EmptyRequest4 record) : base(DatabaseErrorCode.NoError, null) {
			this.record = record;
		}

		public RecordReferenceResult(EmptyRequest4 record, DatabaseErrorCode code, Exception error) : base(code, error) {
			this.record = record;
		}

		/// <summary>
		/// This overload always reports DeletedRecordHaveReferenced, so IsExpectedError is true
		/// and GetRecord returns null.
		/// </summary>
		public RecordReferenceResult(string key, Exception error) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, error) {
			record = null;
			recordKey = key;
		}

		public string GetRecordKey() {
			return recordKey;
		}

		public EmptyRequest4 GetRecord() {
			return record;
		}

		public override object GetData() {
			return record;
		}

		/// <summary>
		/// No parameters are exposed; callers read the record through GetData or GetRecord.
		/// </summary>
		public override object[] GetParameters() {
			return null;
		}

		public override ViewMode2 GetViewMode() {
			return ViewMode2.Single;
		}

		public override AccessPermission GetOperation() {
			return AccessPermission.CSVImportDataGroupDelete;
		}

		public override PermissionTarget GetChangeScope() {
			return PermissionTarget.CSVImportDataGroupDelete;
		}

		/// <summary>
		/// Expected only for the referenced-record code; any other error code is reported as
		/// unexpected.
		/// </summary>
		public override bool IsExpectedError() {
			return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
		}
	}
}
