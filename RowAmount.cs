/// <summary>
/// One entry's amount and the id of the row (year row) it is booked to, summed into the budget
/// grid.
/// </summary>
internal struct RowAmount
{
    public int Id;
    public decimal Amount;
}
