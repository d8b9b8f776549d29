/// <summary>
/// Finds the line's product by name among the loaded ones (only the visible ones when asked).
/// </summary>
internal sealed class LookupColumnImporter : ColumnImporter
{
    private NestedGraphRecord lookup;
    private bool visibleOnly;

    public LookupColumnImporter(int position, DetailRecord options, NestedGraphRecord lookup, bool visibleOnly) : base(position, options)
    {
        this.lookup = lookup;
        this.visibleOnly = visibleOnly;
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        string field = GetField(fields);
        if (this.lookup.GetChildren() != null)
        {
            foreach (TableDefinition3 item in this.lookup.GetChildren())
            {
                if (item.GetName() == field && (!this.visibleOnly || !item.GetIsHidden()))
                {
                    line.Product = item;
                    return null;
                }
            }
        }
        return UiText.FileLineUnknownValue();
    }
}
