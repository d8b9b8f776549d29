/// <summary>
/// Reads the taxable flag: true/false or a number, where 0 is false.
/// </summary>
internal sealed class FlagColumnImporter : ColumnImporter
{
    public FlagColumnImporter(int position, DetailRecord options) : base(position, options)
    {
    }

    public override string Apply(OrderLine line, string[] fields)
    {
        string field = GetField(fields);
        bool flag;
        if (bool.TryParse(field, out flag))
        {
            line.IsTaxable = flag;
            return null;
        }
        decimal number;
        if (!AppContext.TryParseDecimal(field, out number))
        {
            return UiText.FileLineInvalidValue();
        }
        line.IsTaxable = number != 0m;
        return null;
    }
}
