/*
 * Carries one ColumnDefinition2 as the result of a CSV-import-data edit, shown as a single item.
 * Its operation is CSVImportDataRequestEdit and its change scope is CSVImportDataEdit. Callers
 * reach the data through GetCsvImportData or through the untyped GetData; both return the same
 * reference.
 */
using System;

internal sealed class CsvImportResponse : ResultBase
{
	private ColumnDefinition2 csvImportData;

	/// <summary>
	/// Error-only form: the data stays null.
	/// </summary>
	public CsvImportResponse(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		csvImportData = null;
	}

	/// <summary>
	/// Success form: reports NoError with no exception.
	/// </summary>
	public CsvImportResponse(ColumnDefinition2 csvImportData) : base(DatabaseErrorCode.NoError, null)
	{
		this.csvImportData = csvImportData;
	}

	public CsvImportResponse(ColumnDefinition2 csvImportData, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
	{
		this.csvImportData = csvImportData;
	}

	public ColumnDefinition2 GetCsvImportData()
	{
		return csvImportData;
	}

	public override object GetData()
	{
		return csvImportData;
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
		return AccessPermission.CSVImportDataRequestEdit;
	}

	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.CSVImportDataEdit;
	}
}
