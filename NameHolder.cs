/// <summary>
/// Holds one string, which may be null, readable through GetText.
/// </summary>
internal sealed class NameHolder
{
    internal string Text;

    public NameHolder()
    {
    }

    public NameHolder(string text)
    {
        this.Text = text;
    }

    public string GetText()
    {
        return this.Text;
    }
}
