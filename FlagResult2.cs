/*
 * Wraps one boolean outcome together with the base error code and exception. The overrides
 * describe it to the base as a single-value view under the FMAView operation and change target.
 */
using System;

/// <summary>
/// Single boolean result; the error-only constructor leaves the flag false.
/// </summary>
internal sealed class FlagResult2 : ResultBase {
        private bool flag;
        public FlagResult2(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
        }
        public FlagResult2(bool flag, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
            this.flag = flag;
        }
        /// <summary>
        /// Shorthand for a successful result: the base gets NoError and a null exception.
        /// </summary>
        public FlagResult2(bool flag) : base(DatabaseErrorCode.NoError, null) {
            this.flag = flag;
        }
        public bool GetFlag() {
            return this.flag;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override AccessPermission GetOperation() {
            return AccessPermission.FMAView;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override ViewMode2 GetViewMode() {
            return ViewMode2.Single;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override PermissionTarget GetChangeScope() {
            return PermissionTarget.FMAView;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object GetData() {
            return this.flag;
        }
    }
