/// <summary>
/// Reads the line's reference.
/// </summary>
internal sealed class RateColumnImporter : ColumnImporter
{
    public RateColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        line.Reference = GetField(fields);
        return null;
    }
}
