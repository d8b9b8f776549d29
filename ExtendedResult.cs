/// <summary>
/// A result that carries the data source it refers to, together with a
/// message, a tag and the position (line, column and offsets) it applies to.
/// </summary>
internal sealed class ExtendedResult : ItemBase
{
    private DataSource source;
    private string message;
    private string tag;
    private int line;
    private int column;
    private int startOffset;
    private int endOffset;

    /// <summary>
    /// Always passes ResultCode.Success and a null message to the base, so the message given here
    /// lives only in this class's own field, and GetMessage returns it.
    /// </summary>
    public ExtendedResult(DataSource source, string message, int line, int column, string tag, int startOffset, int endOffset)
        : base(ResultCode.Success, (string)null)
    {
        this.source = source;
        this.message = message;
        this.line = line;
        this.column = column;
        this.tag = tag;
        this.startOffset = startOffset;
        this.endOffset = endOffset;
    }

    /// <summary>
    /// Hands the code and message to the base only. Source and tag stay null, and line, column and
    /// offsets stay zero, so GetMessage returns null for results built this way.
    /// </summary>
    public ExtendedResult(ResultCode code, string message)
        : base(code, message)
    {
    }

    public override object Content
    {
        get
        {
            return null;
        }
    }

    /// <summary>
    /// Reports a single item whichever constructor built the result.
    /// </summary>
    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }

    public DataSource GetSource()
    {
        return source;
    }

    public string GetMessage()
    {
        return message;
    }

    public int GetLine()
    {
        return line;
    }

    public int GetColumn()
    {
        return column;
    }

    public string GetTag()
    {
        return tag;
    }

    public int GetStartOffset()
    {
        return startOffset;
    }

    /// <summary>
    /// Offsets are returned as given, and nothing checks that the end comes after the start.
    /// </summary>
    public int GetEndOffset()
    {
        return endOffset;
    }
}
