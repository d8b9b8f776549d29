/// <summary>
/// One bar of a labelled chart: its axis label and its amount.
/// </summary>
internal struct LabeledValue
{
    public string Label;
    public decimal Value;
}
