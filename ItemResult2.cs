/*
 * Holds a single EmptyRequest with a database error code and an optional exception. It can also
 * carry a display name for a duplicate-key outcome that IsExpectedError reports as expected rather
 * than as a failure.
 */
using System;

internal sealed class ItemResult2 : ResultBase, IDisplayable {
    private EmptyRequest record;
    private string displayName;

    public ItemResult2(DatabaseErrorCode errorCode, Exception exceptionData) : base(errorCode, exceptionData) {
        record = null;
    }

    public ItemResult2(EmptyRequest record) : base(DatabaseErrorCode.NoError, null) {
        this.record = record;
    }

    public ItemResult2(EmptyRequest record, DatabaseErrorCode errorCode, Exception exceptionData) : base(errorCode, exceptionData) {
        this.record = record;
    }

    /// <summary>
    /// This is the only constructor that sets displayName, and it fixes the code to
    /// DuplicateUniqueKeyExpectedError; the other constructors leave displayName null and record
    /// null here as well.
    /// </summary>
    public ItemResult2(string displayName, Exception exceptionData) : base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, exceptionData) {
        record = null;
        this.displayName = displayName;
    }

    public EmptyRequest GetRecord() {
        return record;
    }

    public override object GetData() {
        return record;
    }

    public override object[] GetParameters() {
        return null;
    }

    public override ViewMode2 GetViewMode() {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation() {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope() {
        return PermissionTarget.Internal;
    }

    /// <summary>
    /// True only when the stored code is DuplicateUniqueKeyExpectedError, the code passed by the
    /// display-name constructor.
    /// </summary>
    public override bool IsExpectedError() {
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }

    public string GetDisplayName() {
        return displayName;
    }
}
