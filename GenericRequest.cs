/*
 * Wraps an entry payload and error code as a single-view edit result, and adds a resource subclass
 * plus a keyed type with a fixed offset.
 */
using System;

internal sealed class EditException : ResultBase
{
    private EntryData _data;

    /// <summary>
    /// Error-only result: the payload stays null, so GetPayload and GetData return null.
    /// </summary>
    public EditException(DatabaseErrorCode t, Exception e) : base(t, e) { _data = null; }
    /// <summary>
    /// Success case, recorded as NoError with no exception.
    /// </summary>
    public EditException(EntryData data) : base(DatabaseErrorCode.NoError, null) { _data = data; }
    public EditException(EntryData data, DatabaseErrorCode t, Exception e) : base(t, e) { _data = data; }

    public EntryData GetPayload() { return _data; }
    public override object GetData() { return _data; }
    public override object[] GetParameters() { return null; }
    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }
    public override AccessPermission GetOperation() { return AccessPermission.CompanyRequestEdit; }
    public override PermissionTarget GetChangeScope() { return PermissionTarget.CompanyEdit; }
}

internal sealed class DefaultFault : UiResources
{
    public DefaultFault() { }
}

internal sealed class CodedFault : SaltedKey
{
    public CodedFault(int testId) : base(testId) { }

    /// <summary>
    /// The same constant for every instance, whatever testId was passed.
    /// </summary>
    public override int KeyOffset() { return 260000000; }
}
