internal sealed class TableResult5 : ResultBase
{
    private ColumnDefinition[] _items;

    public TableResult5(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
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
    public override object __n54fb296868dae30559efabf8()
    {
        return _items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetPayloadItems()
    {
        return _items;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 __nc5df0957ca48ef602badf0cc()
    {
        return ViewMode2.Table;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperationKind()
    {
        return AccessPermission.CompanyView;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetScopeKind()
    {
        return PermissionTarget.CompanyView;
    }
}
