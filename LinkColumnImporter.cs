/// <summary>
/// Finds the line's category by its label among the loaded ones.
/// </summary>
internal sealed class LinkColumnImporter : ColumnImporter
{
    private SchemaTable links;

    public LinkColumnImporter(int position, DetailRecord options, SchemaTable links) : base(position, options)
    {
        this.links = links;
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        string field = GetField(fields);
        if (this.links.GetColumns() != null)
        {
            foreach (ItemDetails item in this.links.GetColumns())
            {
                if (item.GetLabel() == field)
                {
                    line.Account = item;
                    return null;
                }
            }
        }
        return UiText.FileLineUnknownValue();
    }
}
