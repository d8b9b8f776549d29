/*
 * Holds an array of report rows together with the base error code and exception. The overrides
 * describe it to the base as a table view, with ReportView as both operation and change target.
 */
using System;

/// <summary>
/// Result carrying report rows. The error-only constructor leaves the rows null, so callers must
/// check the error code before using them.
/// </summary>
internal sealed class TableReportResult : ResultBase {
        private ProfileEntry[] rows;
        public TableReportResult(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
            this.rows = null;
        }
        public TableReportResult(ProfileEntry[] rows) : base(DatabaseErrorCode.NoError, null) {
            this.rows = rows;
        }
        public TableReportResult(ProfileEntry[] rows, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
            // Rows and an error code can be stored together, so a nonzero error code does not by
            // itself mean the rows are null.
            this.rows = rows;
        }
        public ProfileEntry[] GetRows() {
            return this.rows;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object GetData() {
            return this.rows;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object[] GetParameters() {
            // The same array reference is returned as both data and parameters, so a change made
            // through one is seen through the other and in GetRows.
            return this.rows;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override ViewMode2 GetViewMode() {
            return ViewMode2.Table;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override AccessPermission GetOperation() {
            return AccessPermission.ReportView;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override PermissionTarget GetChangeScope() {
            return PermissionTarget.ReportView;
        }
    }
