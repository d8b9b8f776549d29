/*
 * Carries one pay-direction node together with the base error code and exception. The overrides
 * describe it to the base as a single-value view under the pay-direction insert operation and the
 * pay-direction add target.
 */
using System;
/// <summary>
/// Result holding one pay direction. GetValues always returns null because this is a single-value
/// view.
/// </summary>
internal sealed class PayDirectionResult2 : ResultBase {
        private IndexNode payDirection;
        public PayDirectionResult2(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
            // On this error-only path the node is set to null, so GetPayDirection and GetData both
            // return null.
            this.payDirection = null;
        }
        public PayDirectionResult2(IndexNode payDirection) : base(DatabaseErrorCode.NoError, null) {
            this.payDirection = payDirection;
        }
        /// <summary>
        /// A node and an error code can be stored together, so callers cannot assume the node is
        /// null whenever the code is not NoError.
        /// </summary>
        public PayDirectionResult2(IndexNode payDirection, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
            this.payDirection = payDirection;
        }
        public IndexNode GetPayDirection() {
            return this.payDirection;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object GetData() {
            return this.payDirection;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override object[] GetParameters() {
            return null;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override ViewMode2 GetViewMode() {
            return ViewMode2.Single;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override AccessPermission GetOperation() {
            return AccessPermission.FMAPayDirectionRequestInsert;
        }
        [System.Runtime.CompilerServices.SpecialName]
        public override PermissionTarget GetChangeScope() {
            return PermissionTarget.FMAPayDirectionAdd;
        }
        /// <summary>
        /// Lets callers tell a rejected duplicate insert apart from other database errors.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override bool IsExpectedError() {
            // Only DuplicateUniqueKeyExpectedError counts as expected; any other code, NoError
            // included, returns false.
            return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
        }
    }
