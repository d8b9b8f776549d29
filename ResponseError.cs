/*
 * Wraps an optional DayItem as a single-item result with a fixed operation and change scope. The
 * error code and exception are passed up to ResultBase.
 */
using System;

sealed class ResponseError : ResultBase {
    private DayItem payload;
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public ResponseError(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
        // An error result carries no item.
        this.payload = null;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ResponseError(DayItem item) : base(DatabaseErrorCode.NoError, null) {
        // A result built around an item records NoError and no exception.
        this.payload = item;
    }

    public ResponseError(DayItem item, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
        this.payload = item;
    }
    #endregion

    /// <summary>
    /// Data object
    /// </summary>
    public DayItem GetPayload() {
        return this.payload;
    }

    public override object GetData() {
        return this.payload;
    }

    public override object[] GetParameters() {
        // Carries no parameters; callers get null, not an empty array.
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.PaymentRegisterTemplateRequestInsert;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.PaymentRegisterTemplateAdd;
    }
}
