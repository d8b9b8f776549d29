/// <summary>
/// Source of the values of a report column.
/// </summary>
internal enum ColumnSource
{
    Fact = 0,
    Plan = 1,
    Prediction = 2,
}
