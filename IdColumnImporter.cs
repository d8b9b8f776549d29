/// <summary>
/// Reads the line's code.
/// </summary>
internal sealed class IdColumnImporter : ColumnImporter
{
    public IdColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        line.Code = GetField(fields);
        return null;
    }
}
