/*
 * Result object that carries a CommandRequest with a database error code and inner exception, and
 * reports itself as a single-item save. IsExpectedError is not overridden here, so ResultBase's
 * version applies.
 */
using System;

internal sealed class ImportGroupException : ResultBase
{
    private CommandRequest ToSave;

    // Constructors
    public ImportGroupException(DatabaseErrorCode eid, Exception inner)
        : base(eid, inner) { this.ToSave = null; }
    /// <summary>
    /// Success form with NoError and no inner exception; the request is returned by both GetGroup
    /// and GetData.
    /// </summary>
    public ImportGroupException(
        CommandRequest ToSave)
        : base(DatabaseErrorCode.NoError, null) { this.ToSave = ToSave; }
    public ImportGroupException(
        CommandRequest ToSave,
        DatabaseErrorCode eid, Exception inner)
        : base(eid, inner) { this.ToSave = ToSave; }

    public CommandRequest GetGroup() { return ToSave; }

    public override object GetData() { return ToSave; }
    public override object[] GetParameters() { return null; }
    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }
    public override AccessPermission GetOperation() { return AccessPermission.PaysCSVImportDataGroupSave; }
    public override PermissionTarget GetChangeScope() { return PermissionTarget.PaysCSVImportDataGroupEdit; }
}
