/// <summary>
/// Reads the total of a line that has no price and quantity columns; it becomes one unit at that price.
/// </summary>
internal sealed class DefaultColumnImporter : ColumnImporter
{
    public DefaultColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        decimal total;
        if (!AppContext.TryParseDecimal(GetField(fields), out total))
        {
            return UiText.FileLineInvalidNumber();
        }
        line.Total = total;
        return line.Normalize();
    }
}
