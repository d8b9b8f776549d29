/// <summary>
/// Fixed columns of the budget grid, by column id.
/// </summary>
internal enum ColumnSlot
{
    Id = -1,
    Name = -2,
    Total = -3,
}
