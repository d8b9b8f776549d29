/*
 * Carries the result of the CSV import data view as a ResultBase: an error code and exception plus
 * an array of row entries, reported in table mode. The descriptors-only constructor records
 * success as NoError with no exception, and GetData, GetParameters and GetImportRows all return
 * the same array instance.
 */
using System;

internal sealed class CsvImportDataViewException : ResultBase
{
    private RecordEntry2[] _table;

    /// <summary>
    /// The table is null on this path; GetParameters and GetImportRows then return null.
    /// </summary>
    public CsvImportDataViewException(DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _table = null;
    }

    public CsvImportDataViewException(RecordEntry2[] descriptors)
        : base(DatabaseErrorCode.NoError, null)
    {
        _table = descriptors;
    }

    public CsvImportDataViewException(RecordEntry2[] descriptors, DatabaseErrorCode code, Exception exc)
        : base(code, exc)
    {
        _table = descriptors;
    }

    public RecordEntry2[] GetImportRows()
    {
        return _table;
    }

    public override Object GetData()
    {
        return _table;
    }

    public override Object[] GetParameters()
    {
        // The RecordEntry2 array is handed out as Object[] through array covariance, so callers
        // get the row entries themselves as the parameters.
        return _table;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.CSVImportDataView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.CSVImportDataView;
    }
}
