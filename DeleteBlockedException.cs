/*
 * Carries the result of a delete on a single record: an error code and exception from ResultBase,
 * plus either the affected record or a name string. The name-and-exception constructor fixes the
 * code to DeletedRecordHaveReferenced, which IsExpectedError reports as expected, and leaves the
 * record null.
 */
using System;

internal sealed class DeleteBlockedException : ResultBase
{
    private BasicRecord2 _record;
    private String _name;

    public DeleteBlockedException(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _record = null;
    }

    public DeleteBlockedException(BasicRecord2 record)
        : base(DatabaseErrorCode.NoError, null)
    {
        _record = record;
    }

    public DeleteBlockedException(BasicRecord2 record, DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _record = record;
    }

    public DeleteBlockedException(String name, Exception exc)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exc)
    {
        _record = null;
        // _name is set only here; every other constructor leaves it null, so GetReason returns
        // null for those instances.
        _name = name;
    }

    public String GetReason()
    {
        return _name;
    }

    public BasicRecord2 GetRecord()
    {
        return _record;
    }

    public override Object GetData()
    {
        return _record;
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
        return AccessPermission.CompanyDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.CompanyDelete;
    }

    public override Boolean IsExpectedError()
    {
        // True only for DeletedRecordHaveReferenced, so results built by the name constructor
        // always count as expected.
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
