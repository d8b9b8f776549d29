using System;

/// <summary>
/// Result carrying a DayItem and a database error code; it reports the template insert permission
/// and target.
/// </summary>
sealed class ResponseError : ResultBase {
    private DayItem payload;
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public ResponseError(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception) {
        // An error result carries no payload.
        this.payload = null;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ResponseError(DayItem item) : base(DatabaseErrorCode.NoError, null) {
        // A result built this way has no error and no exception.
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

    public override object __n54fb296868dae30559efabf8() {
        return this.payload;
    }

    public override object[] __nde4545c9c54ad2bbd1bfe625() {
        // This type has no list content; it is always a single result.
        return null;
    }

    public override ViewMode2 __nc5df0957ca48ef602badf0cc() {
        return ViewMode2.Single;
    }

    public override AccessPermission __n2d1055cb24a29e87913e5fe0() {
        return AccessPermission.PaymentRegisterTemplateRequestInsert;
    }

    public override PermissionTarget __nfd87301868db1bcc5fdb18f5() {
        return PermissionTarget.PaymentRegisterTemplateAdd;
    }
}
