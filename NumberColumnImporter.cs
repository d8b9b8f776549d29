/// <summary>
/// Reads the quantity; the total follows as price times quantity.
/// </summary>
internal sealed class NumberColumnImporter : ColumnImporter
{
    public NumberColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        decimal quantity;
        if (!AppContext.TryParseDecimal(GetField(fields), out quantity))
        {
            return UiText.FileLineInvalidNumber();
        }
        line.Quantity = quantity;
        return line.CalculateTotal();
    }
}
