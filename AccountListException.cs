/// <summary>
/// Wraps the outcome of an account lookup as a ResultBase: an ItemDetails array, an error code and
/// exception, or both. It is shown as a table under the AccountView operation and change scope. The
/// accounts-only constructor records DatabaseErrorCode.NoError with no exception. The error-only
/// constructor leaves the array null.
/// </summary>
internal sealed class AccountListException : ResultBase
{
    private ItemDetails[] accounts;
    public AccountListException(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.accounts = null;
    }

    public AccountListException(ItemDetails[] accounts) : base(DatabaseErrorCode.NoError, null)
    {
        this.accounts = accounts;
    }

    public AccountListException(ItemDetails[] accounts, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.accounts = accounts;
    }

    public ItemDetails[] GetAccounts()
    {
        return this.accounts;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return this.accounts;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // ItemDetails[] is handed out as object[] through array covariance, so storing any
        // non-ItemDetails object into the returned array throws ArrayTypeMismatchException.
        return this.accounts;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.AccountView;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.AccountView;
    }
}
