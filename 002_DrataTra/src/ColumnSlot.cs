/// <summary>
/// Fixed columns of the budget grid, by column id.
/// </summary>
internal enum ColumnSlot
{
    Id = 0,
    Name = 1,
    Total = 2,
}
