/*
 * Carries the result of a single-item operation whose payload is a PositionMessage, together with
 * the ResultBase error code and exception. The one-argument constructor records success as NoError
 * with no exception, and GetData and GetGroup return the same stored object.
 */
using System;

internal sealed class DuplicateKeyException4 : ResultBase
{
    private PositionMessage _group;

    public DuplicateKeyException4(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _group = null;
    }

    public DuplicateKeyException4(PositionMessage info)
        : base(DatabaseErrorCode.NoError, null)
    {
        _group = info;
    }

    public DuplicateKeyException4(PositionMessage info, DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _group = info;
    }

    public PositionMessage GetGroup()
    {
        return _group;
    }

    public override Object GetData()
    {
        return _group;
    }

    public override Object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.FRCGroupRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FRCGroupAdd;
    }

    public override Boolean IsExpectedError()
    {
        // Only DuplicateUniqueKeyExpectedError counts as expected; NoError and every other code
        // return false.
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
