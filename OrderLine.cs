/// <summary>
/// Order line that computes Total as Price times Quantity and can fold that total into a single
/// unit.
/// </summary>
public sealed class OrderLine
{
    public bool IsTaxable;
    public TableDefinition3 Product;
    public decimal Price;
    public decimal Quantity;
    public decimal Total;
    public ItemDetails Account;
    public AccountChoice Contract;
    public string Note;
    public ReportRow Customer;
    public string Reference;
    public string Code;
    public System.DateTime CreatedAt;
    public OrderLine()
    {
    }

    public string CalculateTotal()
    {
        decimal total = new decimal(0);
        try
        {
            // Decimal multiplication throws OverflowException beyond the decimal range. In that
            // case Total keeps its old value and the error text is returned instead of null.
            total = this.Price * this.Quantity;
        }
        catch (System.OverflowException)
        {
            return UiText.OrderLineOverflowError();
        }

        this.Total = total;
        return null;
    }

    public string Normalize()
    {
        // Keeps Price times Quantity equal to Total: Price 2.5, Quantity 4, Total 10 becomes Price
        // 10, Quantity 1.
        this.Quantity = new decimal(1);
        this.Price = this.Total;
        return null;
    }
}
