/*
 * A ResultBase describing the outcome of a budget group delete. It always reports a single view
 * mode, the BudgetGroupDelete permission and scope, and no parameters. The constructors choose
 * between carrying an error code with an exception, a record, or a text list of names. GetData
 * hands back the record, and IsExpectedError singles out the referenced-record code.
 */
using System;
using System.Diagnostics.CodeAnalysis;

internal sealed class ReferencedDeleteException : ResultBase
{
    /// <summary>
    /// Set only by the constructors that take an EmptyPageItem; otherwise it is null, and GetData
    /// and GetInnerRecord return null.
    /// </summary>
    private EmptyPageItem innerRecord;

    /// <summary>
    /// Set only by the name-list constructor; GetRecordName returns null for results built any
    /// other way.
    /// </summary>
    private string recordName;

    public ReferencedDeleteException(DatabaseErrorCode statusCode, Exception baseExcep)
        : base(statusCode, baseExcep)
    {
        this.innerRecord = null;
    }

    /// <summary>
    /// Reports NoError with no exception, so IsExpectedError is false for results built this way.
    /// </summary>
    public ReferencedDeleteException(EmptyPageItem budgetGroup)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.innerRecord = budgetGroup;
    }
    public ReferencedDeleteException(EmptyPageItem budgetGroup, DatabaseErrorCode statusCode, Exception baseExcep)
        : base(statusCode, baseExcep)
    {
        this.innerRecord = budgetGroup;
    }

    /// <summary>
    /// Always uses the referenced-record code, so IsExpectedError is true for results built this
    /// way.
    /// </summary>
    public ReferencedDeleteException(string deletedChildrenNameListString, Exception baseExcep)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, baseExcep)
    {
        this.innerRecord = null;
        this.recordName = deletedChildrenNameListString;
    }

    #region Public Property
    public string GetRecordName()
    {
        return this.recordName;
    }
    public EmptyPageItem GetInnerRecord()
    {
        return this.innerRecord;
    }
    #endregion

    public override object GetData()
    {
        return innerRecord;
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
        return AccessPermission.BudgetGroupDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetGroupDelete;
    }

    public override bool IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}
