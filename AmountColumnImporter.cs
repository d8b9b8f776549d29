/// <summary>
/// Finds the line's project by title among the loaded ones.
/// </summary>
internal sealed class AmountColumnImporter : ColumnImporter
{
    private ItemSource amounts;

    public AmountColumnImporter(int position, DetailRecord options, ItemSource amounts) : base(position, options)
    {
        this.amounts = amounts;
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        string field = GetField(fields);
        if (this.amounts.GetRows() != null)
        {
            foreach (ReportRow item in this.amounts.GetRows())
            {
                if (item.GetTitle() == field)
                {
                    line.Customer = item;
                    return null;
                }
            }
        }
        return UiText.FileLineUnknownValue();
    }
}
