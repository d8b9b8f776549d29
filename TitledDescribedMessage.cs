/// <summary>
/// Extends OptionRecord with two extra strings, Title2 and Description2, passing the other five
/// constructor values to the base and exposing the additions through plain getters.
/// </summary>
internal sealed class TitledDescribedMessage : OptionRecord
{
    internal string Title2;
    internal string Description2;

    public TitledDescribedMessage()
    {
    }

    public TitledDescribedMessage(int id, string name, int? order, string value, string text, string title2, string description2)
        : base(id, name, order, value, text)
    {
        Title2 = title2;
        Description2 = description2;
    }

    public string GetTitle2()
    {
        return Title2;
    }

    public string GetDescription2()
    {
        return Description2;
    }
}
