/// <summary>
/// One slot (day or month column) of the budget chart: its label, the summed payments and
/// collections, the header total and the balance at its end.
/// </summary>
internal sealed class ChartEntry
{
    public string Label;
    public decimal Payments;
    public decimal Collections;
    public decimal Total;
    public decimal Balance;
}
