/// <summary>
/// Holds a start index and an end index, both -1 after the parameterless constructor. The
/// two-argument constructor stores its values without checking their order or range.
/// </summary>
internal sealed class IndexRange : NodeBase
{
    internal int StartIndex = -1;
    internal int EndIndex = -1;

    public IndexRange()
    {
    }

    public IndexRange(int startIndex, int endIndex)
    {
        this.StartIndex = startIndex;
        this.EndIndex = endIndex;
    }

    public int GetStartIndex()
    {
        return this.StartIndex;
    }

    public int GetEndIndex()
    {
        return this.EndIndex;
    }
}
