/// <summary>
/// Sum of a budget grid cell computed from its child rows, or the error that stopped it.
/// </summary>
internal struct CellResult
{
    public decimal Amount;
    public string ErrorText;
}
