/// <summary>
/// Holds the result of a product lookup as a ResultBase: a TableDefinition3 array, an error code
/// and exception, or both. It is shown as a table under the FMAView operation and change scope.
/// </summary>
internal sealed class ProductsException : ResultBase
{
    private TableDefinition3[] products;
    /// <summary>
    /// The error-only form leaves products null, so GetProducts, GetData and GetParameters all
    /// return null.
    /// </summary>
    public ProductsException(DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.products = null;
    }

    /// <summary>
    /// The success form records NoError with no exception and stores a reference to the given
    /// array, not a copy.
    /// </summary>
    public ProductsException(TableDefinition3[] products) : base(DatabaseErrorCode.NoError, null)
    {
        this.products = products;
    }

    public ProductsException(TableDefinition3[] products, DatabaseErrorCode errorCode, System.Exception exception) : base(errorCode, exception)
    {
        this.products = products;
    }

    public TableDefinition3[] GetProducts()
    {
        return this.products;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object GetData()
    {
        return this.products;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override object[] GetParameters()
    {
        // Returns the same array as GetData, so callers can change the stored products through it.
        return this.products;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override AccessPermission GetOperation()
    {
        return AccessPermission.FMAView;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FMAView;
    }
}
