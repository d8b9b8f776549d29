/// <summary>
/// Node holding a title, subtitle and caption with a start and end index. Both indices stay -1
/// unless set through the five-argument constructor, and every value is exposed through a getter.
/// </summary>
public sealed class ItemKey : NodeBase
{
    internal string Title;
    internal string Subtitle;
    internal string Caption;
    internal int StartIndex = -1;
    internal int EndIndex = -1;

    public ItemKey()
    {
    }

    public ItemKey(int start, int end, string title, string subtitle, string caption)
    {
        this.StartIndex = start;
        this.EndIndex = end;
        this.Title = title;
        this.Subtitle = subtitle;
        this.Caption = caption;
    }

    public int GetStartIndex()
    {
        return this.StartIndex;
    }

    public int GetEndIndex()
    {
        return this.EndIndex;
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
}
