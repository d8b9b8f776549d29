/*
 * Three of these classes pair an optional record with a DatabaseErrorCode and an exception, both
 * handed to ResultBase, and report fixed values for view mode, parameters, operation and change
 * scope, so only the carried object and the error code differ between instances.
 * DeletedRecordError and DuplicateKeyError decide IsExpectedError by comparing the stored error
 * code with one specific value, while ResultError does not override it. SizeLimitError passes its
 * argument to SaltedKey and answers KeyOffset with a constant.
 */
using System;

/// <summary>
/// Error result with a fixed access code and category; the single-argument constructor carries the
/// detail with no database error or exception.
/// </summary>
sealed class ResultError : ResultBase
{
    /// <summary>
    /// Stays null when the error is built from a code and exception alone, so GetDetail and GetData
    /// can return null.
    /// </summary>
    private RefTarget m_Detail;

    public ResultError(DatabaseErrorCode p0, Exception p1) : base(p0, p1)
    {
        m_Detail = null;
    }

    public ResultError(RefTarget p0) : base(DatabaseErrorCode.NoError, null)
    {
        m_Detail = p0;
    }

    public ResultError(RefTarget p0, DatabaseErrorCode p1, Exception p2) : base(p1, p2)
    {
        m_Detail = p0;
    }

    public RefTarget GetDetail()
    {
        return m_Detail;
    }

    public override object GetData()
    {
        // Exposes the same reference as GetDetail, letting callers that only hold a ResultBase
        // reach the detail without casting.
        return m_Detail;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        // Operation and change scope ignore every constructor argument, so each ResultError
        // reports this CSV import insert pair.
        return AccessPermission.PaysCSVImportDataRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaysCSVImportDataAdd;
    }
}

sealed class SizeLimitError : SaltedKey
{
    public SizeLimitError(int p0) : base(p0)
    {
    }

    /// <summary>
    /// Fixed size limit of 80,000,000, whatever value was passed to the constructor.
    /// </summary>
    public override int KeyOffset()
    {
        return 80000000;
    }
}

sealed class DeletedRecordError : ResultBase
{
    private EmptyRequest5 m_Record;

    public DeletedRecordError(DatabaseErrorCode p0, Exception p1) : base(p0, p1)
    {
        m_Record = null;
    }

    /// <summary>
    /// Uses NoError, so IsExpectedError returns false for an error made this way.
    /// </summary>
    public DeletedRecordError(EmptyRequest5 p0) : base(DatabaseErrorCode.NoError, null)
    {
        m_Record = p0;
    }

    public DeletedRecordError(EmptyRequest5 p0, DatabaseErrorCode p1, Exception p2) : base(p1, p2)
    {
        m_Record = p0;
    }

    public EmptyRequest5 GetRecord()
    {
        return m_Record;
    }

    public override object GetData()
    {
        return m_Record;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    /// <summary>
    /// True only when the database code is DeletedRecordHaveReferenced.
    /// </summary>
    public override bool IsExpectedError()
    {
        // For example, (DeletedRecordHaveReferenced, ex) gives true, while (record) alone has
        // NoError and gives false.
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}

sealed class DuplicateKeyError : ResultBase, IDisplayable
{
    private LevelRecord m_Record;
    /// <summary>
    /// Set only by the (string, Exception) constructor and null for every other constructor.
    /// </summary>
    private string m_DisplayName;

    public DuplicateKeyError(DatabaseErrorCode p0, Exception p1) : base(p0, p1)
    {
        m_Record = null;
    }

    /// <summary>
    /// With NoError and no display name, IsExpectedError is false and GetDisplayName returns null.
    /// </summary>
    public DuplicateKeyError(LevelRecord p0) : base(DatabaseErrorCode.NoError, null)
    {
        m_Record = p0;
    }

    public DuplicateKeyError(LevelRecord p0, DatabaseErrorCode p1, Exception p2) : base(p1, p2)
    {
        m_Record = p0;
    }

    /// <summary>
    /// Built from a display name only, this error always carries DuplicateUniqueKeyExpectedError,
    /// so IsExpectedError returns true; the record is null.
    /// </summary>
    public DuplicateKeyError(string p0, Exception p1) : base(DatabaseErrorCode.DuplicateUniqueKeyExpectedError, p1)
    {
        m_Record = null;
        m_DisplayName = p0;
    }

    public string GetDisplayName()
    {
        return m_DisplayName;
    }

    public LevelRecord GetRecord()
    {
        return m_Record;
    }

    public override object GetData()
    {
        // Returns the record, not the display name, so an error built from a display name yields
        // null here.
        return m_Record;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    /// <summary>
    /// Other constructors give true only if the given code is DuplicateUniqueKeyExpectedError.
    /// </summary>
    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }
}
