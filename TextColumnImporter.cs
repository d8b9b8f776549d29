/// <summary>
/// Reads the price; the total follows as price times quantity.
/// </summary>
internal sealed class TextColumnImporter : ColumnImporter
{
    public TextColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        decimal price;
        if (!AppContext.TryParseDecimal(GetField(fields), out price))
        {
            return UiText.FileLineInvalidNumber();
        }
        line.Price = price;
        return line.CalculateTotal();
    }
}
