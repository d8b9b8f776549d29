/*
 * Result types returned by budget template operations, each passing an error code and exception to
 * ResultBase and adding its own data. Through overrides, every result reports the data it carries,
 * whether it is shown as a single record or a table, and which operation and change scope apply.
 * Each result has three shared constructors: one for failure that leaves the data null, one for
 * success that sets NoError, and one that takes both data and an error code. ByteTriple is a plain
 * holder of three byte arrays. The two empty classes only add parameterless constructors to their
 * base types.
 */
using System;

internal sealed class BudgetTemplateStub : Messages
{
    public BudgetTemplateStub()
    {
    }
}

internal sealed class EmptyRow : NodeBase
{
    public EmptyRow()
    {
    }
}

/// <summary>
/// Результат удаления шаблона бюджета
/// </summary>
internal sealed class DeleteBlockedResult : ResultBase
{
    private EmptyItem2 budget;
    /// <summary>
    /// Set only by the constructor for a delete blocked by a reference; every other constructor
    /// leaves it null.
    /// </summary>
    private string referenceName;

    /// <summary>
    /// The budget stays null whenever the result comes from a failure.
    /// </summary>
    public DeleteBlockedResult(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        budget = null;
    }

    /// <summary>
    /// A success result with NoError and no exception; GetData and GetBudget both return this
    /// budget.
    /// </summary>
    public DeleteBlockedResult(EmptyItem2 budget) : base(DatabaseErrorCode.NoError, null)
    {
        this.budget = budget;
    }

    /// <summary>
    /// Lets a caller pair a budget with any error code, including DeletedRecordHaveReferenced, in
    /// which case IsExpectedError is true but referenceName stays null.
    /// </summary>
    public DeleteBlockedResult(EmptyItem2 budget, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.budget = budget;
    }

    /// <summary>
    /// This constructor always sets the code to DeletedRecordHaveReferenced, so
    /// IsExpectedError returns true for it and referenceName names the blocking record.
    /// </summary>
    public DeleteBlockedResult(string referenceName, Exception exception) : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        budget = null;
        this.referenceName = referenceName;
    }

    public string GetReferenceName()
    {
        return referenceName;
    }

    public EmptyItem2 GetBudget()
    {
        return budget;
    }

    public override object GetData()
    {
        return budget;
    }

    public override object[] GetParameters()
    {
        // A delete result carries no payload list, only the single budget from GetData.
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetTemplateDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetTemplateDelete;
    }

    /// <summary>
    /// Returns false for NoError as well, so it tells this one failure apart from other failures,
    /// not success from failure.
    /// </summary>
    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}

/// <summary>
/// Table result over an array of budget records, reported under the Iternal operation and the
/// Internal scope rather than a budget template permission; GetParameters is left to ResultBase.
/// </summary>
internal sealed class TableResult2 : ResultBase
{
    private BudgetRecord[] records;

    public TableResult2(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        records = null;
    }

    public TableResult2(BudgetRecord[] records) : base(DatabaseErrorCode.NoError, null)
    {
        this.records = records;
    }

    public TableResult2(BudgetRecord[] records, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.records = records;
    }

    public BudgetRecord[] GetRecords()
    {
        return records;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override object GetData()
    {
        return records;
    }
}

/// <summary>
/// Результат просмотра шаблонов бюджетов
/// </summary>
internal sealed class TableViewResult : ResultBase
{
    private LookupEntry[] views;

    public TableViewResult(DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        views = null;
    }

    public TableViewResult(LookupEntry[] views) : base(DatabaseErrorCode.NoError, null)
    {
        this.views = views;
    }

    public TableViewResult(LookupEntry[] views, DatabaseErrorCode errorCode, Exception exception) : base(errorCode, exception)
    {
        this.views = views;
    }

    public LookupEntry[] GetViews()
    {
        return views;
    }

    public override object GetData()
    {
        return views;
    }

    /// <summary>
    /// Views serve both as the data and the payload list, so both are null after a failed request.
    /// </summary>
    public override object[] GetParameters()
    {
        return views;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetTemplateView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetTemplateView;
    }
}

/// <summary>
/// Holds three byte arrays as given, without copying or checking them.
/// </summary>
internal sealed class ByteTriple
{
    private byte[] first;
    private byte[] second;
    private byte[] third;

    /// <summary>
    /// Only the constructor calls the private setters, so the three references cannot be replaced
    /// from outside after construction.
    /// </summary>
    public ByteTriple(byte[] first, byte[] second, byte[] third)
    {
        SetFirst(first);
        SetSecond(second);
        SetThird(third);
    }

    public byte[] GetFirst()
    {
        return first;
    }

    private void SetFirst(byte[] value)
    {
        first = value;
    }

    public byte[] GetSecond()
    {
        return second;
    }

    private void SetSecond(byte[] value)
    {
        second = value;
    }

    public byte[] GetThird()
    {
        return third;
    }

    private void SetThird(byte[] value)
    {
        third = value;
    }
}
