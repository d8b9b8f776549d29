/// <summary>
/// Plain data holder for a number, a version and four strings, filled by the six-argument
/// constructor or by direct field access and read back through getters.
/// </summary>
internal sealed class ContactRecord2
{
    internal int Number;
    internal int Version;
    internal string Title;
    internal string Subtitle;
    internal string Caption;
    internal string Footer;

    /// <summary>
    /// Leaves both numbers at zero and all strings null, for callers that set the internal fields
    /// directly.
    /// </summary>
    public ContactRecord2()
    {
    }

    public ContactRecord2(int number, int version, string title, string subtitle, string caption, string footer)
    {
        this.Number = number;
        this.Version = version;
        this.Title = title;
        this.Subtitle = subtitle;
        this.Caption = caption;
        this.Footer = footer;
    }

    public int GetNumber()
    {
        return this.Number;
    }

    public int GetVersion()
    {
        return this.Version;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public string GetSubtitle()
    {
        return this.Subtitle;
    }

    public string GetCaption()
    {
        return this.Caption;
    }

    public string GetFooter()
    {
        return this.Footer;
    }
}
