/// <summary>
/// Node holding one integer index, set by the constructor and read by GetIndex.
/// </summary>
internal sealed class DayItem : NodeBase
{
    internal int Index;

    public DayItem()
    {
    }

    public DayItem(int index)
    {
        this.Index = index;
    }

    public int GetIndex()
    {
        return this.Index;
    }
}
