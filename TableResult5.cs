/// <summary>
/// Carries an array of column definitions as a database result shown in table view under
/// company-view access. The same array serves as both the untyped data and the parameter list, so
/// any change to it is seen through every getter.
/// </summary>
internal sealed class TableResult5 : ResultBase
{
    private ColumnDefinition[] _items;

    public TableResult5(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        // With no columns on this path, GetItems, GetData and GetParameters all return null.
        _items = null;
    }

    /// <summary>
    /// Success case; the items array is stored as passed, not copied.
    /// </summary>
    public TableResult5(ColumnDefinition[] items) : base(DatabaseErrorCode.NoError, null)
    {
        _items = items;
    }

    /// <summary>
    /// Allows returning partial columns alongside an error.
    /// </summary>
    public TableResult5(ColumnDefinition[] items, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        _items = items;
    }

    public ColumnDefinition[] GetItems()
    {
        return _items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return _items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // The array is returned through array covariance, so storing a non-ColumnDefinition
        // element via the object[] throws ArrayTypeMismatchException.
        return _items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.CompanyView;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.CompanyView;
    }
}
