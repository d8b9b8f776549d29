/// <summary>
/// Finds the line's contractor by name among the loaded ones.
/// </summary>
internal sealed class DateColumnImporter : ColumnImporter
{
    private ViewSchema dates;

    public DateColumnImporter(int position, DetailRecord options, ViewSchema dates) : base(position, options)
    {
        this.dates = dates;
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        string field = GetField(fields);
        if (this.dates.GetViewColumns() != null)
        {
            foreach (AccountChoice item in this.dates.GetViewColumns())
            {
                if (item.GetName() == field)
                {
                    line.Contract = item;
                    return null;
                }
            }
        }
        return UiText.FileLineUnknownValue();
    }
}
